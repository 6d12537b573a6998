// Does Unity's part: builds the scene as the scene file would hold it, runs frames (30 a second),
// turns typed commands into taps, swipes and contacts, and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	/// <summary>
	/// Frames(1) runs Math.Round(1 / FrameTime) = 30 frames; the float quotient is just under 30
	/// and rounds up.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>
	/// Screen lists each of these names, in this order, while an active object bears it;
	/// CheckWindow sits under ShopScene, so it shows only while the shop is active too.
	/// </summary>
	private static readonly string[] screens = { "TitleScene", "MenuScene", "GameScene", "ShopScene", "LogScene", "LoadScene", "GachaScene", "HeaderObj", "HelpPlate", "ResultPlate", "CheckWindow" };
	/// <summary>
	/// Objects built without a parent collect here until Load hands them to Engine.Load as the
	/// scene's roots; a child is attached to its parent instead.
	/// </summary>
	private static List<GameObject> roots = new List<GameObject> ();
	/// <summary>
	/// While this is set, Frames runs no frame at all; the single Engine.Frame call inside swipe
	/// does not check it.
	/// </summary>
	private static bool paused;

	//a new start: builds and loads the scene, runs its first second and gives the screen
	public static string Load(){
		// Reset comes first so that a repeated Load starts from an empty scene and no registered
		// assets, and reads the save afresh.
		Engine.Reset ();
		roots.Clear ();
		paused = false;
		// AddComponent calls Awake only for objects already in Engine's scene, and none are there
		// until Engine.Load. So every Awake runs there, after all the wiring below, in the order
		// the roots are made.
		Manager manager = Obj ("Manager", null).AddComponent<Manager> ();
		Obj ("PlayerManager", null).AddComponent<PlayerManager> ();
		GameManager gameManager = Obj ("GameManager", null).AddComponent<GameManager> ();
		ShopManager shopManager = Obj ("ShopManager", null).AddComponent<ShopManager> ();
		Obj ("LogManager", null).AddComponent<LogManager> ();
		SoundManager soundManager = Obj ("SoundManager", null).AddComponent<SoundManager> ();
		// Both AudioSources sit on one object, so each goes straight into its field; GetComponent
		// would give the first one both times.
		soundManager.seSource = soundManager.gameObject.AddComponent<AudioSource> ();
		soundManager.bgmSource = soundManager.gameObject.AddComponent<AudioSource> ();
		// There are seven effect clips and three music clips, so SEPlay takes numbers 0 to 6 and
		// the music calls take 0 to 2.
		soundManager.seClips = Enumerable.Range (0, 7).Select (i => new AudioClip { name = "se" + i }).ToArray ();
		soundManager.bgmClips = Enumerable.Range (0, 3).Select (i => new AudioClip { name = "bgm" + i }).ToArray ();
		Obj ("AdManager", null).AddComponent<AdManager> ();
		Obj ("GachaManager", null).AddComponent<GachaManager> ();

		Txt ("TouchScreen", Obj ("TitleScene", null), "Touch Screen");

		GameObject menu = Obj ("MenuScene", null);
		Txt ("AcceptTime_Text", menu, "");
		Txt ("TotalGoodsNum_Text", menu, "");
		Btn ("AcceptMoneyBtn", menu, manager.AcceptMoneyBtn);
		Btn ("SceneChangeGameBtn", menu, manager.SceneChangeGameBtn);
		Btn ("SceneChangeShopBtn", menu, manager.SceneChangeShopBtn);
		Btn ("SceneChangeLogBtn", menu, manager.SceneChangeLogBtn);
		Btn ("GachaBtn", menu, () => manager.SceneChange (60));
		Btn ("ReceiptBtn", menu, () => manager.resultPlateObj.SetActive (true));
		Btn ("HelpPlateOpenBtn", menu, manager.HelpPlateOpenBtn);
		Btn ("ShareBtn", menu, manager.ShareStart);
		Btn ("GraphiteBannerBtn", menu, manager.GraphiteBannerBtn);
		Btn ("GraphiteSisterApBannerBtn", menu, manager.GraphiteSisterApBannerBtn);
		Btn ("ReviewBtn", menu, manager.ReviewBtn);

		GameObject header = Obj ("HeaderObj", null);
		Txt ("TotalMoneyNum_Text", header, "");
		Btn ("SceneChangeMenuBtn", header, manager.SceneChangeMenuBtn);

		GameObject help = Obj ("HelpPlate", null);
		Txt ("Help_Text", help, "Swipe money onto the bar in the game, buy goods in the shop, accept their sales on the menu.");
		Btn ("HelpPlateCloseBtn", help, manager.HelpPlateCloseBtn);

		GameObject game = manager.gameSceneObj = Obj ("GameScene", null);
		gameManager.moneyText = Txt ("Money_Text", game, "");
		gameManager.powerText = Txt ("Power_Text", game, "");
		gameManager.putNumText = Txt ("PutNum_Text", game, "");
		// The lady button gets no listener; GameManager only toggles its enabled flag, and click
		// skips a disabled button.
		gameManager.ladyBtn = Obj ("LadyBtn", game).AddComponent<Button> ();
		Btn ("SceneChangeMenuBtn", game, manager.SceneChangeMenuBtn);
		// swipe finds this unit by its name, MoneyUnit, and sends OnMouseDown and OnMouseUp to it.
		GameObject unit = Obj ("MoneyUnit", game, "dropObj");
		unit.AddComponent<MoneyUnit> ();
		unit.AddComponent<MoneyObj> ();
		unit.AddComponent<SpriteRenderer> ();
		unit.AddComponent<Rigidbody2D> ().isKinematic = true;
		unit.AddComponent<Collider2D> ().isTrigger = true;
		Obj ("PutBar", game, "putBar");

		GameObject check = shopManager.checkWindowObj = Obj ("CheckWindow", Obj ("ShopScene", null));
		shopManager.checkText = Txt ("Check_Text", check, "");
		Btn ("BuyBtn", check, shopManager.BuyBtn);
		Btn ("CheckCloseBtn", check, shopManager.CheckWindowClose);

		GameObject log = Obj ("LogScene", null);
		foreach (string name in new[] { "GroundTtlMoney_Text", "GroundTtlTax_Text", "ScoreGrTtl_Text", "ReveGrTtl_Text", "HiScore_Text", "ReveTtlNow_Text", "GoodsTtl_Text", "PutTtl_Text" }) {
			Txt (name, log, "");
		}

		manager.loadSceneObj = Obj ("LoadScene", null);
		manager.loadGaugeObj = Obj ("LoadGauge", manager.loadSceneObj);
		manager.loadGaugeObj.AddComponent<Image> ();
		manager.gachaSceneObj = Obj ("GachaScene", null);
		Txt ("GachaPage0", manager.gachaSceneObj, "Gacha: one pull");
		Txt ("GachaPage1", manager.gachaSceneObj, "Gacha: ten pulls");
		manager.resultPlateObj = Obj ("ResultPlate", null);
		Btn ("ResultPlateCloseBtn", manager.resultPlateObj, manager.ResultPlateClose);
		manager.blkOutObj = Obj ("BlkOut", null);
		manager.blkOutObj.AddComponent<Image> ();
		manager.blkOutObj.SetActive (false);

		//prefabs, outside the scene
		manager.logLineObj = new GameObject ("LogLine");
		// The log line, like the prefabs below, is made with new GameObject rather than Obj, so it
		// stays out of the scene: it gets no Awake or Update and Find can't see it.
		foreach (string name in new[] { "Date_Text", "Pay_Text", "Reve_Text", "Depo_Text" }) {
			Txt (name, manager.logLineObj, "");
		}
		manager.sprinclerObj = new GameObject ("Sprincle") { tag = "sprincleObj" };
		manager.sprinclerObj.AddComponent<SpriteRenderer> ();
		gameManager.naviWord = new GameObject ("NaviWord");
		gameManager.naviWord.AddComponent<Text> ();
		gameManager.naviWord.AddComponent<NaviWord> ();
		shopManager.platePrefab = new GameObject ("GoodsPlate");
		// The prefab's button gets no listener: Button.Clone copies the listener list, so one
		// added here would fire on every plate.
		shopManager.platePrefab.AddComponent<Button> ();
		foreach (string name in new[] { "Name_Text", "Price_Text", "Stock_Text" }) {
			Txt (name, shopManager.platePrefab, "");
		}
		GameObject smoke = new GameObject ("smokeEf");
		smoke.AddComponent<SpriteRenderer> ();
		Resources.Register ("Prefab/smokeEf", smoke);
		Resources.Register ("Image/missobj", new Sprite { name = "missobj" });

		manager.moneyRate = 4;
		manager.moneyMax = 999999999999999999;
		manager.acceptTimeMax = 120;
		manager.loadTime = 1.5f;
		gameManager.modeMoneyRate = 2;

		Engine.Load (roots.ToArray ());
		Frames (1);
		return Screen ();
	}

	private static GameObject Obj(string name, GameObject parent, string tag = "Untagged"){
		GameObject go = new GameObject (name) { tag = tag };
		if (parent == null) {
			roots.Add (go);
		} else {
			go.transform.SetParent (parent.transform);
		}
		return go;
	}

	private static Text Txt(string name, GameObject parent, string text){
		Text t = Obj (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	private static void Btn(string name, GameObject parent, Action onClick){
		Obj (name, parent).AddComponent<Button> ().onClick.AddListener (onClick);
	}

	//frames of game time; none while the game is paused
	public static void Frames(float seconds){
		// Seconds are rounded to whole frames, and the pause flag is checked before each one: wait
		// 0.01 is 0.3 of a frame and runs none, and wait 1.5 runs 45.
		for (int i = 0; i < Math.Round (seconds / FrameTime) && !paused; i++) {
			Engine.Frame (FrameTime);
		}
	}

	//one command, then a second of frames; gives the screen, or a line that says what was wrong
	public static string Do(string line){
		// Extra spaces give no empty words; n holds every word after the first as a number, or NaN
		// where it doesn't parse.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = w.Skip (1).Select (s => float.TryParse (s, out float f) ? f : float.NaN).ToArray ();
		switch (w.FirstOrDefault ()) {
		// The when guards send a command with the wrong count or kind of arguments to default,
		// which prints the usage.
		case "click" when w.Length == 2:
			// Only active objects with an enabled Button count; two buttons share the name
			// SceneChangeMenuBtn, and the first active one in hierarchy order is pressed.
			Button button = Engine.Objects ().Where (g => g.name == w [1] && g.activeInHierarchy)
				.Select (g => g.GetComponent<Button> ()).FirstOrDefault (b => b != null && b.enabled);
			if (button == null) {
				return "No button " + w [1] + " on screen.\n";
			}
			button.onClick.Invoke ();
			break;
		case "tap":
			// Engine.Frame clears this flag at the end of every frame, so only the first frame of
			// the second that follows sees the tap, in both Update and the coroutines.
			Input.mouseButtonDown = true;
			break;
		case "swipe" when n.Length == 4 && !n.Any (float.IsNaN):
			GameObject unit = GameObject.Find ("MoneyUnit");
			if (unit == null) {
				return "No money unit on screen.\n";
			}
			Input.mousePosition = new Vector3 (n [0], n [1]);
			// The pointer goes down, one frame runs, then the pointer goes up, so Update runs once
			// with the button held at the start point.
			unit.SendMessage ("OnMouseDown");
			Engine.Frame (FrameTime);
			Input.mousePosition = new Vector3 (n [2], n [3]);
			unit.SendMessage ("OnMouseUp");
			break;
		case "land" when w.Length == 2:
			// Instantiate appends each copy to Engine's roots, so the last root-level object with
			// MoneyShoot is the newest launch.
			GameObject piece = Engine.Objects ().LastOrDefault (g => g.GetComponent<MoneyShoot> () != null);
			if (piece == null) {
				return "Nothing has been launched.\n";
			}
			// With no active object of that tag, an object is made only to carry the tag; it never
			// joins the scene, so no later search finds it.
			GameObject other = GameObject.FindWithTag (w [1]) ?? new GameObject (w [1]) { tag = w [1] };
			piece.SendMessage ("OnCollisionStay2D", new Collision2D { transform = other.transform });
			break;
		case "wait" when n.Length == 1 && n [0] >= 0:
			Frames (n [0]);
			break;
		case "pause":
			// The message goes out before paused is set, so the trailing Frames(1) runs nothing
			// and the screen prints as it stood.
			Engine.Send ("OnApplicationPause", true);
			paused = true;
			break;
		case "resume":
			paused = false;
			Engine.Send ("OnApplicationPause", false);
			break;
		case "quit":
			Engine.Send ("OnApplicationQuit");
			return "Saved. Bye.\n";
		default:
			return "Unknown command: " + line + " (click NAME, tap, swipe X1 Y1 X2 Y2, land TAG, wait S, pause, resume, quit)\n";
		}
		Frames (1);
		return Screen ();
	}

	//the active screens, then each active text
	public static string Screen(){
		StringBuilder sb = new StringBuilder ("[" + string.Join (" ", screens.Where (s => GameObject.Find (s) != null)) + "]\n");
		foreach (GameObject g in Engine.Objects ().Where (g => g.activeInHierarchy)) {
			Text t = g.GetComponent<Text> ();
			// Empty texts are skipped and line breaks become spaces, so each text prints on one
			// line.
			if (t != null && t.text != string.Empty) {
				sb.AppendLine (g.name + ": " + t.text.Replace ("\n", " "));
			}
		}
		return sb.ToString ();
	}
}
