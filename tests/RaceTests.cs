/*
 * Plays races through Play's commands. Each test loads level 3 from the home screen, mostly
 * through StartRace, which also waits out the countdown. The tests then feed rpm, waits, turns,
 * collisions, keys and checkpoint triggers, and read the HUD with Shown or the objects directly.
 * The checks cover the countdown and HUD, placing among five boats, the game-over screen with its
 * rewards and statistics, and nitro. They also cover the wrong-way warning and reset, the wet
 * lens, pausing, braking and quitting, the camera's field of view and track one's nitro layout.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	[Fact]
	public void CountsDownThenShowsSpeedTimeLapAndPlaceAmongTheComputerBoatsThenRestartsAndGoesHome ()
	{
		// The countdown images change about a second apart: count_2 is up at 1.6 s, then count_1
		// and go, and the image is gone by 4.6 s.
		Run ("click uiController.play", "wait 1.6");
		Assert.StartsWith ("[count_2]", Shown ("readystate"));
		Run ("wait 1");
		Assert.StartsWith ("[count_1]", Shown ("readystate"));
		Run ("wait 1");
		Assert.StartsWith ("[count_go]", Shown ("readystate"));
		Run ("wait 1");
		Assert.Null (Shown ("readystate"));
		// At 500 rpm after 2.1 s, the HUD shows 90, a lap time of 00:02, lap 1 of 1 and last place
		// of five.
		Run ("rpm 500", "wait 2.1");
		Assert.Equal ("90", Shown ("gamescene_boat_speed_txt"));
		Assert.Equal ("00:02", Shown ("gamescene_lap_time_txt"));
		Assert.Equal ("1 / 1", Shown ("gamescene_laptxt"));
		Assert.Equal ("5/5", Shown ("gamescene_postxt"));
		// Passing RoadCollider2 to 10 at once puts the player first. Taking 11 to 21 five seconds
		// apart drops the player back to 5/5.
		Run (Enumerable.Range (2, 9).Select (k => "trigger RoadCollider" + k).ToArray ());
		Assert.Equal ("1/5", Shown ("gamescene_postxt"));
		Run (Enumerable.Range (11, 11).SelectMany (k => new[] { "wait 5", "trigger RoadCollider" + k }).ToArray ());
		Assert.Equal ("5/5", Shown ("gamescene_postxt"));
		// Restart reloads the race with the countdown back at count_3, and home loads level 0.
		Run ("click GameController.gameoverRestartBtn");
		Assert.Equal (3, Application.loadedLevel);
		Assert.StartsWith ("[count_3]", Shown ("readystate"));
		Run ("click GameController.gameoverHomeBtn");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void FinishingFirstShowsThePlayerFirstPaysCoinsAndEntersTheStatistics ()
	{
		// Lap(4) triggers every track 4 checkpoint at once, from RoadCollider2 round to
		// RoadCollider1. The player therefore finishes first at 2 Sec, earns 100 coins and shows
		// $200, and the statistics then list you first.
		StartRace (4);
		Run ("wait 1.5");
		Lap (4);
		Run ("wait 3");
		// The show output carries line breaks as a backslash followed by n, hence the escaped
		// separators.
		Assert.StartsWith ("1.\\n2.\\n", Shown ("gameover_rank"));
		Assert.StartsWith ("you\\nPlayer ", Shown ("gameover_playername"));
		Assert.StartsWith ("2 Sec\\n", Shown ("gameover_time"));
		Assert.Equal ("You earned 100 coins", Shown ("rewardtxt"));
		Assert.Equal ("$200", Shown ("coinTxt"));
		Run ("click GameController.gameoverHomeBtn", "click uiController.statisticBtn_Clicked", "wait 6");
		Assert.Equal ("you", Shown ("ranktxtname1"));
		Assert.Equal ("2 Sec", Shown ("ranktxtsec1"));
	}

	[Fact]
	public void NitroPickupFillsTheGaugeAndTheButtonBoostsForThreeSeconds ()
	{
		// Picking up the first active nitro hides it and fills the gauge to 0.25. After two clicks
		// on the nitro button, the top speed is 160 and the gauge is empty; three seconds later
		// the speed is back to 140.
		StartRace (1);
		GameObject nitro = Engine.Objects.First (g => g.tag == "nitro" && g.activeInHierarchy);
		Run ("trigger " + nitro.name);
		Assert.False (nitro.activeSelf);
		Assert.Equal ("[nitro_full]", Shown ("nitroBtn"));
		Assert.Equal ("[] fill=0.25", Shown ("gamescene_nitro_full_img"));
		Run ("click CarControll.nitroBtn_Clicked", "click CarControll.nitroBtn_Clicked");
		Assert.Equal (160, Global.boatTopSpeed);
		Assert.Equal ("[nitro_empty]", Shown ("nitroBtn"));
		Assert.Equal ("[] fill=0", Shown ("gamescene_nitro_full_img"));
		Run ("wait 3");
		Assert.Equal (140, Global.boatTopSpeed);
	}

	[Fact]
	public void WrongWayShowsTheWarningAndResetRestoresTheSavedPose ()
	{
		// The pose read after passing RoadCollider2 is the one reset returns to. Turning round
		// raises the warning, which stays after going back through RoadCollider1. Reset puts the
		// boat within 0.01 of that position and heading and clears the warning.
		StartRace ();
		Run ("trigger RoadCollider2", "wait 4");
		Transform boat = GameObject.Find ("Halvard").transform;
		Vector3 position = boat.position, forward = boat.forward;
		Run ("turn 180", "wait 0.1");
		Assert.NotNull (Shown ("wrongwayobject"));
		Run ("trigger RoadCollider1", "wait 4");
		Assert.NotNull (Shown ("wrongwayobject"));
		Run ("click CarControll.tap_to_reset_clicked");
		Assert.True ((boat.position - position).magnitude < 0.01f);
		Assert.True ((boat.forward - forward).magnitude < 0.01f);
		Assert.Null (Shown ("wrongwayobject"));
	}

	[Fact]
	public void HittingTheMainRoadWetsTheLensForTwoSeconds ()
	{
		StartRace ();
		Assert.Null (Shown ("lenseWet"));
		// Hitting mainroad shows lenseWet, and 2.1 s later it is gone.
		Run ("collide mainroad");
		Assert.NotNull (Shown ("lenseWet"));
		Run ("wait 2.1");
		Assert.Null (Shown ("lenseWet"));
	}

	[Fact]
	public void PauseResumeBrakeQuitPanelRestartAndHome ()
	{
		StartRace ();
		// The pause panel is checked 0.6 s after the click, with time stopped. Pausing and
		// resuming at once must still leave timeScale at 1 after the same wait.
		Run ("click GameController.gamescene_pausebtnClick", "wait 0.6");
		Assert.NotNull (Shown ("PauseAlertBox"));
		Assert.True (Time.timeScale < 0.001f);
		Run ("click GameController.pauseMenuResumeBtn");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Shown ("PauseAlertBox"));
		Run ("click GameController.gamescene_pausebtnClick", "click GameController.pauseMenuResumeBtn", "wait 0.6");
		Assert.Equal (1, Time.timeScale);
		// Holding brake sets the rear-left wheel torque to -80, and releasing sets it back to 80.
		Run ("click GameController.breakbtn_pressed", "wait 0.1");
		Assert.Equal (-80, Find<CarControll> ().wheelRL.motorTorque);
		Run ("click GameController.breakbtn_release", "wait 0.1");
		Assert.Equal (80, Find<CarControll> ().wheelRL.motorTorque);
		// Escape opens quitPanel with time stopped, and cancel restores timeScale 1. Restart from
		// the pause menu leaves pause_panel_open set to no.
		Run ("key Escape");
		Assert.NotNull (Shown ("quitPanel"));
		Assert.True (Time.timeScale < 0.001f);
		Run ("click GameController.quitpanel_cancel_click");
		Assert.Null (Shown ("quitPanel"));
		Assert.Equal (1, Time.timeScale);
		Run ("click GameController.gamescene_pausebtnClick", "click GameController.pauseMenuRestartBtn");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal ("no", PlayerPrefs.GetString ("pause_panel_open", ""));
		Run ("wait 1", "click GameController.gamescene_pausebtnClick", "click GameController.pauseMenuHomeBtn");
		Assert.Equal (0, Application.loadedLevel);
		Run ("load 3", "key Escape", "click GameController.quitpanel_quit_click");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void CameraWidensWithTheBoatsSpeed ()
	{
		StartRace ();
		Run ("rpm 300", "wait 0.1");
		// The expected angle is 30 plus 0.5 times 2π·0.5·300/60 ≈ 15.708, so about 37.854, checked
		// to three decimals.
		Assert.Equal (30 + 2 * Math.PI * 0.5 * 300 / 60 * 0.5, Find<Camera> ().fieldOfView, 3);
	}

	[Fact]
	public void TrackOneLaysOutOneOfItsNitroSets ()
	{
		StartRace (1);
		// The numbers of nitro1 to nitro8 that GameObject.Find finds are joined in order. For
		// example, nitro1, 5, 7 and 8 give 1578, one of the three allowed sets.
		string laid = string.Concat (Enumerable.Range (1, 8).Where (i => GameObject.Find ("nitro" + i)));
		Assert.Contains (laid, new[] { "1578", "2357", "3456" });
	}
}
