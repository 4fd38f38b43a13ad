/*
 * Drives each scene by loading a level and tapping or swiping screen points, then checks the
 * loaded level, Global selections and shown texts. The coin store tests also switch the network
 * off and set the billing answer.
 */
using UnityEngine;
using Xunit;

public class ScenesTests : Play
{
	[Fact]
	public void TrackSceneTapsChooseATrackOrGoBack ()
	{
		// A tap away from any track keeps level 1; the centre tap picks track 3 and loads level 3.
		Run ("load 1", "tap 640 100");
		Assert.Equal (1, Application.loadedLevel);
		Run ("tap 640 360");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (3, Global.selectedTrack);
		// Going back home leaves selectedTrack at 1, not the 3 chosen earlier.
		Run ("load 1", "tap 128 648");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Global.selectedTrack);
	}

	[Fact]
	public void StatisticsSceneBackButtonGoesHome ()
	{
		Run ("load 2");
		Assert.Equal ("From Statistic Scene", Global.scenetext);
		Run ("tap 128 648");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void CoinStoreSceneArrowsSwipesBuysOfflineAndGoesBack ()
	{
		Run ("load 4", "wait 1", "tap 1160 360");
		Assert.Equal (1, Global.selectedPack);
		Assert.Equal ("5000 Coins", Shown ("coinText"));
		Run ("wait 1", "tap 120 360");
		Assert.Equal (0, Global.selectedPack);
		Assert.Equal ("1000 Coins", Shown ("coinText"));
		// A 40 px swipe keeps pack 0, while the 140 px leftward swipe below moves to pack 1.
		Run ("wait 1", "swipe 640 650 600 650");
		Assert.Equal (0, Global.selectedPack);
		Run ("swipe 640 650 500 650");
		Assert.Equal (1, Global.selectedPack);
		Run ("tap 1200 70");
		// The expected text holds a literal backslash and n, not a line break.
		Assert.Equal ("Would you like to\\npurchase 5000 Coins?", Shown ("purchaseText"));
		Run ("tap 768 216");
		Assert.Null (Shown ("purchaseText"));
		// With the network off, Yes shows the error and closes the purchase prompt.
		Run ("tap 640 360", "net off", "tap 512 216");
		Assert.Equal ("You are not connected to internet.", Shown ("msgTxt"));
		Assert.Null (Shown ("purchaseText"));
		Run ("tap 80 648");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void CoinStoreSceneYesGoesThroughBillingAndTapsWorkAgain ()
	{
		Global.coinNum = 7;
		Run ("load 4", "tap 640 360", "tap 512 216");
		Assert.Equal ("Purchase failed.", Shown ("msgTxt"));
		// The arrow still responds after a failed purchase.
		Run ("tap 1160 360");
		Assert.Equal (1, Global.selectedPack);

		InShopBilling.answerPaid = true;
		Run ("wait 1", "tap 640 360", "tap 512 216");
		// Buying the 5000 pack from 7 coins must give 5007 in Global, the label and the saved
		// coins.
		Assert.Equal (5007, Global.coinNum);
		Assert.Equal ("5007", Shown ("totalCoinText"));
		Assert.Equal (5007, PlayerPrefs.GetInt ("coins", 0));
	}

	[Fact]
	public void OlderHomeSceneLaysOutItsButtonsAndShowsTheSceneText ()
	{
		Global.scenetext = "From Track Scene";
		Run ("load 5", "wait 0.02");
		Assert.Equal ("[carSceneBtn] (0,600,120,120)", Shown ("carSceneBtn"));
		Assert.Equal ("[gameSceneBtn] (580,300,120,120)", Shown ("gameSceneBtn"));
		Assert.Equal ("[statisticSceneBtn] (1160,0,120,120)", Shown ("statisticSceneBtn"));
		Assert.Equal ("From Track Scene", Shown ("sceneText"));
	}

	[Fact]
	public void OlderHomeSceneGameButtonStartsTheRace ()
	{
		// The first tap stays on level 5; the centre tap then loads level 3.
		Run ("load 5", "tap 300 300");
		Assert.Equal (5, Application.loadedLevel);
		Run ("tap 640 360");
		Assert.Equal (3, Application.loadedLevel);
	}
}
