using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour {
	
	private const string graphiteGoogleURL = "https://play.google.com/store/apps/developer?id=ExampleStudio";
	private const string gameGoogleURL = "https://play.google.com/store/apps/details?id=com.example.ZNENG";
	private const string graphiteAppleURL = "http://www.studio.example/info/sp/";
	private const string gameAppleURL = "https://itunes.apple.com/jp/app/id0000000001";
	//かずのわざ
	private const string sisterGameURL = "https://play.google.com/store/apps/details?id=com.example.KZN";
	private const string sisterGameAppleURL = "https://itunes.apple.com/jp/app/id0000000002";

	public static Manager mg;

	public int sceneID;

	public GameObject resultPlateObj;
	public GameObject sprinclerObj;

	public PlayerManager playerManager;
	public GameManager gameManager;
	public ShopManager shopManager;
	public LogManager logManager;
	public SoundManager soundManager;

	public long totalMoney;
	public long moneyMax;
	private long totalMoneyNumEx;

	public long acceptMoney;
	public long acceptMoneyBefore;

	public GameObject logLineObj;
	public string[] logTextMess;
	public Text[,] logTextObj;

	public int moneyRate;

	public int[] stockIdList;
	public int[] stockIdListClone;
	public int[] stockNumList;
	public int[] stockNumListClone;

	private GameObject titleSceneObj;
	private GameObject menuSceneObj;
	public GameObject gameSceneObj;
	private GameObject shopSceneObj;
	private GameObject logSceneObj;
	private GameObject headerObj;
	public GameObject loadSceneObj;
	public GameObject gachaSceneObj;

	public GameObject loadGaugeObj;

	public GameObject blkOutObj;


	public long dateTimeAppStart;
	public long dateTimeAppQuit;
	public long dateTimeAppDiffe;
	public float appTimer;

	public float loadTime;
	private int acceptTime;
	public int acceptTimeMax;
	public int acceptWait;
	private Text acceptTimeText;
	private Text totalMoneyNumText;
	private Text totalGoodsNum_Text;

	public long zekinPrice;

	private bool shopopen;

	private float tweetTime;

	private GameObject helpPlateObj;

	private int reviewFlag;

	public int reviewAdd;

	void Awake(){
		mg = this;
		playerManager = GameObject.Find ("PlayerManager").GetComponent<PlayerManager> ();
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		shopManager = GameObject.Find ("ShopManager").GetComponent<ShopManager> ();
		logManager = GameObject.Find ("LogManager").GetComponent<LogManager> ();
		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		titleSceneObj = GameObject.Find ("TitleScene");
		menuSceneObj = GameObject.Find ("MenuScene");
		shopSceneObj = GameObject.Find ("ShopScene");
		logSceneObj = GameObject.Find ("LogScene");
		helpPlateObj = GameObject.Find ("HelpPlate");
		headerObj = GameObject.Find ("HeaderObj");

		acceptTimeText = GameObject.Find ("AcceptTime_Text").GetComponent<Text> ();
		totalMoneyNumText = GameObject.Find ("TotalMoneyNum_Text").GetComponent<Text> ();

		totalGoodsNum_Text = GameObject.Find ("TotalGoodsNum_Text").GetComponent<Text> ();

		logManager.LogFormat ();
		logTextObj = new Text[17, 4];
		for (int i = 0; i < 17; i++) {
			GameObject logLineObj2 = Instantiate (logLineObj);
			logLineObj2.transform.localScale = new Vector2 (1, 1);

			if (i < 8) {
				logLineObj2.transform.position = new Vector2 (0, i * -2.5f);

			} else {
				logLineObj2.transform.position = new Vector2 (0, i * -2.5f + -2.5f);
			}
			logLineObj2.transform.SetParent (resultPlateObj.transform, false);
			logLineObj2.name = "Line_" + i;

			foreach (Transform child in logLineObj2.transform) {
				if (child.name == "Date_Text") {
					logTextObj [i, 0] = child.GetComponent<Text> ();
				}
				if (child.name == "Pay_Text") {
					logTextObj [i, 1] = child.GetComponent<Text> ();
				}
				if (child.name == "Reve_Text") {
					logTextObj [i, 2] = child.GetComponent<Text> ();
				}
				if (child.name == "Depo_Text") {
					logTextObj [i, 3] = child.GetComponent<Text> ();
				}
			}
		}
		resultPlateObj.SetActive (false);
		helpPlateObj.SetActive (false);
		shopManager.ShopListLoad ();
		DataLoad ();
	}

	void Start(){
		Screen.sleepTimeout = -1;
		SceneChange (0);
		StartCoroutine (playerManager.ReadyCount ());

		GameObject titleScObj = GameObject.Find ("TouchScreen");
		iTween.FadeTo(titleScObj, iTween.Hash("alpha", 0, "time", 0.75f, "looptype", iTween.LoopType.pingPong));

	}

	void Update(){
		if (sceneID != 0) {
			appTimer += 1.0f * Time.deltaTime;
			if (appTimer >= 1.0f) {
				appTimer = 1.0f;
				DateTimeFormatActive ((long)appTimer);
				appTimer = 0.0f;
			}
		}
	}

	public void DataSave(){
		//せつぞくしたかい
		PlayerPrefs.SetInt ("acceptwait", acceptWait);
		//しょじんこ
		PlayerPrefsX.SetLong ("totalmoney", totalMoney);
		//review
		PlayerPrefs.SetInt ("reviewflag", reviewFlag);

		string logStr = string.Empty;
		for (int i = 0; i < 17; i++) {
			if (i < 16) {
				logStr = logStr + logTextMess [i] + "|";
			} else if (logTextMess [i] != string.Empty) {
				logStr = logStr + logTextMess [i];
			}
		}
		string sl = Convert.ToBase64String(Encoding.Unicode.GetBytes(logStr));
		PlayerPrefs.SetString ("totallog", sl);

		PlayerPrefsX.SetIntArray ("stockidlist", stockIdList);
		PlayerPrefsX.SetIntArray ("stocknumlist", stockNumList);
		PlayerPrefs.Save ();
	}

	public void DataLoad(){
		totalMoney = PlayerPrefsX.GetLong ("totalmoney", 0);
		acceptTime = PlayerPrefs.GetInt ("accepttime", acceptTimeMax);
		acceptWait = PlayerPrefs.GetInt ("acceptwait", 0);
		reviewFlag = PlayerPrefs.GetInt ("reviewflag", 0);
		DateTimeFormat ();

		string logStr = string.Empty;

		string sla = PlayerPrefs.GetString ("totallog",Convert.ToBase64String(Encoding.Unicode.GetBytes("||||||||||||||||")));
		logStr = Encoding.Unicode.GetString (Convert.FromBase64String (sla));
		logTextMess = new string[17];
		logTextMess = logStr.Split ("|"[0]);

		LogWriter ();

		//ダウンロードした商品の情報をコンバートする
		stockIdListClone = PlayerPrefsX.GetIntArray ("stockidlist", 0, shopManager.totalGoodsNum);
		stockNumListClone = PlayerPrefsX.GetIntArray ("stocknumlist", 0, shopManager.totalGoodsNum);

		//一番新しく追加された商品があったときの対策
		stockIdList = new int[shopManager.totalGoodsNum];
		stockNumList = new int[shopManager.totalGoodsNum];

		for (int i = 0; i < shopManager.totalGoodsNum; i++) {
			stockIdList [i] = shopManager.entityGoodsList.sheets [0].list [i].ID;
			for (int j = 0; j < stockIdListClone.Length; j++) {
				if (stockIdList [i] == stockIdListClone [j]) {
					stockNumList [i] = stockNumListClone [j];
					break;
				}
			}
		}

		//logを呼びも出す
		logManager.groundTtlMoneyNum = PlayerPrefsX.GetLong ("groundttlmoneynum", 0);
		logManager.groundTotalTaxNum = PlayerPrefsX.GetLong ("groundtotaltaxnum", 0);
		logManager.scoreGrTtlNum = PlayerPrefsX.GetLong ("scoregrttlnum", 0);
		logManager.reveGrTtlNum = PlayerPrefsX.GetLong ("revegrttlnum", 0);
		logManager.hiScoreNum = PlayerPrefsX.GetLong ("hiscorenum", 0);
		logManager.reveTtlNowNum = PlayerPrefsX.GetLong ("revettlnownum", 0);
		logManager.goodsTtlNum = PlayerPrefsX.GetLong ("goodsttlnum", 0);
		logManager.putTtlNum = PlayerPrefsX.GetLong ("putttlnum", 0);

		logManager.LogTextAllRefresh ();

		shopManager.AcceptMoneySet ();
	}

	private void TimeDataSave(){
		dateTimeAppQuit = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString ("datetimeappquit", dateTimeAppQuit.ToString ());
		PlayerPrefs.SetInt ("accepttime", acceptTime);
		PlayerPrefs.Save ();
	}

	//メニュー画面へ
	public void SceneChangeMenuBtn(){
		FadeStart (10);
	}

	//ゲームシーンに遷移
	public void SceneChangeGameBtn(){
		LoadGaugeStart (20);
	}

	//ショップへ
	public void SceneChangeShopBtn(){
		FadeStart (30);
	}

	//クーポン入力へ
	public void SceneChangeLogBtn(){
		SceneChange (40);
	}

	//うりさいかい
	public void SceneChange(int sceneNum){
		Resources.UnloadUnusedAssets ();
		sceneID = sceneNum;
		switch(sceneNum)
		{
		case 0:
			titleSceneObj.SetActive (true);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			logSceneObj.SetActive (false);
			loadSceneObj.SetActive (false);
			gachaSceneObj.SetActive (false);
			headerObj.SetActive (false);
			AdManager.adMg.RequestInterstitial ();
			break;
		case 10:
			soundManager.SEPlay (1, 1f);
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (true);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			headerObj.SetActive (true);
			logSceneObj.SetActive (false);
			loadSceneObj.SetActive (false);
			gachaSceneObj.SetActive (false);
			TotalMoneyAddRefresh (0);
			totalGoodsNum_Text.text = shopManager.NumberKanjiWrite (logManager.goodsTtlNum);
			soundManager.BGMPauseToPlay (1);
			AdManager.adMg.RequestBanner ();
			break;
		case 20:
			soundManager.SEPlay (1, 1f);
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (true);
			shopSceneObj.SetActive (false);
			headerObj.SetActive (false);
			logSceneObj.SetActive (false);
			loadSceneObj.SetActive (false);
			gachaSceneObj.SetActive (false);
			gameManager.ModeSelect ();
			//らいり～
			gameManager.ObjectDestroy ("sprincleObj");
			soundManager.BGMStopToPlay (2);
			AdManager.adMg.RequestBanner ();
			break;
		case 30:
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (true);
			logSceneObj.SetActive (false);
			loadSceneObj.SetActive (false);
			gachaSceneObj.SetActive (false);
			headerObj.SetActive (true);
			if (!shopopen) {
				shopopen = true;
				shopManager.PlateInstantiate ();
			}
			shopManager.CheckWindowClose ();
			TotalMoneyAddRefresh (0);
			gameManager.ObjectDestroy ("sprincleObj");
			break;
		case 40:
			soundManager.SEPlay (1, 1f);
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			logSceneObj.SetActive (true);
			loadSceneObj.SetActive (false);
			gachaSceneObj.SetActive (false);
			headerObj.SetActive (true);
			break;
		case 50:
			soundManager.SEPlay (1, 1f);
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			logSceneObj.SetActive (false);
			loadSceneObj.SetActive (true);
			gachaSceneObj.SetActive (false);
			headerObj.SetActive (false);
			break;
		case 60:
			soundManager.SEPlay (1, 1f);
			titleSceneObj.SetActive (false);
			menuSceneObj.SetActive (false);
			gameSceneObj.SetActive (false);
			shopSceneObj.SetActive (false);
			logSceneObj.SetActive (false);
			gachaSceneObj.SetActive (true);
			headerObj.SetActive (true);
			GachaManager.gachaMg.GachaInit (0);
			break;
		default:
			break;
		}
	}

	public void LoadGaugeStart(int nextScene){

		AdManager.adMg.AdBannerDestroyLoadHide ();
		AdManager.adMg.RequestRectangle ();

		SceneChange (50);
		StartCoroutine (LoadCount (nextScene));

	}

	private IEnumerator LoadCount(int nextScene){

		float ct = 0.0f;
		Image gaugeImg = loadGaugeObj.GetComponent<Image> ();
		gaugeImg.fillAmount = 0.0f;
		while (ct < loadTime) {
			ct += 1.0f * Time.deltaTime;
			gaugeImg.fillAmount = ct / loadTime;
			yield return new WaitForSeconds (0);
		}

		AdManager.adMg.AdRectangleDestroyLoadHide ();

		SceneChange (nextScene);
	}

	public void FadeStart(int nextScId){
		blkOutObj.SetActive (true);
		StartCoroutine (FadeAct (nextScId));
	}

	private IEnumerator FadeAct(int nextScId){
		Image blkOutImg = blkOutObj.GetComponent<Image> ();
		float aNum = 0.0f;
		while (aNum < 1.0f) {
			aNum += 0.1f;
			blkOutImg.color = new Color (0.0f, 0.0f, 0.0f, aNum);
			yield return new WaitForSeconds (0.05f);
		}
		SceneChange (nextScId);
		while (aNum > 0.0f) {
			aNum -= 0.1f;
			blkOutImg.color = new Color (0.0f, 0.0f, 0.0f, aNum);
			yield return new WaitForSeconds (0.05f);
		}
		blkOutImg.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		blkOutObj.SetActive (false);
	}

	//ずらす
	public void ResultPlateRefresh(string paytxt, string revtxt, long depositMoney){

		DateTime dt = DateTime.Now;
		string yearStr = (dt.Year % 100).ToString();
		string monthStr = dt.Month.ToString ();
		if (monthStr.Length == 1) {
			monthStr = "0" + monthStr;
		}
		string dayStr = dt.Day.ToString ();
		if (dayStr.Length == 1) {
			dayStr = "0" + dayStr;
		}

		string resultDate = yearStr + "." + monthStr + "." + dayStr;
		string resultDepo = "*" + string.Format ("{0:#,0}", depositMoney);

		int logTxtNullNum = -1;
		for (int i = 0; i < 17; i++) {
			if (logTextMess [i] == string.Empty) {
				logTxtNullNum = i;
				break;
			}
		}
		if (logTxtNullNum == -1) {
			for (int i = 0; i < 17; i++) {
				if (i < 16) {
					logTextMess [i] = logTextMess [i + 1];
				} else {
					logTextMess [i] = string.Empty;
				}
			}
			logTxtNullNum = 16;
		}

		logTextMess [logTxtNullNum] = resultDate + "_" + paytxt + "_" + revtxt + "_" + resultDepo;

		LogWriter ();
	}

	//ログに反映する
	private void LogWriter(){

		for (int i = 0; i < 17; i++) {
			string[] splitStr = logTextMess [i].Split ("_"[0]);
			if (splitStr [0] == string.Empty) {
				break;
			}
			for (int j = 0; j < 4; j++) {
				logTextObj [i, j].text = splitStr [j];
			}
		}
	}

	//ときかんのさ
	public void DateTimeFormat(){
		dateTimeAppStart = System.DateTime.Now.Ticks;
		string dateTimeStr = PlayerPrefs.GetString ("datetimeappquit", dateTimeAppStart.ToString ());
		dateTimeAppQuit = System.Convert.ToInt64 (dateTimeStr);
		dateTimeAppDiffe = (dateTimeAppStart - dateTimeAppQuit) / 10000000;

		AcceptTimeCount ();
	}

	public void DateTimeFormatActive(long timer){
		dateTimeAppDiffe = timer;
		AcceptTimeCount ();
	}


	//かみかみかみかみカウント～
	private void AcceptTimeCount(){
		if (acceptWait == 1) {
			acceptTime = acceptTime - (int)dateTimeAppDiffe;
			acceptTimeText.text = "After " + acceptTime / 60 + " minutes " + acceptTime % 60 + " seconds." + "\n$" + string.Format ("{0:#,0}", acceptMoney) + " receive";
		} else {
			acceptTimeText.text = "$" + string.Format ("{0:#,0}", acceptMoney) + " Please accept sales";
		}

		if (acceptTime <= 0) {
			acceptWait = 0;
			acceptTime = acceptTimeMax;
		}
	}

	//売りさばくぽよん
	public void AcceptMoneyBtn(){
		if (acceptWait == 0) {
			soundManager.SEPlay (4, 1f);
			acceptWait = 1;
			long zekinNum2 = acceptMoneyBefore - acceptMoney;
			ResultPlateRefresh ("Payment", "*" + string.Format("{0:#,0}", acceptMoneyBefore), totalMoney + acceptMoneyBefore);
			ResultPlateRefresh ("*" + string.Format("{0:#,0}", zekinNum2), "Tax", totalMoney + acceptMoney);
			logManager.ReveGrTtlCount (acceptMoneyBefore);
			logManager.GroundTotalTaxCount (zekinNum2);
			TotalMoneyAddRefresh (acceptMoney);
			DataSave ();
			StartCoroutine (MoneySprincler (acceptMoney));
		}
	}

	//LogManagerからの移植：タイトル画面のみの__________
	private IEnumerator MoneySprincler(long sprincMoney){
		while (sprincMoney > 0 && sceneID == 10) {
			Instantiate(sprinclerObj, new Vector2(UnityEngine.Random.Range (-4.0f, 4.0f), 5.0f), transform.rotation);
			sprincMoney -= 1000000 / moneyRate;
			yield return new WaitForEndOfFrame ();
		}
	}
	//_________________________________________

	//税金のかかる儲けの金額を代入し、10％の税をかけた金額を返す
	public long ZekinSet(long gakumen, bool logFlag){
		long zekinNum = gakumen / 10;
		if (logFlag) {
			ResultPlateRefresh ("*" + string.Format("{0:#,0}", zekinNum), "Tax", totalMoney + gakumen - zekinNum);
		}
		return zekinNum;
	}

	//とうッろくしそうきんがくしされとき、ファイルに保存し、数字は70体で表示させる
	public void TotalMoneyAddRefresh(long addMoney){
		long beforeMoney = totalMoney;
		totalMoney += addMoney;
		if (totalMoney >= moneyMax) {
			totalMoney = moneyMax;
		}
		if (totalMoney < 0) {
			totalMoney = 0;
		}
		if (addMoney != 0) {
			StartCoroutine (TotalMoneyExCount (beforeMoney));
		} else if (addMoney == 0){
			totalMoneyNumText.text = shopManager.NumberKanjiWrite (totalMoney);
		}
	}

	//金額表示カウント用 70th UpDate
	//めんこい
	private IEnumerator TotalMoneyExCount(long beforeMoney){
//今表示するべき金額 → totalMoney_ex
//最終的に表示するべき金額 → totalMoney
//ぷらすむぷらすか
		long plus = 1;
		totalMoneyNumEx = beforeMoney;
		long moneyNumExAdd = ((totalMoney - totalMoneyNumEx) / 9) + (totalMoney < totalMoneyNumEx ? -999 : 999);
		if (moneyNumExAdd < 0) {
			plus = -1;
		}
		while (totalMoney != totalMoneyNumEx) {
			totalMoneyNumEx += moneyNumExAdd;
			TotalMoneyNumTextCount ();
			if (plus == 1) {
				if (totalMoneyNumEx >= totalMoney) {
					totalMoneyNumEx = totalMoney;
					TotalMoneyNumTextCount ();
					break;
				}
			} else {
				if (totalMoneyNumEx <= totalMoney) {
					totalMoneyNumEx = totalMoney;
					TotalMoneyNumTextCount ();
					break;
				}
			}
			yield return new WaitForSeconds (0);
		}
	}

	//でぃすぷれい
	private void TotalMoneyNumTextCount(){
		totalMoneyNumText.text = shopManager.NumberKanjiWrite (totalMoneyNumEx);
	}

	//アプリケーションがごしやっかいの時
	public void OnApplicationPause (bool pauseStatus) {
		if(sceneID == 0){
			return;
		}
		if (pauseStatus) {
			//アプリケーション起動と、ラストの起動時間をセーブ
			DataSave ();
			TimeDataSave ();
		} else {
			//アプリケーション起動した際の時間を代入する
			DateTimeFormat ();
			AdManager.adMg.InterStitialShow ();
		}
	}

	//result_plateを閉じる
	public void ResultPlateClose(){
		if(sceneID == 20){
			return;
		}
		soundManager.SEPlay (1, 1f);
		resultPlateObj.SetActive (false);
	}

	//ヘルッつしを開ける
	public void HelpPlateOpenBtn(){
		soundManager.SEPlay (1, 1f);
		helpPlateObj.SetActive (true);
	}

	//ヘルッつしをとじるた
	public void HelpPlateCloseBtn(){
		soundManager.SEPlay (1, 1f);
		helpPlateObj.SetActive (false);
	}

	//企業バンナー
	public void GraphiteBannerBtn(){
		#if UNITY_ANDROID && !UNITY_EDITOR
		string url = graphiteGoogleURL;
		#elif UNITY_IOS && !UNITY_EDITOR
		string url = graphiteAppleURL;
		#else
		string url = "https://www.studio.example/";
		#endif
		Application.OpenURL(url);
	}

	//つぎつぎひらひらなみなり
	public void GraphiteSisterApBannerBtn(){
		#if UNITY_ANDROID && !UNITY_EDITOR
		string url = sisterGameURL;
		#elif UNITY_IOS && !UNITY_EDITOR
		string url = sisterGameAppleURL;
		#else
		string url = "https://www.studio.example/";
		#endif
		Application.OpenURL(url);
	}

	//レビュー
	public void ReviewBtn(){
		#if UNITY_ANDROID && !UNITY_EDITOR
		string url = gameGoogleURL;
		#elif UNITY_IOS && !UNITY_EDITOR
		string url = gameAppleURL;
		#else
		string url = "https://www.studio.example/";
		#endif
		Application.OpenURL(url);
	}

	//なびわーど
	public void NaviWordAct(string word){
		GameObject go_naviWord = Instantiate (gameManager.naviWord);
		go_naviWord.transform.localScale = new Vector2 (0.1f, 0.1f);
		go_naviWord.transform.position = new Vector2 (58, 33);
		go_naviWord.transform.SetParent (gameSceneObj.transform, false);
		go_naviWord.GetComponent<Text> ().text = word;
	}


	//ツイートの処理
	public void ShareStart(){
		if (tweetTime == 0.0f) {
			tweetTime = 2.0f;
			soundManager.SEPlay (1, 1.0f);
			StartCoroutine ("ScreenShootShare");
		}
	}

	//shareボタン
	private IEnumerator ScreenShootShare(){
		// スクリーンショットを保存

		Application.CaptureScreenshot("screenShot.png");

		yield return new WaitForEndOfFrame();

		string text = "My bank balance is " + shopManager.NumberKanjiWrite(totalMoney) + "\n#EverydayPayday\n";
		string url = "Android版:https://play.google.com/store/apps/details?id=com.example.ZNENG\niOS版:https://itunes.apple.com/jp/app/id0000000001";
		string texture_url = Application.persistentDataPath + "/screenShot.png";

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            SocialConnector.PostMessage (SocialConnector.ServiceType.TWITTER, text, url, texture_url);
		}

		yield return new WaitForSeconds (tweetTime);
		//ツイートした人に100円あげるよ！
		long sharePoint = 1000000 / moneyRate;
		ResultPlateRefresh ("Payment", "*" + string.Format ("{0:#,0}", sharePoint), totalMoney + sharePoint);
		logManager.ReveGrTtlCount (sharePoint);
		TotalMoneyAddRefresh (sharePoint);
		tweetTime = 0.0f;
	}


	//applictionがおわるとき
	public void OnApplicationQuit(){
		DataSave ();
		TimeDataSave ();
	}


}
