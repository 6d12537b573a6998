/*
 * Keeps running lifetime statistics, shows each in its own UI Text and saves each through
 * PlayerPrefsX under its own key. LogFormat must run before any other method here, because it
 * binds the Manager and all eight Text fields by scene object name; Manager.Awake calls it first.
 * It then loads the saved values straight into the public fields and calls LogTextAllRefresh. Each
 * score or revenue update also recomputes and saves the combined total.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogManager : MonoBehaviour
{

	public long groundTtlMoneyNum;		//げんさんにゅうじゅつかかく
	public long groundTotalTaxNum;		//こうてんなしのそぜいのがこうけい
	public long scoreGrTtlNum;			//スコア稼ぐ
	public long reveGrTtlNum;			//売り上げ稼ぐ
	public long goodsTtlNum;			//言葉を売る
	public long hiScoreNum;				//これまでで最高のスコア
	public long reveTtlNowNum;			//今現在の売り上げの過去最高
	public long putTtlNum;				//これまでに使ったクーポン

	public Text groundTtlMoneyText;		//さんしゅつかかく
	public Text groundTotalTaxText;		//こうてんなしのそぜいのがこうけい
	public Text scoreGrTtlText;			//スコア稼ぐ
	public Text reveGrTtlText;			//売り上げ稼ぐ
	public Text goodsTtlText;			//言葉を売る
	public Text hiScoreText;			//これまでで最高のスコア
	public Text reveTtlNowText;			//今現在の売り上げの過去最高
	public Text putTtlText;				//これまでに使ったクーポン

	private Manager manager;

	/// <summary>
	/// Ceiling of eighteen nines for most counters. Two clamped values sum to at most about 2 ×
	/// 10^18, which still fits in a long (max about 9.22 × 10^18).
	/// </summary>
	private long logMaxNum = 999999999999999999L;

	//ログ画面で表示し始めるためのフォーマット
	public void LogFormat(){
		manager = GameObject.Find ("Manager").GetComponent<Manager> ();
		groundTtlMoneyText = GameObject.Find ("GroundTtlMoney_Text").GetComponent<Text> ();
		groundTotalTaxText = GameObject.Find ("GroundTtlTax_Text").GetComponent<Text> ();
		scoreGrTtlText = GameObject.Find ("ScoreGrTtl_Text").GetComponent<Text> ();
		reveGrTtlText = GameObject.Find ("ReveGrTtl_Text").GetComponent<Text> ();
		hiScoreText = GameObject.Find ("HiScore_Text").GetComponent<Text> ();
		reveTtlNowText = GameObject.Find ("ReveTtlNow_Text").GetComponent<Text> ();
		goodsTtlText = GameObject.Find ("GoodsTtl_Text").GetComponent<Text> ();
		putTtlText = GameObject.Find ("PutTtl_Text").GetComponent<Text> ();
	}

	//げんさんにゅうじゅつかかく
	public void GroundTtlMoneyCount(){
		// Not clamped here; it relies on both addends already being capped. For example, score 100
		// plus revenue 50 gives 150.
		groundTtlMoneyNum = scoreGrTtlNum + reveGrTtlNum;
		groundTtlMoneyText.text = manager.shopManager.NumberKanjiWrite (groundTtlMoneyNum);
		PlayerPrefsX.SetLong ("groundttlmoneynum", groundTtlMoneyNum);
	}

	//こうてんなしのそぜいのがこうけい
	public void GroundTotalTaxCount(long num){
		groundTotalTaxNum += num;
		// Only an upper bound is checked, so a total that passes the ceiling is pinned to
		// logMaxNum rather than wrapping.
		if (groundTotalTaxNum > logMaxNum) {
			groundTotalTaxNum = logMaxNum;
		}
		groundTotalTaxText.text = manager.shopManager.NumberKanjiWrite (groundTotalTaxNum);
		PlayerPrefsX.SetLong ("groundtotaltaxnum", groundTotalTaxNum);
	}

	//スコア稼ぐ
	public void ScoreGrTtlCount(long num){
		scoreGrTtlNum += num;
		if (scoreGrTtlNum > logMaxNum) {
			scoreGrTtlNum = logMaxNum;
		}
		scoreGrTtlText.text = manager.shopManager.NumberKanjiWrite (scoreGrTtlNum);
		// Runs after the new score is stored, so the combined total includes this addition.
		GroundTtlMoneyCount (); //げんさんにゅうじゅつかかく
		PlayerPrefsX.SetLong ("scoregrttlnum", scoreGrTtlNum);
	}

	//売り上げ稼ぐ
	public void ReveGrTtlCount(long num){
		reveGrTtlNum += num;
		if (reveGrTtlNum > logMaxNum) {
			reveGrTtlNum = logMaxNum;
		}
		reveGrTtlText.text = manager.shopManager.NumberKanjiWrite (reveGrTtlNum);
		// Same ordering as in ScoreGrTtlCount: the revenue total is updated before the combined
		// total is rebuilt.
		GroundTtlMoneyCount (); //げんさんにゅうじゅつかかく
		PlayerPrefsX.SetLong ("revegrttlnum", reveGrTtlNum);
	}

	//これまで最高のスコア
	public void HiScoreCount(long num){
		// Overwrites rather than adds, so the caller must decide whether num is a new best.
		hiScoreNum = num;
		hiScoreText.text = manager.shopManager.NumberKanjiWrite (hiScoreNum);
		PlayerPrefsX.SetLong ("hiscorenum", hiScoreNum);
	}

	//今現時点の売り上げ
	public void ReveTtlNowCount(long num){
		reveTtlNowNum = num;
		reveTtlNowText.text = manager.shopManager.NumberKanjiWrite (reveTtlNowNum);
		PlayerPrefsX.SetLong ("revettlnownum", reveTtlNowNum);
	}

	//売る言葉
	public void GoodsTtlCount(long num){
		// Unlike the other accumulating counters, this one has no ceiling check.
		goodsTtlNum += num;
		goodsTtlText.text = manager.shopManager.NumberKanjiWrite (goodsTtlNum);
		PlayerPrefsX.SetLong ("goodsttlnum", goodsTtlNum);
	}

	//クーポン
	public void PutTtlCount(long num){
		putTtlNum += num;
		if (putTtlNum > logMaxNum) {
			putTtlNum = logMaxNum;
		}
		// Shown as plain digits, not through NumberKanjiWrite.
		putTtlText.text = putTtlNum + "";
		PlayerPrefsX.SetLong ("putttlnum", putTtlNum);
	}

	//データをロードしたときに数値を反映させる用
	public void LogTextAllRefresh(){
		// Only rewrites the texts and saves nothing. It expects the fields to have been filled
		// from storage first.
		groundTtlMoneyText.text = manager.shopManager.NumberKanjiWrite (groundTtlMoneyNum);
		groundTotalTaxText.text = manager.shopManager.NumberKanjiWrite (groundTotalTaxNum);
		scoreGrTtlText.text = manager.shopManager.NumberKanjiWrite (scoreGrTtlNum);
		reveGrTtlText.text = manager.shopManager.NumberKanjiWrite (reveGrTtlNum);
		hiScoreText.text = manager.shopManager.NumberKanjiWrite (hiScoreNum);
		reveTtlNowText.text = manager.shopManager.NumberKanjiWrite (reveTtlNowNum);
		goodsTtlText.text = manager.shopManager.NumberKanjiWrite (goodsTtlNum);
		putTtlText.text = putTtlNum + "";
	}
}
