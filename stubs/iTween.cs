// Stand-in for the iTween tween library and its iTweenPath component, which can't be had here:
// own code written from the calls in the game's scripts. Moves, rotations and fades run linearly
// over "time" seconds (1 by default) of scaled time, then send "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutSine
	}

	public enum LoopType
	{
		none
	}

	string kind;
	Hashtable args;
	float duration, elapsed, fromAlpha, toAlpha;
	Vector3[] points;
	Vector3 fromAngles, toAngles;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table [args [i].ToString ().ToLower ()] = args [i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("position", position, "time", time));
	}

	/// <summary>To "position", or along "path" from where the object stands.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween t = Launch (target, "move", args);
		List<Vector3> points = new List<Vector3> { target.transform.position };
		points.AddRange (args.ContainsKey ("path") ? (Vector3[])args ["path"] : new Vector3[] { (Vector3)args ["position"] });
		t.points = points.ToArray ();
	}

	/// <summary>To the "x", "y" and "z" angles given; "islocal" turns the local rotation.</summary>
	public static void RotateTo (GameObject target, Hashtable args)
	{
		iTween t = Launch (target, "rotate", args);
		t.fromAngles = t.Local ? target.transform.localEulerAngles : target.transform.eulerAngles;
		t.toAngles = new Vector3 (Angle (args, "x", t.fromAngles.x), Angle (args, "y", t.fromAngles.y), Angle (args, "z", t.fromAngles.z));
	}

	/// <summary>Fades the object's GUITexture to "alpha".</summary>
	public static void FadeTo (GameObject target, Hashtable args)
	{
		Fade (target, args);
	}

	static iTween Fade (GameObject target, Hashtable args)
	{
		iTween t = Launch (target, "fade", args);
		GUITexture texture = target.GetComponent<GUITexture> ();
		t.fromAlpha = texture ? texture.color.a : 0f;
		t.toAlpha = Convert.ToSingle (args ["alpha"]);
		return t;
	}

	/// <summary>Sets the object's GUITexture to "alpha" and fades it back to its own.</summary>
	public static void FadeFrom (GameObject target, Hashtable args)
	{
		iTween t = Fade (target, args);
		float own = t.fromAlpha;
		t.fromAlpha = t.toAlpha;
		t.toAlpha = own;
		t.Apply (0);
	}

	static float Angle (Hashtable args, string axis, float current)
	{
		return args.ContainsKey (axis) ? Convert.ToSingle (args [axis]) : current;
	}

	static iTween Launch (GameObject target, string kind, Hashtable args)
	{
		foreach (Component c in Engine.Components (target)) {
			if (c is iTween && ((iTween)c).kind == kind) {
				Destroy (c);
			}
		}
		iTween t = target.AddComponent<iTween> ();
		t.kind = kind;
		t.args = args;
		t.duration = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1f;
		return t;
	}

	bool Local { get { return args.ContainsKey ("islocal") && (bool)args ["islocal"]; } }

	void Update ()
	{
		elapsed += Time.deltaTime;
		float done = duration > 0 ? Mathf.Clamp01 (elapsed / duration) : 1f;
		Apply (done);
		if (done >= 1f) {
			Destroy (this);
			GameObject target = args ["oncompletetarget"] as GameObject ?? gameObject;
			if (args.ContainsKey ("oncomplete")) {
				target.SendMessage ((string)args ["oncomplete"], args ["oncompleteparams"]);
			}
		}
	}

	void Apply (float done)
	{
		if (kind == "move") {
			transform.position = Along (done);
		} else if (kind == "rotate") {
			Vector3 angles = new Vector3 (Mathf.LerpAngle (fromAngles.x, toAngles.x, done), Mathf.LerpAngle (fromAngles.y, toAngles.y, done), Mathf.LerpAngle (fromAngles.z, toAngles.z, done));
			if (Local) {
				transform.localEulerAngles = angles;
			} else {
				transform.eulerAngles = angles;
			}
		} else {
			GUITexture texture = GetComponent<GUITexture> ();
			if (texture) {
				texture.color = new Color (texture.color.r, texture.color.g, texture.color.b, Mathf.Lerp (fromAlpha, toAlpha, done));
			}
		}
	}

	// The point that far along the path's length.
	Vector3 Along (float done)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++) {
			total += (points [i] - points [i - 1]).magnitude;
		}
		float left = total * done;
		for (int i = 1; i < points.Length; i++) {
			float length = (points [i] - points [i - 1]).magnitude;
			if (left <= length && length > 0) {
				return points [i - 1] + (points [i] - points [i - 1]) * (left / length);
			}
			left -= length;
		}
		return points [points.Length - 1];
	}
}

/// <summary>A named path of nodes, registered when it enters the scene.</summary>
public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath> ();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3> ();

	void Awake ()
	{
		paths [pathName] = this;
	}

	public static Vector3[] GetPath (string requestedName)
	{
		return paths [requestedName].nodes.ToArray ();
	}
}
