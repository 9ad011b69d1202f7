/*
 * Drives the scenes from text commands in place of Unity and NGUI. Start hands Scenes.Build to
 * Engine, loads the first scene and runs one frame. Each Execute call parses one line and acts on
 * the objects it names, sending the messages or setting the values NGUI input would. Unless the
 * line is blank, it then runs one more frame. Names go through Lookup, which Clickable narrows to
 * objects with an enabled BoxCollider. Show and Describe only read state and print it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the console: builds a scene, runs frames of 1/60 s and delivers the user's
/// clicks, drags, slider and toggle changes and keys, as NGUI would.
/// </summary>
public class Host
{
	public void Start (string scene)
	{
		// Set before LoadScene is called; Scenes.Build throws ArgumentException for a scene name
		// it does not know.
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadScene (scene);
		// A first frame runs before any command is read.
		Engine.Frame ();
	}

	/// <summary>Runs one command line, then a frame; an unknown command or name gets one line.</summary>
	public void Execute (string line)
	{
		// A null separator array splits on any whitespace, and empty entries are dropped, so runs
		// of spaces or tabs count as one break.
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns here, before the frame at the end, so it costs no time.
		if (words.Length == 0) return;
		// The rest is rejoined with single spaces, so a two-word name such as Main Camera still
		// matches; drag and slide read the words themselves instead.
		string arg = words.Length > 1 ? string.Join (" ", words.Skip (1)) : "";
		switch (words [0]) {
		case "click": Click (arg, false); break;
		case "dblclick": Click (arg, true); break;
		case "drag": Drag (words); break;
		case "slide": Slide (words); break;
		case "toggle": {
			UIToggle toggle = Lookup (arg)?.GetComponent<UIToggle> ();
			// A missing object and an object without a UIToggle get the same message.
			if (toggle) toggle.value = !toggle.value; else Console.WriteLine ("no toggle named " + arg);
			break;
		}
		case "key":
			// Escape is the only key; BackButton reads it through Input.GetKeyDown in its Update.
			if (arg == "escape") Input.PressKey (KeyCode.Escape); else Console.WriteLine ("unknown key: " + arg);
			break;
		case "wait": {
			// Parsed with the invariant culture, so 0.5 reads as half a second whatever the
			// machine's locale.
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				Console.WriteLine ("wait takes seconds: " + arg);
				break;
			}
			// Counting the frame at the end of Execute, this gives round(seconds / frameTime)
			// frames in all: with frames of 1/60 s, wait 0.5 runs 29 here plus 1 after, 30 in all.
			// Any time up to half a frame still gets the one final frame.
			for (int i = 1; i < Mathf.RoundToInt (seconds / Engine.frameTime); i++) Engine.Frame ();
			break;
		}
		case "pause": Engine.Pause (true); break;
		case "resume": Engine.Pause (false); break;
		case "show": Show (arg); break;
		default: Console.WriteLine ("unknown command: " + words [0]); break;
		}
		// A failed or unknown command is also followed by one frame.
		Engine.Frame ();
	}

	/// <summary>The active object of that name, or else the active button whose label reads it
	/// (the items of the file dialog are named after their paths).</summary>
	static GameObject Lookup (string name)
	{
		// GameObject.Find returns only active objects. The fallback scans Engine.Objects for an
		// active object with a BoxCollider, one of whose direct children has a UILabel whose text
		// equals the name.
		return GameObject.Find (name) ?? Engine.Objects ().FirstOrDefault (go => go.activeInHierarchy && go.GetComponent<BoxCollider> ()
			&& go.transform.Cast<Transform> ().Any (c => c.GetComponent<UILabel> () && c.GetComponent<UILabel> ().text == name));
	}

	/// <summary>As NGUI's hit test: only an active object with an enabled BoxCollider takes it.</summary>
	static GameObject Clickable (string name)
	{
		GameObject go = Lookup (name);
		// Both a missing object and a missing or disabled collider print a reason and return null,
		// so callers need only a null check.
		if (go == null) Console.WriteLine ("no active object named " + name);
		else if (!go.GetComponent<BoxCollider> () || !go.GetComponent<BoxCollider> ().enabled) {
			Console.WriteLine (name + " takes no clicks");
			go = null;
		}
		return go;
	}

	static void Click (string name, bool twice)
	{
		GameObject go = Clickable (name);
		if (go == null) return;
		// Press, release, click, then a double click for dblclick: handlers that track the pressed
		// state see it set and cleared before OnClick.
		go.SendMessage ("OnPress", true);
		go.SendMessage ("OnPress", false);
		go.SendMessage ("OnClick");
		if (twice) go.SendMessage ("OnDoubleClick");
	}

	static void Drag (string[] words)
	{
		// Needs exactly four words, so unlike click the name must be a single word here.
		if (words.Length != 4 || !float.TryParse (words [2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			|| !float.TryParse (words [3], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) {
			Console.WriteLine ("drag takes a name and a mouse position: drag NAME X Y");
			return;
		}
		GameObject go = Clickable (words [1]);
		if (go == null) return;
		// The delta is measured from the last stored mouse position: from (0, 0), drag X 100 50
		// sends (100, 50), and a following drag X 120 50 sends (20, 0).
		var delta = new Vector2 (x - Input.mousePosition.x, y - Input.mousePosition.y);
		Input.mousePosition = new Vector3 (x, y, 0f);
		go.SendMessage ("OnDrag", delta);
	}

	static void Slide (string[] words)
	{
		// A wrong word count, a missing object, no UISlider or an unreadable number all print the
		// same usage line; the parsed value is passed on unclamped.
		UISlider slider = words.Length == 3 ? Lookup (words [1])?.GetComponent<UISlider> () : null;
		if (!slider || !float.TryParse (words [2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			Console.WriteLine ("slide takes a slider's name and a value from 0 to 1");
		else slider.value = value;
	}

	/// <summary>Prints what a user would see of the object: active, sprite, colour, label, alpha, its
	/// sound sources and, on PlayTrack, the mixer's Freq and Gain; a line for each child.</summary>
	static void Show (string name)
	{
		// The fallback matches by name alone, with no active check, so Show can report objects
		// that Lookup skips.
		GameObject go = Lookup (name) ?? Engine.Objects ().FirstOrDefault (o => o.name == name);
		if (go == null) {
			Console.WriteLine ("no object named " + name);
			return;
		}
		Console.WriteLine (name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.localPosition);
		Console.WriteLine ("  " + Describe (go));
		var sources = go.GetComponents<AudioSource> ();
		// Sources are numbered from 1 in the order GetComponents returns them.
		for (int i = 0; i < sources.Length; i++)
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  source {0}: clip {1}, {2}, loop {3}, volume {4:0.###}", i + 1,
				sources [i].clip ? sources [i].clip.name : "none", sources [i].isPlaying ? "playing" : "stopped", sources [i].loop ? "on" : "off", sources [i].volume));
		PlayTrack track = go.GetComponent<PlayTrack> ();
		if (track && track.mixer) {
			// Reads the parameters named Freq and Gain from the AudioMixer of PlayTrack's mixer
			// group.
			track.mixer.audioMixer.GetFloat ("Freq", out float freq);
			track.mixer.audioMixer.GetFloat ("Gain", out float gain);
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  mixer: Freq {0:0.##}, Gain {1:0.###}", freq, gain));
		}
		// Only direct children are listed, flagged by activeSelf, so a child that is inactive only
		// through its parent is not marked.
		foreach (Transform child in go.transform)
			Console.WriteLine ("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)") + ": " + Describe (child.gameObject));
	}

	static string Describe (GameObject go)
	{
		var parts = new System.Collections.Generic.List<string> ();
		UISprite sprite = go.GetComponent<UISprite> ();
		// The fill part appears only below 1: Mixer_meter, built with fillAmount 0, prints as fill
		// 0.
		if (sprite) parts.Add ("sprite \"" + sprite.spriteName + "\"" + (sprite.enabled ? "" : " (hidden)") + (sprite.fillAmount < 1f ? string.Format (CultureInfo.InvariantCulture, ", fill {0:0.###}", sprite.fillAmount) : ""));
		UILabel label = go.GetComponent<UILabel> ();
		if (label) parts.Add ("label \"" + label.text + "\"");
		UIWidget widget = go.GetComponent<UIWidget> ();
		if (widget) parts.Add ("colour " + widget.color + string.Format (CultureInfo.InvariantCulture, ", alpha {0:0.###}", widget.alpha));
		if (go.GetComponent<UISlider> ()) parts.Add (string.Format (CultureInfo.InvariantCulture, "value {0:0.###}", go.GetComponent<UISlider> ().value));
		if (go.GetComponent<UIToggle> ()) parts.Add ("value " + (go.GetComponent<UIToggle> ().value ? "on" : "off"));
		BoxCollider box = go.GetComponent<BoxCollider> ();
		if (box) parts.Add (box.enabled ? "takes clicks" : "takes no clicks");
		Camera camera = go.GetComponent<Camera> ();
		if (camera) parts.Add ("camera " + (camera.enabled ? "on" : "off") + " rect " + camera.rect + string.Format (CultureInfo.InvariantCulture, " size {0:0.###}", camera.orthographicSize));
		// An object with none of these components is described as "-".
		return parts.Count > 0 ? string.Join (", ", parts) : "-";
	}
}
