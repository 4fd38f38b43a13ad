using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: registers the level loader, loads level 0 and plays the commands typed on standard
/// input, one a line, running frames of 0.02 s as Unity would.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Do (line, Console.Out);
		}
	}

	public static void Start ()
	{
		Engine.LevelLoader = Levels.Build;
		Application.LoadLevel (0);
		Engine.Frame ();
	}

	public static void Do (string line, TextWriter output)
	{
		string[] words = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#")) {
			return;
		}
		try {
			Command (words, line.TrimStart (), output);
		} catch (Exception e) {
			output.WriteLine ("? " + line.Trim () + ": " + (e.InnerException ?? e).Message);
		}
	}

	static void Command (string[] words, string line, TextWriter output)
	{
		GameObject boat = Engine.Objects.FirstOrDefault (g => g.GetComponent<CarControll> ());
		switch (words [0]) {
		case "wait":
			Engine.Run (Number (words [1]));
			break;
		case "click":
			string[] call = words [1].Split ('.');
			Component target = Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (Engine.Components).First (c => c.GetType ().Name == call [0] && ((Behaviour)c).enabled);
			target.GetType ().GetMethod (call [1]).Invoke (target, null);
			Engine.Frame ();
			break;
		case "type":
			string prefix = "type " + words [1] + " ";
			GameObject.Find (words [1]).GetComponent<InputField> ().text = line.StartsWith (prefix) ? line.Substring (prefix.Length) : "";
			break;
		case "tap":
			Press (Number (words [1]), Number (words [2]), Number (words [1]), Number (words [2]));
			break;
		case "swipe":
			Press (Number (words [1]), Number (words [2]), Number (words [3]), Number (words [4]));
			break;
		case "key":
			Input.keysDown.Add ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]));
			Engine.Frame ();
			break;
		case "axis":
			Input.axes [words [1]] = Number (words [2]);
			break;
		case "net":
			Application.internetReachability = words [1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "rpm":
			foreach (WheelCollider wheel in Engine.Objects.SelectMany (Engine.Components).OfType<WheelCollider> ()) {
				wheel.rpm = Number (words [1]);
			}
			boat.GetComponent<Rigidbody> ().velocity = boat.transform.forward * (float)(2 * Math.PI * 0.5 * Number (words [1]) / 60);
			break;
		case "trigger":
			GameObject other = GameObject.Find (words [1]);
			boat.transform.LookAt (other.transform);
			boat.transform.position = other.transform.position;
			Engine.Frame ();
			break;
		case "collide":
			boat.SendMessage ("OnCollisionEnter", new Collision (GameObject.Find (words [1])));
			Engine.Frame ();
			break;
		case "turn":
			boat.transform.rotation = Quaternion.Euler (0, Number (words [1]), 0) * boat.transform.rotation;
			break;
		case "load":
			Application.LoadLevel ((int)Number (words [1]));
			Engine.Frame ();
			break;
		case "show":
			Show (output);
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.All) {
				output.WriteLine (pref.Key + "=" + pref.Value);
			}
			break;
		default:
			output.WriteLine ("? " + line + ": no such command");
			break;
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, System.Globalization.CultureInfo.InvariantCulture);
	}

	// Mouse down at the first point for one frame, up at the second the next.
	static void Press (float x1, float y1, float x2, float y2)
	{
		Input.mousePosition = new Vector3 (x1, y1, 0);
		Input.mouseDown = true;
		Engine.Frame ();
		Input.mousePosition = new Vector3 (x2, y2, 0);
		Input.mouseUp = true;
		Engine.Frame ();
	}

	/// <summary>A line for each active object that shows a text, an image or a texture.</summary>
	public static void Show (TextWriter output)
	{
		output.WriteLine ("level " + Application.loadedLevel);
		foreach (GameObject g in Engine.Objects.Where (g => g.activeInHierarchy)) {
			string shown = null;
			foreach (Component c in Engine.Components (g)) {
				if (c is Text) {
					shown = ((Text)c).text;
				} else if (c is GUIText) {
					shown = ((GUIText)c).text;
				} else if (c is InputField) {
					shown = ((InputField)c).text;
				} else if (c is Image) {
					Image image = (Image)c;
					shown = "[" + (image.sprite ? image.sprite.name : "") + "]" + (image.fillAmount < 1 ? " fill=" + image.fillAmount : "");
				} else if (c is GUITexture && ((GUITexture)c).enabled) {
					GUITexture texture = (GUITexture)c;
					Rect r = texture.GetScreenRect ();
					shown = string.Format ("[{0}] ({1:0.#},{2:0.#},{3:0.#},{4:0.#})", texture.texture ? texture.texture.name : "", r.x, r.y, r.width, r.height);
				}
				if (shown != null) {
					output.WriteLine (g.name + ": " + shown.Replace ("\n", "\\n"));
					break;
				}
			}
		}
	}
}
