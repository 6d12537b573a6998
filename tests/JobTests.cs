/*
 * Plays the game through text commands, one xUnit test for each player job, and checks the screen
 * text that commands return along with the manager's fields and the saved preferences. The
 * constructor gives each test a fresh temporary folder in MONEYGAME_SAVE_DIR and resets the
 * engine. Parallel runs are turned off because tests share the static manager, engine and
 * preferences. Most tests seed a save through Menu, which loads the host and taps past the title.
 * Do then feeds commands in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

//each job as a player starts it from the example's scene, with a save of its own
public class JobTests {

	/// <summary>
	/// Read again on each use, so after Host.Load it gives the current manager rather than one
	/// cached earlier.
	/// </summary>
	private static Manager mg => Manager.mg;

	public JobTests(){
		// xUnit builds a new instance for every test, so each test gets its own folder and no save
		// carries over.
		Environment.SetEnvironmentVariable ("MONEYGAME_SAVE_DIR", Directory.CreateTempSubdirectory ("moneygame").FullName);
		Engine.Reset ();
	}

	/// <summary>
	/// Returns only the screen after the last command, or null when no command is given.
	/// </summary>
	private static string Do(params string[] commands){
		string screen = null;
		foreach (string command in commands) {
			screen = Host.Do (command);
		}
		return screen;
	}

	//a save with this much money and stock of goods ID 1 to 4, then a start and a tap to the menu
	private static string Menu(long money = 0, params int[] stock){
		PlayerPrefsX.SetLong ("totalmoney", money);
		PlayerPrefsX.SetIntArray ("stockidlist", new[] { 1, 2, 3, 4 });
		// Pads with zeros and cuts to four, so Menu(0, 1) saves counts 1, 0, 0, 0 and any count
		// past the fourth is dropped.
		PlayerPrefsX.SetIntArray ("stocknumlist", stock.Concat (new int[4]).Take (4).ToArray ());
		PlayerPrefs.Save ();
		Host.Load ();
		return Do ("tap");
	}

	/// <summary>
	/// The last object in engine order that carries MoneyShoot; Last throws if the engine holds
	/// none.
	/// </summary>
	private static GameObject Launched => Engine.Objects ().Last (g => g.GetComponent<MoneyShoot> () != null);

	private static int SecondsLeft(string screen){
		// Text such as "After 1 minutes 59 seconds" gives 119; with no match, int.Parse throws on
		// the empty group.
		Match m = Regex.Match (screen, @"After (\d+) minutes (\d+) seconds");
		return int.Parse (m.Groups [1].Value) * 60 + int.Parse (m.Groups [2].Value);
	}

	[Fact]
	public void Start_shows_the_title_with_its_blinking_prompt(){
		Assert.Equal ("[TitleScene]\nTouchScreen: Touch Screen\n", Host.Load ());
		Assert.Equal (4, mg.shopManager.totalGoodsNum);
		// Seventeen lines, the same number at which the receipt test sees the oldest line dropped.
		Assert.Equal (17, mg.resultPlateObj.transform.Cast<Transform> ().Count (t => t.name.StartsWith ("Line_")));
		Assert.True (GameObject.Find ("TouchScreen").GetComponent<Text> ().color.a < 0.9f);
	}

	[Fact]
	public void A_tap_on_the_title_leads_to_the_menu(){
		string screen = Menu (123456789);
		Assert.StartsWith ("[MenuScene HeaderObj]", screen);
		Assert.Contains ("TotalMoneyNum_Text: 1億2345万6789", screen);
		Assert.Contains ("TotalGoodsNum_Text: 0", screen);
		Assert.Contains ("AcceptTime_Text: $0 Please accept sales", screen);
	}

	[Fact]
	public void Each_button_shows_its_screen_alone(){
		Menu ();
		Assert.StartsWith ("[LoadScene]", Do ("click SceneChangeGameBtn"));
		Assert.InRange (mg.loadGaugeObj.GetComponent<Image> ().fillAmount, 0.5f, 0.8f);
		Assert.StartsWith ("[GameScene]", Do ("wait 1"));
		Assert.StartsWith ("[MenuScene HeaderObj]", Do ("click SceneChangeMenuBtn"));
		Assert.StartsWith ("[ShopScene HeaderObj]", Do ("click SceneChangeShopBtn"));
		Assert.StartsWith ("[LogScene HeaderObj]", Do ("click SceneChangeMenuBtn", "click SceneChangeLogBtn"));
	}

	[Fact]
	public void Accepting_pays_the_sales_after_tax_once_a_timer(){
		// Two of goods 1 make sales of 20,000; tax is 2,000, so 1,000 + 20,000 - 2,000 = 19,000,
		// saved and shown as 1万9000.
		Menu (1000, 2, 0, 0, 0);
		string screen = Do ("click AcceptMoneyBtn");
		Assert.Contains ("TotalMoneyNum_Text: 1万9000", screen);
		Assert.Contains ("After 1 minutes 59 seconds.", screen);
		Assert.EndsWith ("_Payment_*20,000_*21,000", mg.logTextMess [0]);
		Assert.EndsWith ("_*2,000_Tax_*19,000", mg.logTextMess [1]);
		Assert.Equal (20000, mg.logManager.reveGrTtlNum);
		Assert.Equal (2000, mg.logManager.groundTotalTaxNum);
		Assert.Equal (19000, PlayerPrefsX.GetLong ("totalmoney", 0));
		Assert.NotEmpty (GameObject.FindGameObjectsWithTag ("sprincleObj"));
		// A second accept while the timer runs pays nothing and writes no third line.
		Do ("click AcceptMoneyBtn");
		Assert.Equal (19000, mg.totalMoney);
		Assert.Equal (string.Empty, mg.logTextMess [2]);
	}

	[Fact]
	public void The_timer_counts_each_second_and_the_paused_time(){
		Menu (0, 1);
		int left = SecondsLeft (Do ("click AcceptMoneyBtn", "wait 5"));
		// The timer starts at 120 seconds; after 5 waited seconds, one or two more may have
		// passed, hence 113 or 114.
		Assert.InRange (left, 113, 114);
		Do ("pause");
		// Backdating the quit time by 30 seconds makes resume count the paused span, taking 30 to
		// 32 seconds off.
		PlayerPrefs.SetString ("datetimeappquit", (DateTime.Now.Ticks - 30 * TimeSpan.TicksPerSecond).ToString ());
		Assert.InRange (SecondsLeft (Do ("resume")), left - 32, left - 30);
		// One of goods 1 brings 10,000 less 1,000 tax, so 9,000 is on offer once the timer has run
		// out.
		Assert.Contains ("$9,000 Please accept sales", Do ("wait 90"));
	}

	[Fact]
	public void The_receipt_rolls_over_at_17_lines_and_is_saved(){
		Menu ();
		// Eighteen lines into seventeen slots push out P0, so slot 0 holds P1 and slot 16 holds
		// P17.
		for (int i = 0; i < 18; i++) {
			mg.ResultPlateRefresh ("P" + i, "R", i);
		}
		Assert.Matches (@"^\d\d\.\d\d\.\d\d_P1_R_\*1$", mg.logTextMess [0]);
		Assert.EndsWith ("_P17_R_*17", mg.logTextMess [16]);
		Assert.Equal ("P17", mg.logTextObj [16, 1].text);
		// Compared by content after the reload, since the manager may hold a new array by then.
		string[] lines = mg.logTextMess;
		Do ("quit");
		Host.Load ();
		Assert.Equal (lines, mg.logTextMess);
	}

	[Fact]
	public void The_receipt_closes_but_in_the_game(){
		Menu ();
		Assert.Contains ("ResultPlate]", Do ("click ReceiptBtn"));
		Assert.DoesNotContain ("ResultPlate", Do ("click ResultPlateCloseBtn"));
		Do ("click SceneChangeGameBtn", "wait 1");
		// In the game scene the close button leaves the plate open.
		mg.resultPlateObj.SetActive (true);
		Assert.Contains ("ResultPlate]", Do ("click ResultPlateCloseBtn"));
	}

	[Fact]
	public void Tax_is_a_tenth_with_a_line_when_asked(){
		Menu (500);
		// 1009 gives 100, a tenth with the fraction dropped; without the flag no receipt line is
		// written.
		Assert.Equal (100, mg.ZekinSet (1009, false));
		Assert.Equal (string.Empty, mg.logTextMess [0]);
		Assert.Equal (100, mg.ZekinSet (1009, true));
		// The line's total 1,409 is the 500 held plus 1,009 less the 100 tax.
		Assert.EndsWith ("_*100_Tax_*1,409", mg.logTextMess [0]);
	}

	[Fact]
	public void Total_money_stays_between_zero_and_the_most(){
		Menu (5000);
		// Going below zero clamps to 0, and the header shows it after one waited second.
		mg.TotalMoneyAddRefresh (-10000);
		Assert.Contains ("TotalMoneyNum_Text: 0\n", Do ("wait 1"));
		// Half of long.MaxValue clamps to moneyMax, which the header shows as
		// 99京9999兆9999億9999万9999.
		mg.TotalMoneyAddRefresh (long.MaxValue / 2);
		Assert.Equal (mg.moneyMax, mg.totalMoney);
		Assert.Contains ("TotalMoneyNum_Text: 99京9999兆9999億9999万9999", Do ("wait 1"));
	}

	[Fact]
	public void Money_accept_state_receipt_stock_and_totals_come_back(){
		Menu (150000);
		// Buying goods 1 leaves 50,000, and accepting one in stock adds 9,000 after tax. The quit
		// happens while the timer is running.
		Do ("click SceneChangeShopBtn", "click GoodsPlate_0", "click BuyBtn", "click SceneChangeMenuBtn", "click AcceptMoneyBtn", "quit");
		string[] lines = mg.logTextMess;
		Host.Load ();
		string screen = Do ("tap", "wait 1");
		Assert.Contains ("TotalMoneyNum_Text: 5万9000", screen);
		// The accept timer survives the restart and has run out after a second's wait.
		Assert.Contains ("$9,000 receive", screen);
		Assert.Equal (lines, mg.logTextMess);
		Assert.Equal (new[] { 1, 0, 0, 0 }, mg.stockNumList);
		Assert.Equal (1, mg.logManager.goodsTtlNum);
		Assert.Equal (10000, mg.logManager.reveGrTtlNum);
	}

	[Fact]
	public void The_saved_stock_is_matched_by_goods_ID(){
		// Saved counts follow their IDs, not their places, so ID 1 gets 7, ID 3 gets 5, and ID 9,
		// which matches no goods, is dropped.
		PlayerPrefsX.SetIntArray ("stockidlist", new[] { 3, 9, 1 });
		PlayerPrefsX.SetIntArray ("stocknumlist", new[] { 5, 2, 7 });
		PlayerPrefs.Save ();
		Host.Load ();
		Assert.Equal (new[] { 1, 2, 3, 4 }, mg.stockIdList);
		Assert.Equal (new[] { 7, 0, 5, 0 }, mg.stockNumList);
		Assert.Equal (18063000, mg.acceptMoney);
	}

	[Fact]
	public void The_help_plate_opens_and_closes(){
		Menu ();
		Assert.Contains ("HelpPlate]", Do ("click HelpPlateOpenBtn"));
		Assert.DoesNotContain ("HelpPlate", Do ("click HelpPlateCloseBtn"));
	}

	[Fact]
	public void Banners_and_review_open_the_address(){
		Menu ();
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		// Console output is captured to count the OpenURL lines and restored before the assertion.
		Console.SetOut (output);
		Do ("click GraphiteBannerBtn", "click GraphiteSisterApBannerBtn", "click ReviewBtn");
		Console.SetOut (console);
		Assert.Equal (3, Regex.Matches (output.ToString (), "OpenURL: https://www.studio.example/").Count);
	}

	[Fact]
	public void Sharing_rewards_once_two_seconds_later(){
		Menu ();
		// Two clicks pay once and nothing is paid at once; the payment writes no tax line.
		Do ("click ShareBtn", "click ShareBtn");
		Assert.Equal (0, mg.totalMoney);
		Do ("wait 1");
		Assert.Equal (250000, mg.totalMoney);
		Assert.Equal (250000, mg.logManager.reveGrTtlNum);
		Assert.EndsWith ("_Payment_*250,000_*250,000", mg.logTextMess [0]);
		Assert.Equal (string.Empty, mg.logTextMess [1]);
	}

	[Fact]
	public void A_hint_word_slides_to_the_mirrored_x_and_goes_one_at_a_time(){
		Menu ();
		Do ("click SceneChangeGameBtn", "wait 1");
		GameObject word = GameObject.Find ("NaviWord(Clone)");
		Assert.InRange (word.transform.position.x, -58f, 57f);
		// A new word replaces the one on screen, so only one NaviWord copy remains and it reads
		// Again.
		mg.NaviWordAct ("Again");
		Do ("wait 0");
		Assert.Equal ("Again", Assert.Single (Engine.Objects (), g => g.name == "NaviWord(Clone)").GetComponent<Text> ().text);
		Assert.DoesNotContain ("NaviWord", Do ("wait 2"));
	}

	[Fact]
	public void A_swipe_launches_a_copy_at_its_length_less_the_hold_time(){
		Menu ();
		// The swipe runs from (10, 10) to (7, 14), a (-3, 4) move of length 5. The direction
		// (-0.6, 0.8) is scaled by 5 less the time the unit was held.
		Do ("click SceneChangeGameBtn", "wait 1", "swipe 10 10 7 14");
		Rigidbody2D body = Launched.GetComponent<Rigidbody2D> ();
		float force = 5f - GameObject.Find ("MoneyUnit").GetComponent<MoneyUnit> ().slideTime;
		Assert.Equal (-0.6f * force, body.velocity.x, 3);
		Assert.Equal (0.8f * force, body.velocity.y, 3);
		Assert.False (body.isKinematic);
		// Only a copy is launched, and the MoneyUnit stays behind for the next swipe.
		Assert.NotNull (GameObject.Find ("MoneyUnit").GetComponent<MoneyUnit> ());
	}

	[Fact]
	public void A_landed_piece_adds_money_power_and_a_put(){
		Menu ();
		// A piece that lands on the put bar adds $50万, raises power to 1 and counts one put, and
		// the piece is tagged putObj.
		string screen = Do ("click SceneChangeGameBtn", "wait 1", "swipe 0 0 0 3", "land putBar");
		Assert.Contains ("Money_Text: $50万\nPower_Text: Power 1\nPutNum_Text: 1\n", screen);
		Assert.Equal ("putObj", Launched.tag);
		Assert.Equal (1, mg.logManager.putTtlNum);
		Assert.Equal ("se2", mg.soundManager.seSource.clip.name);
	}

	[Fact]
	public void A_miss_ends_the_round_and_banks_it_once(){
		Menu (1000);
		// The second piece lands on the ground, which turns its sprite into a miss and opens the
		// result plate.
		Do ("click SceneChangeGameBtn", "wait 1", "swipe 0 0 0 3", "land putBar", "swipe 0 0 0 3");
		string screen = Do ("land ground");
		Assert.Equal ("missobj", Launched.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.StartsWith ("[GameScene ResultPlate]", screen);
		// Later landings do not bank again. The single 500,000 round gives 1,000 + 500,000 =
		// 501,000, less 50,000 tax leaves 451,000, and it is also the high score.
		Do ("land ground", "land putBar", "wait 1");
		Assert.EndsWith ("_Payment_*500,000_*501,000", mg.logTextMess [0]);
		Assert.EndsWith ("_*50,000_Tax_*451,000", mg.logTextMess [1]);
		Assert.Equal (string.Empty, mg.logTextMess [2]);
		Assert.Equal (451000, PlayerPrefsX.GetLong ("totalmoney", 0));
		Assert.Equal (new long[] { 500000, 50000, 500000 }, new[] { mg.logManager.scoreGrTtlNum, mg.logManager.groundTotalTaxNum, mg.logManager.hiScoreNum });
	}

	[Fact]
	public void The_log_screen_shows_the_totals_after_a_restart(){
		// One of goods 2 brings sales of 120,000 and tax of 12,000. The log screen reads the same
		// after a restart.
		Menu (0, 0, 1);
		string log = Do ("click AcceptMoneyBtn", "click SceneChangeLogBtn");
		Assert.Contains ("GroundTtlMoney_Text: 12万\nGroundTtlTax_Text: 1万2000\nScoreGrTtl_Text: 0\nReveGrTtl_Text: 12万\nHiScore_Text: 0\nReveTtlNow_Text: 12万\nGoodsTtl_Text: 0\nPutTtl_Text: 0\n", log);
		Do ("quit");
		Host.Load ();
		Assert.Equal (log, Do ("tap", "click SceneChangeLogBtn"));
	}

	[Fact]
	public void The_shop_sells_goods_for_money_it_has(){
		Menu (150000);
		Assert.Equal (4, Regex.Matches (Do ("click SceneChangeShopBtn"), "Stock_Text: Stock 0").Count);
		// Goods 1 costs 100,000, leaving 50,000. The sales to accept before the purchase are
		// recorded as 10,000.
		string screen = Do ("click GoodsPlate_0", "click BuyBtn");
		Assert.Contains ("TotalMoneyNum_Text: 5万\n", screen);
		Assert.Contains ("Stock_Text: Stock 1", screen);
		Assert.EndsWith ("_*100,000_Lemonade_*50,000", mg.logTextMess [0]);
		Assert.Equal (10000, mg.acceptMoneyBefore);
		// With 50,000 left, a second purchase is refused and the stock stays at 1.
		Assert.Contains ("Check_Text: Not enough money.", Do ("click GoodsPlate_0", "click BuyBtn"));
		Assert.DoesNotContain ("CheckWindow", Do ("click CheckCloseBtn"));
		Assert.Equal (1, mg.stockNumList [0]);
		Assert.Contains ("TotalGoodsNum_Text: 1", Do ("click SceneChangeMenuBtn"));
		Assert.Equal (4, Regex.Matches (Do ("click SceneChangeShopBtn"), "Stock_Text").Count);
	}

	[Fact]
	public void Big_numbers_get_a_kanji_every_four_places(){
		Host.Load ();
		Assert.Equal ("1億2345万6789", mg.shopManager.NumberKanjiWrite (123456789));
		Assert.Equal ("1億", mg.shopManager.NumberKanjiWrite (100000000));
		Assert.Equal ("0", mg.shopManager.NumberKanjiWrite (0));
		// Empty groups of four are skipped, so 1京2兆 has no 億 or 万 part, while zero gives "0".
		Assert.Equal ("1京2兆", mg.shopManager.NumberKanjiWrite (10002000000000000));
	}

	[Fact]
	public void The_gacha_button_opens_its_first_page(){
		Menu ();
		string screen = Do ("click GachaBtn");
		Assert.StartsWith ("[GachaScene HeaderObj]", screen);
		Assert.Contains ("GachaPage0", screen);
		Assert.DoesNotContain ("GachaPage1", screen);
	}

	[Fact]
	public void The_sound_manager_plays_the_clip_asked_for(){
		Menu ();
		AudioSource bgm = mg.soundManager.bgmSource;
		Assert.Equal ("bgm1", bgm.clip.name);
		Assert.Equal ("se1", mg.soundManager.seSource.clip.name);
		Do ("click SceneChangeGameBtn", "wait 1");
		Assert.Equal ("bgm2", bgm.clip.name);
		Do ("click SceneChangeMenuBtn");
		Assert.True (bgm.isPlaying && bgm.clip.name == "bgm1");
	}

	[Fact]
	public void Lifetime_totals_are_capped_but_the_goods(){
		Host.Load ();
		LogManager log = mg.logManager;
		// Adding 1 on top of the cap leaves the score total at moneyMax, and tax and put totals
		// clamp the same way.
		log.ScoreGrTtlCount (mg.moneyMax);
		log.ScoreGrTtlCount (1);
		log.ReveGrTtlCount (mg.moneyMax);
		log.GroundTotalTaxCount (mg.moneyMax + 1);
		log.PutTtlCount (mg.moneyMax + 1);
		log.GoodsTtlCount (mg.moneyMax + 1);
		// The ground total ends at twice the cap after score and revenue each reach it, and the
		// goods total keeps moneyMax + 1.
		Assert.Equal (new[] { mg.moneyMax, mg.moneyMax, mg.moneyMax, mg.moneyMax, mg.moneyMax * 2, mg.moneyMax + 1 },
			new[] { log.scoreGrTtlNum, log.reveGrTtlNum, log.groundTotalTaxNum, log.putTtlNum, log.groundTtlMoneyNum, log.goodsTtlNum });
		// The put total's text shows plain digits, not kanji groups.
		Assert.Equal (mg.moneyMax + "", log.putTtlText.text);
	}
}
