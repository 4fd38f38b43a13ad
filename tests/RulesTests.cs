/*
 * Checks race rules through the shared Play harness: lap counting, ranking, timer text, spray
 * emission, tilt limits and distinct computer lap times. Most tests start a race with the play
 * click, set a Global value or a transform, and then assert.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : Play
{
	[Fact]
	public void LapCountsOnlyWhenTheWaypointsArePassedInOrder ()
	{
		StartRace (5);
		// The first Lap call leaves the counter at 1 and the lap incomplete; only the next call
		// completes it.
		Lap (5, 20);
		Assert.Equal (1, Global.lapNnum);
		Assert.False (Global.IsLapCompleted);
		Lap (5);
		Assert.True (Global.IsLapCompleted);
	}

	[Fact]
	public void RankIsOnePlusTheBoatsFartherAlongAndTiesShareIt ()
	{
		Run ("click uiController.play");
		CompetitorController[] cars = Find<CompetitorManager> ().allCars;
		// Boats sit at these x offsets from their last waypoint, so the two at 10 share rank 2 and
		// the boat at 5 ranks 4, with three boats ahead.
		float[] ahead = { 20, 10, 5, 0, 10 };
		for (int i = 0; i < 5; i++) {
			cars [i].transform.position = cars [i].lastWaypoint.position + new Vector3 (ahead [i], 0, 0);
		}
		Assert.Equal (new[] { 1, 2, 4, 5, 2 }, cars.Select (c => c.GetCarPosition (cars)));
	}

	[Fact]
	public void TimerTextShowsMinutesAndSecondsWithTwoDigits ()
	{
		Run ("click uiController.play");
		// 125.7 s is 2 min 5.7 s, shown as 02:05, so fractional seconds are dropped.
		foreach (var pair in new[] { new { t = 125.7f, text = "02:05" }, new { t = 9.5f, text = "00:09" }, new { t = 600f, text = "10:00" } }) {
			Global.timer = pair.t;
			Run ("click GameController.update_speed_text");
			Assert.Equal (pair.text, Shown ("gamescene_lap_time_txt"));
		}
	}

	[Fact]
	public void SprayFollowsSpeedTimesSixClampedTo1And60 ()
	{
		Run ("click uiController.play");
		GameController game = Find<GameController> ();
		// 5 × 6 = 30 passes through, 600 is clamped to 60, and 0 is raised to 1.
		foreach (var pair in new[] { new { speed = 5f, spray = 30f }, new { speed = 100f, spray = 60f }, new { speed = 0f, spray = 1f } }) {
			Global.currentSpeed = pair.speed;
			Run ("wait 0.02");
			Assert.Equal (pair.spray, game.leftSideEmiter.maxEmission);
			Assert.Equal (pair.spray, game.rightSideEmiter.maxEmission);
		}
	}

	[Fact]
	public void TiltOutside30DegreesSnapsToTheNearerLimit ()
	{
		Run ("click uiController.play");
		Transform boat = GameObject.Find ("Halvard").transform;
		// 300 degrees is −60, past the lower limit, so it snaps to 330 (−30).
		foreach (var pair in new[] { new { tilt = 40f, snapped = 30f }, new { tilt = 300f, snapped = 330f }, new { tilt = 10f, snapped = 10f } }) {
			boat.rotation = Quaternion.Euler (pair.tilt, 0, 0);
			Run ("wait 0.02");
			Assert.Equal (pair.snapped, boat.eulerAngles.x, 2);
		}
	}

	[Fact]
	public void ComputerBoatTimesAreDistinct ()
	{
		Run ("click uiController.play");
		Global.loopTimeArr = new float[] { 100, 101, 102, 0 };
		// 103 is expected when the other three entries already hold 100, 101 and 102.
		Assert.Equal (103, Find<GameController> ().assignRandomNumber (3, 100, 104));
		Assert.Equal (4, Enumerable.Range (0, 4).Select (i => PlayerPrefs.GetString ("Player " + (char)('A' + i), "")).Distinct ().Count ());
	}
}
