/*
 * Runs one round of the game. ModeSelect clears the last round's pieces and counters and sets
 * gameStatus to 1. AddMoneyNum and AddPowerNum keep the totals and their texts in step. The round
 * ends in the first Update that finds an active missObj while gameStatus is 1: RoundEnd shows the
 * result, logs score, tax and high score, then adds the money less ZekinSet's amount to the total
 * and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject naviWord;
	public Button ladyBtn;
	public int modeMoneyRate;

	//1: 遊んでいる　0: おわり
	public int gameStatus;
	public int putNum;
	public long money;
	public int power;

	public Text moneyText;
	public Text powerText;
	public Text putNumText;

	private Manager manager;

	void Awake(){
		manager = GameObject.Find ("Manager").GetComponent<Manager> ();
	}

	void Update(){
		putNumText.text = putNum + "";
		//ハズレが出たらおわり
		if (gameStatus == 1 && GameObject.FindWithTag ("missObj") != null) {
			RoundEnd ();
		}
	}

	//ゲームの準備
	public void ModeSelect(){
		ObjectDestroy ("putObj");
		ObjectDestroy ("missObj");
		money = 0;
		power = 0;
		putNum = 0;
		AddMoneyNum (0);
		AddPowerNum (0);
		ladyBtn.enabled = false;
		gameStatus = 1;
		manager.NaviWordAct ("Swipe the money onto the bar!");
	}

	public void AddMoneyNum(long num){
		money += num;
		moneyText.text = "$" + manager.shopManager.NumberKanjiWrite (money);
	}

	public void AddPowerNum(int num){
		power += num;
		powerText.text = "Power " + power;
	}

	public void ObjectDestroy(string tagName){
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag (tagName)) {
			Destroy (obj);
		}
	}

	//かせいだお金を入金する
	private void RoundEnd(){
		// Status drops to 0 first, so later Updates end nothing until ModeSelect sets it to 1
		// again.
		gameStatus = 0;
		manager.ResultPlateRefresh ("Payment", "*" + string.Format ("{0:#,0}", money), manager.totalMoney + money);
		long zekinNum = manager.ZekinSet (money, true);
		manager.logManager.ScoreGrTtlCount (money);
		manager.logManager.GroundTotalTaxCount (zekinNum);
		if (money > manager.logManager.hiScoreNum) {
			manager.logManager.HiScoreCount (money);
		}
		manager.TotalMoneyAddRefresh (money - zekinNum);
		manager.DataSave ();
		manager.resultPlateObj.SetActive (true);
	}
}
