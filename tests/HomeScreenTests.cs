/*
 * Drives the home screen through Play's text commands and checks what `show` prints through Shown.
 * A bracketed value such as [boat1] is the sprite an image shows, and null means the object is
 * hidden. Each test starts from a newly started game, clicks uiController handlers by name, and
 * changes PlayerPrefs, the network, keys and typed text. The tests cover the sound switch, the
 * quit prompt, and the boat, track and coin-pack choosers with their wrap-around, locks and
 * prices. They also cover billing, the name prompt and the timed statistics table. Several tests
 * end by checking that level 3, the race, was loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeScreenTests : Play
{
	/// <summary>
	/// The home scene's music source; its isPlaying follows the sound setting in the tests below.
	/// </summary>
	static AudioSource Music { get { return GameObject.Find ("home_panel_bgosund_obj").GetComponent<AudioSource> (); } }

	[Fact]
	public void FollowsTheSoundSettingShowsTheFirstEntriesAndPlays ()
	{
		// With no stored setting the game starts with the sound on. The off value is written
		// straight to PlayerPrefs, so level 0 is loaded again before the music and icon are
		// checked.
		Assert.True (Music.isPlaying);
		Assert.Equal ("[sound_on]", Shown ("homepanel_bg_sound_img"));
		PlayerPrefs.SetString ("soundonoff", "off");
		Run ("load 0");
		Assert.False (Music.isPlaying);
		Assert.Equal ("[sound_off]", Shown ("homepanel_bg_sound_img"));
		// The first boat, track and coin pack are the defaults: boat1 at 180, track1 at 100 km and
		// the $0.99 pack. Play then loads level 3.
		Run ("click uiController.customise");
		Assert.Equal ("[boat1]", Shown ("boatImage"));
		Assert.Equal ("SPEED : 180 KMPH", Shown ("boatspeedtxt"));
		Run ("click uiController.customise_track_btnclick");
		Assert.Equal ("[track1]", Shown ("trackImage"));
		Assert.Equal ("DIST : 100KM", Shown ("distancetxt"));
		Run ("click uiController.trackBackBtnClick", "click uiController.coinStore");
		Assert.Equal ("[coinpack1]", Shown ("coinStore_img"));
		Assert.Equal ("$0.99", Shown ("coinpricetxt"));
		Run ("click uiController.play");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void SoundToggleFlipsTheSettingMusicAndIcon ()
	{
		// One click turns the setting, the music and the icon off together; a second click turns
		// the music and icon back on.
		Run ("click uiController.manageSound");
		Assert.Equal ("off", PlayerPrefs.GetString ("soundonoff", ""));
		Assert.False (Music.isPlaying);
		Assert.Equal ("[sound_off]", Shown ("homepanel_bg_sound_img"));
		Run ("click uiController.manageSound");
		Assert.True (Music.isPlaying);
		Assert.Equal ("[sound_on]", Shown ("homepanel_bg_sound_img"));
	}

	[Fact]
	public void EscapeOpensTheQuitPromptCancelClosesItQuitEnds ()
	{
		// Escape opens the prompt and cancel hides it. Quit ends by setting Engine.quit rather
		// than closing anything.
		Run ("key Escape");
		Assert.NotNull (Shown ("quit_panel"));
		Run ("click uiController.quitpanel_cancel_click");
		Assert.Null (Shown ("quit_panel"));
		Run ("key Escape", "click uiController.quitpanel_quit_click");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void TrackChooserWrapsAsksForTheInternetOnTrack3AndRacesOnIt ()
	{
		// Left from track1 wraps to track5, and right from there returns to track1, so the cycle
		// has five tracks.
		Run ("click uiController.customise", "click uiController.customise_track_btnclick", "click uiController.leftslide");
		Assert.Equal ("[track5]", Shown ("trackImage"));
		Run ("click uiController.rightslide");
		Assert.Equal ("[track1]", Shown ("trackImage"));
		// Two right slides from track1 select track3 at 150 km. With the network off, play only
		// raises the internet dialog. Once it is back on, the race loads with selectedtrack stored
		// as 3 and a course that has RoadCollider27 but no RoadCollider28.
		Run ("click uiController.rightslide", "click uiController.rightslide", "net off", "click uiController.trackPlayBtnClick");
		Assert.Equal ("DIST : 150KM", Shown ("distancetxt"));
		Assert.NotNull (Shown ("internetDialog_panel"));
		Run ("click uiController.internet_dialog_ok_btn_click");
		Assert.Null (Shown ("internetDialog_panel"));
		Run ("net on", "click uiController.trackPlayBtnClick");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (3, PlayerPrefs.GetInt ("selectedtrack", 0));
		Assert.NotNull (GameObject.Find ("RoadCollider27"));
		Assert.Null (GameObject.Find ("RoadCollider28"));
	}

	[Fact]
	public void BoatChooserWrapsAsksForTheInternetOnBoat4AndStoresTheBoat ()
	{
		// Left from boat1 wraps to boat6, and three right slides from boat1 reach boat4.
		Run ("click uiController.customise", "click uiController.boatpanel_leftslide");
		Assert.Equal ("[boat6]", Shown ("boatImage"));
		Run ("click uiController.boatpanel_rightslide");
		Assert.Equal ("[boat1]", Shown ("boatImage"));
		Run ("click uiController.boatpanel_rightslide", "click uiController.boatpanel_rightslide", "click uiController.boatpanel_rightslide");
		// Offline, play stays on level 0 behind the internet dialog. Online, boat4 is stored as
		// selectedboat 3 with speed 210, which also becomes the GlobalController's top speed.
		Run ("net off", "click uiController.boat_PlayBtnClick");
		Assert.NotNull (Shown ("internetDialog_panel"));
		Assert.Equal (0, Application.loadedLevel);
		Run ("net on", "click uiController.boat_PlayBtnClick");
		Assert.Equal (3, PlayerPrefs.GetInt ("selectedboat", 0));
		Assert.Equal (210, PlayerPrefs.GetInt ("selectedboatspeed", 0));
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (210, Global.boatTopSpeed);
	}

	[Fact]
	public void LockedItemsAreBoughtWithEnoughCoinsElseTheCoinStoreOpens ()
	{
		// After resetPlayerPref, track3 is locked at 2000 coins. Unlocking it without enough coins
		// opens the coin store and closes the unlock panel.
		Run ("click uiController.resetPlayerPref", "click uiController.customise", "click uiController.customise_track_btnclick",
			"click uiController.rightslide", "click uiController.rightslide", "click uiController.trackPlayBtnClick");
		Assert.Equal ("PRICE : $2000", Shown ("pricetxt"));
		Assert.Equal ("Would you like to unlock with 2000 coins", Shown ("unlockpanel_unlocktext"));
		Run ("click uiController.unlockPanel_unlockbtnclicked");
		Assert.NotNull (Shown ("CoinStorePanel"));
		Assert.Null (Shown ("unlockPanel"));

		// With 5000 coins, boat3 (two right slides) unlocks for 11, leaving 4989 and writing
		// unlock under b3. Track3 then costs 2000 more, leaving 2989 and writing unlock under t3.
		PlayerPrefs.SetString ("coins", "5000");
		Run ("click uiController.coinstore_cancelBtnClicked", "click uiController.customise", "click uiController.boatpanel_rightslide",
			"click uiController.boatpanel_rightslide", "click uiController.customize_panel_rider_buy_btn", "click uiController.unlockPanel_unlockbtnclicked");
		Assert.Equal ("4989", PlayerPrefs.GetString ("coins", ""));
		Assert.Equal ("unlock", PlayerPrefs.GetString ("b3", ""));
		Assert.Null (Shown ("boatlockImage"));
		Run ("click uiController.customise_track_btnclick", "click uiController.rightslide", "click uiController.rightslide",
			"click uiController.trackPlayBtnClick", "click uiController.unlockPanel_unlockbtnclicked");
		Assert.Equal ("2989", PlayerPrefs.GetString ("coins", ""));
		Assert.Equal ("unlock", PlayerPrefs.GetString ("t3", ""));
		Assert.Null (Shown ("lockImage"));
	}

	[Fact]
	public void CoinStorePanelSlidesConfirmsAndCancels ()
	{
		// Left from the first pack wraps to the $3.99 one, and right returns to the $0.99 pack. No
		// hides only the confirmation, while cancel goes back to the home panel.
		Run ("click uiController.coinStore", "click uiController.coinstore_leftslide");
		Assert.Equal ("$3.99", Shown ("coinpricetxt"));
		Run ("click uiController.coinstore_rightslide");
		Assert.Equal ("$0.99", Shown ("coinpricetxt"));
		Run ("click uiController.coinstore_purchaseBtnClicked");
		Assert.Equal ("Would you like to purchase 1000 Coins?", Shown ("coinPurchaseConfirmtxt"));
		Run ("click uiController.purchaseConfirmPanel_noBtnClicked");
		Assert.Null (Shown ("purchaseConfirmPanel"));
		Run ("click uiController.coinstore_cancelBtnClicked");
		Assert.Null (Shown ("CoinStorePanel"));
		Assert.NotNull (Shown ("homeScenePannel"));
	}

	[Fact]
	public void CoinStoreYesGoesThroughBilling ()
	{
		// The pack after the first is chosen. Play resets answerPaid to false, so billing fails:
		// the text reports failure and the balance stays at 1.
		Run ("click uiController.coinStore", "click uiController.coinstore_rightslide", "click uiController.coinstore_purchaseBtnClicked",
			"click uiController.purchaseConfirmPanel_yesBtnClicked");
		Assert.Equal ("Purchase failed.", Shown ("coinPurchaseConfirmtxt"));
		Assert.Equal ("1", Shown ("cointxt"));
		Run ("click uiController.purchaseConfirmPanel_noBtnClicked");
		Assert.Null (Shown ("purchaseConfirmPanel"));

		// Once billing answers paid, the same pack adds 5000, so the stored and shown balance both
		// go from 1 to 5001, and the confirmation closes.
		InShopBilling.answerPaid = true;
		Run ("click uiController.coinstore_purchaseBtnClicked", "click uiController.purchaseConfirmPanel_yesBtnClicked");
		Assert.Equal ("5001", PlayerPrefs.GetString ("coins", ""));
		Assert.Equal ("5001", Shown ("cointxt"));
		Assert.Null (Shown ("purchaseConfirmPanel"));
	}

	[Fact]
	public void NamePanelOpensWithoutANameRefusesAnEmptyOneAndKeepsItTrimmed ()
	{
		// With no stored name the panel opens at start. A name of only spaces is refused, while "
		// Ann " is saved as Ann, and the panel stays closed after a reload.
		Assert.NotNull (Shown ("savenamePanel"));
		Run ("type savenamepanel_nametxtfield   ", "click uiController.savenamepanel_savebtnClick");
		Assert.Equal ("Player name can not be empty", Shown ("savenamepanel_txtmsg"));
		Run ("type savenamepanel_nametxtfield  Ann ", "click uiController.savenamepanel_savebtnClick");
		Assert.Null (Shown ("savenamePanel"));
		Run ("load 0");
		Assert.Equal ("Ann", PlayerPrefs.GetString ("myname", ""));
		Assert.Null (Shown ("savenamePanel"));
	}

	[Fact]
	public void StatisticsPanelTypesRowsInTimeOrderBackStopsItPlayRaces ()
	{
		// Sorted by ascending time, the five entries give B 10, C 20, then the 25 stored for
		// Player E (shown as you), A 30 and D 40.
		string[] times = { "30", "10", "20", "40", "25" };
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetString ("Player " + (char)('A' + i), times [i]);
		}
		// The rows are filled in over time: two seconds in, row one is still empty, and six
		// seconds later every row is filled.
		Run ("click uiController.statisticBtn_Clicked", "wait 2");
		Assert.Equal ("", Shown ("ranktxtname1"));
		Run ("wait 6");
		Assert.Equal (new[] { "Player B", "Player C", "you", "Player A", "Player D" }, new[] { 1, 2, 3, 4, 5 }.Select (i => Shown ("ranktxtname" + i)));
		Assert.Equal ("25 Sec", Shown ("ranktxtsec3"));

		// Going back 2.5 seconds into a second opening freezes row one partway through. Three more
		// seconds change nothing, and the row never reaches the full Player B.
		Run ("click uiController.statisticBackBtn_Clicked", "click uiController.statisticBtn_Clicked", "wait 2.5", "click uiController.statisticBackBtn_Clicked");
		uiController ui = Find<uiController> ();
		string typed = ui.ranktxtname1.text;
		Run ("wait 3");
		Assert.Equal (typed, ui.ranktxtname1.text);
		Assert.NotEqual ("Player B", typed);
		Assert.Null (Shown ("statisticPanel"));
		Run ("click uiController.statisticBtn_Clicked", "click uiController.statistic_playBtn_Clicked");
		Assert.Equal (3, Application.loadedLevel);
	}
}
