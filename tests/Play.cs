using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does and plays the example's commands.</summary>
public abstract class Play
{
	protected Play ()
	{
		Console.SetError (TextWriter.Null);
		Engine.Reset ();
		InShopBilling.answerPaid = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Program.Start ();
	}

	protected static string Run (params string[] lines)
	{
		StringWriter output = new StringWriter ();
		foreach (string line in lines) {
			Program.Do (line, output);
		}
		return output.ToString ();
	}

	/// <summary>What `show` prints for that object, or null when it isn't shown.</summary>
	protected static string Shown (string name)
	{
		string line = Run ("show").Split ('\n').FirstOrDefault (l => l.StartsWith (name + ": "));
		return line == null ? null : line.Substring (name.Length + 2).TrimEnd ('\r');
	}

	protected static T Find<T> () where T : Component
	{
		return Engine.Objects.SelectMany (Engine.Components).OfType<T> ().First ();
	}

	protected static GlobalController Global { get { return Find<GlobalController> (); } }

	/// <summary>Loads the race on that track and waits out the countdown.</summary>
	protected static void StartRace (int track = 1)
	{
		Global.selectedTrack = track;
		Run ("click uiController.play", "wait 5");
	}

	/// <summary>The player's boat passes every waypoint of the track in order, but the skipped one.</summary>
	protected static void Lap (int track, int skipped = 0)
	{
		Run (Enumerable.Range (2, Levels.WayPoints [track - 1]).Where (k => k != skipped).Select (k => "trigger RoadCollider" + (k > Levels.WayPoints [track - 1] ? 1 : k)).ToArray ());
	}
}
