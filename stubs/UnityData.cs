// Stand-in for the Unity engine's services and its renderer, physics and audio components. The
// services keep their state in memory and the start sets what a device would report; the
// components are plain data, since nothing here draws, simulates or plays.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	/// <summary>Input as the start sets it: buttons and keys go down or up for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool mouseDown, mouseUp;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}

		public static float GetAxis (string axisName)
		{
			float value;
			return axes.TryGetValue (axisName, out value) ? value : 0f;
		}

		internal static void EndFrame ()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear ();
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 0;
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>Kept in memory; a key read as another type than it was written with gives the default.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object> (StringComparer.Ordinal);

		public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs; } }

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static string GetString (string key, string defaultValue)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is string ? (string)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable () ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel (int index)
		{
			Engine.pendingLevel = index;
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	public static class Resources
	{
		/// <summary>There are no assets here.</summary>
		public static Object Load (string path)
		{
			return null;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class AsyncOperation
	{
		public float progress;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>The position is a viewport point; the inset is added to it in pixels.</summary>
		public Rect GetScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest (Vector3 screenPosition)
		{
			return GetScreenRect ().Contains (screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public float maxEmission;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
	}

	public class Collider : Component
	{
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm, radius = 0.5f;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}
}
