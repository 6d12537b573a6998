/*
 * Reads the goods list from Resources and uses only its first sheet, whose row numbers also index
 * Manager.stockNumList. PlateInstantiate copies one plate per row under ShopScene, and each
 * plate's button opens the confirm window for that row. BuyBtn then charges the total, adds stock,
 * recomputes the pending sales and saves. ShopListLoad must run first, because it sets manager and
 * totalGoodsNum, and PlateInstantiate must run before any stock refresh, because it fills
 * stockTextObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	public Entity_GoodsList entityGoodsList;
	public int totalGoodsNum;

	public GameObject platePrefab;
	public GameObject checkWindowObj;
	public Text checkText;

	private Manager manager;
	private Text[] stockTextObj;
	private int checkNo;

	//商品リストを読み込む（Manager.Awakeから最初に呼ばれる）
	public void ShopListLoad(){
		manager = GameObject.Find ("Manager").GetComponent<Manager> ();
		entityGoodsList = Resources.Load<Entity_GoodsList> ("GoodsList");
		totalGoodsNum = entityGoodsList.sheets [0].list.Count;
	}

	//四けたごとに万・億・兆・京
	public string NumberKanjiWrite(long num){
		string[] units = { "", "万", "億", "兆", "京" };
		string str = string.Empty;
		// Works four digits at a time from the lowest and skips zero groups. For example,
		// 123456789 gives 6789, then 2345万, then 1億, so 1億2345万6789, and 100000000 gives 1億. A
		// long has at most five groups, so five units are enough; zero or a negative number skips
		// the loop and gives 0.
		for (int i = 0; num > 0; i++) {
			if (num % 10000 != 0) {
				str = num % 10000 + units [i] + str;
			}
			num /= 10000;
		}
		if (str == string.Empty) {
			str = "0";
		}
		return str;
	}

	//在庫からうりあげを出す
	public void AcceptMoneySet(){
		long reveNum = 0;
		for (int i = 0; i < totalGoodsNum; i++) {
			reveNum += manager.stockNumList [i] * entityGoodsList.sheets [0].list [i].reve;
		}
		manager.acceptMoneyBefore = reveNum;
		// acceptMoneyBefore keeps the sales before tax and acceptMoney what remains after
		// ZekinSet's amount; a row with stock 3 and reve 100 adds 300.
		manager.acceptMoney = reveNum - manager.ZekinSet (reveNum, false);
		if (reveNum > manager.logManager.reveTtlNowNum) {
			manager.logManager.ReveTtlNowCount (reveNum);
		}
	}

	//商品プレートをならべる
	public void PlateInstantiate(){
		GameObject shopSceneObj = GameObject.Find ("ShopScene");
		stockTextObj = new Text[totalGoodsNum];
		for (int i = 0; i < totalGoodsNum; i++) {
			Entity_GoodsList.Param goods = entityGoodsList.sheets [0].list [i];
			GameObject plateObj = Instantiate (platePrefab);
			plateObj.transform.position = new Vector2 (0, i * -3.0f);
			plateObj.transform.SetParent (shopSceneObj.transform, false);
			plateObj.name = "GoodsPlate_" + i;
			foreach (Transform child in plateObj.transform) {
				if (child.name == "Name_Text") {
					child.GetComponent<Text> ().text = goods.name;
				}
				if (child.name == "Price_Text") {
					child.GetComponent<Text> ().text = "$" + string.Format ("{0:#,0}", goods.price);
				}
				if (child.name == "Stock_Text") {
					stockTextObj [i] = child.GetComponent<Text> ();
				}
			}
			// Each listener captures its own copy of the row; capturing i would give every plate
			// its final value, totalGoodsNum.
			int no = i;
			plateObj.GetComponent<Button> ().onClick.AddListener (() => CheckWindowOpen (no));
			StockTextRefresh (i);
		}
	}

	private void StockTextRefresh(int no){
		stockTextObj [no].text = "Stock " + manager.stockNumList [no];
	}

	//かうかどうかきく
	private void CheckWindowOpen(int no){
		checkNo = no;
		Entity_GoodsList.Param goods = entityGoodsList.sheets [0].list [no];
		checkText.text = goods.name + "\n$" + string.Format ("{0:#,0}", goods.price) + " Buy?";
		checkWindowObj.SetActive (true);
	}

	//かう
	public void BuyBtn(){
		Entity_GoodsList.Param goods = entityGoodsList.sheets [0].list [checkNo];
		if (manager.totalMoney < goods.price) {
			checkText.text = "Not enough money.";
			return;
		}
		manager.ResultPlateRefresh ("*" + string.Format ("{0:#,0}", goods.price), goods.name, manager.totalMoney - goods.price);
		manager.TotalMoneyAddRefresh (-goods.price);
		// Stock rises before AcceptMoneySet so the new item counts in the sales, and the save
		// comes after every change.
		manager.stockNumList [checkNo]++;
		manager.logManager.GoodsTtlCount (1);
		AcceptMoneySet ();
		StockTextRefresh (checkNo);
		manager.DataSave ();
		CheckWindowClose ();
	}

	public void CheckWindowClose(){
		checkWindowObj.SetActive (false);
	}
}
