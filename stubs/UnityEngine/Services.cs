// Stand-in for Unity's static services (Debug, PlayerPrefs, Application, Screen, Input, Resources)
// and the plain Camera and BoxCollider components, as far as the scripts and the host use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogException (Exception e) { Console.WriteLine (e.GetType ().Name + ": " + e.Message); }
	}

	/// <summary>Kept in memory for the run of the program.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Application
	{
		public static string dataPath = AppContext.BaseDirectory.TrimEnd ('/');
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Ends the scene after this frame and has the host build the named one.</summary>
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;

		/// <summary>True during the frame after the host typed the key.</summary>
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		public static void PressKey (KeyCode key) { keysDown.Add (key); }
		internal static void EndFrame () { keysDown.Clear (); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets () { GC.Collect (); }
	}

	public class BoxCollider : Behaviour { }

	/// <summary>An orthographic camera; the main one is the active camera tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect (0, 0, 1, 1);
		public float orthographicSize = 1f;

		public static Camera main {
			get {
				return Engine.Objects ().Where (go => go.tag == "MainCamera" && go.activeInHierarchy)
					.Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled);
			}
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3 ((p.x - c.x) / halfWidth * Screen.width / 2f + Screen.width / 2f,
				(p.y - c.y) / halfHeight * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
		}
	}
}

namespace UnityEngine
{
	public class Texture : Object { }
}
