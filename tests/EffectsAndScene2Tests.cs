using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Delay and reverb on the output through EffectRack, as the engine calls it; BassBooster and Filter.</summary>
public class EffectTests
{
	/// <summary>Sets the rack on scene1's main camera, then runs frames so that its Update applies the settings.</summary>
	static EffectRack Rack (Session s, float delay, float decay, float delayMix, float reverbDecay, float reverbMix)
	{
		var rack = Camera.main.GetComponent<EffectRack> ();
		rack.del_delay = delay; rack.del_decay = decay; rack.del_mix = delayMix;
		rack.rev_decay = reverbDecay; rack.rev_mix = reverbMix;
		s.Run ("wait 0.05");
		return rack;
	}

	/// <summary>Hands interleaved stereo to the rack as the engine does each frame; returns what it made of it.</summary>
	static float[] Feed (EffectRack rack, float[] data)
	{
		typeof (EffectRack).GetMethod ("OnAudioFilterRead", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (rack, new object[] { data, 2 });
		return data;
	}

	static float[] Impulse (int frames)
	{
		var data = new float[frames * 2];
		data [0] = data [1] = 1f;
		return data;
	}

	/// <summary>A 440 Hz stereo tone of half scale for the first frames, silence after.</summary>
	static float[] Tone (int frames, int soundFrames)
	{
		var data = new float[frames * 2];
		for (int i = 0; i < soundFrames; i++) data [2 * i] = data [2 * i + 1] = 0.5f * (float)Math.Sin (2 * Math.PI * 440 * i / 44100);
		return data;
	}

	/// <summary>Output over input (RMS) of a sine at 44100 Hz, once the filter has settled.</summary>
	static double Gain (Func<float, float> process, double hz)
	{
		double input = 0, output = 0;
		for (int i = 0; i < 44100; i++) {
			float x = (float)Math.Sin (2 * Math.PI * hz * i / 44100), y = process (x);
			if (i < 22050) continue;
			input += x * x;
			output += y * y;
		}
		return Math.Sqrt (output / input);
	}

	[Fact]
	public void DelayEchoesAnImpulseExactlyAtItsDelayTime ()
	{
		using (var s = new Session ()) {
			// rev_decay 0 switches the reverb off, though its mix would change the signal.
			float[] output = Feed (Rack (s, 0.1f, 0f, 0.5f, 0f, 0.5f), Impulse (6000));
			int at = Mathf.RoundToInt (0.1f * AudioSettings.outputSampleRate); // del_delay × the 1 s line
			Assert.Equal (new[] { at }, Enumerable.Range (1, 5999).Where (i => output [2 * i] != 0f || output [2 * i + 1] != 0f));
			Assert.Equal (new[] { 0.5f, 0.5f, 0.5f, 0.5f }, new[] { output [0], output [1], output [2 * at], output [2 * at + 1] });
		}
	}

	[Fact]
	public void ReverbLeavesATailAfterTheInputStops ()
	{
		using (var s = new Session ()) {
			float[] output = Feed (Rack (s, 0f, 0.5f, 0.5f, 0.7f, 0.5f), Tone (12000, 2000));
			float tail = new[] { 0, 1 }.Min (c => Enumerable.Range (4000, 8000).Max (i => Math.Abs (output [2 * i + c])));
			Assert.True (tail > 1e-3f, "tail " + tail);
		}
	}

	[Fact]
	public void MixZeroLeavesTheSignalAsItWas ()
	{
		using (var s = new Session ()) {
			EffectRack rack = Rack (s, 0.1f, 0.5f, 0f, 0.7f, 0f);
			Assert.Equal (Tone (6000, 6000), Feed (rack, Tone (6000, 6000)));
		}
	}

	[Fact]
	public void PausedAppPassesTheSignalUntouchedUntilResumed ()
	{
		using (var s = new Session ()) {
			EffectRack rack = Rack (s, 0.1f, 0.3f, 0.5f, 0.7f, 0.5f);
			s.Run ("pause");
			Assert.Equal (Impulse (6000), Feed (rack, Impulse (6000)));
			s.Run ("resume");
			Assert.NotEqual (Impulse (6000), Feed (rack, Impulse (6000)));
		}
	}

	[Fact]
	public void BassBoosterLiftsALowToneMoreThanAHighOne ()
	{
		Func<Func<float, float>> booster = () => {
			var b = new BassBooster ();
			return x => { float l = x, r = x; b.NextSample (ref l, ref r); return l; };
		};
		double low = Gain (booster (), 60), high = Gain (booster (), 5000);
		Assert.True (low > 1.1 && high < 0.9, "60 Hz × " + low + ", 5000 Hz × " + high);
	}

	[Fact]
	public void LowPassPassesALowToneAndDampsAHighOne ()
	{
		Func<Func<float, float>> lowPass = () => {
			var f = new Filter ();
			f.SetFilterMode (Filter.FilterMode.LowPass);
			f.SetCutoff (0.1f);
			f.SetResonance (0f);
			return f.Process;
		};
		double low = Gain (lowPass (), 60), high = Gain (lowPass (), 5000);
		Assert.True (low > 0.95 && high < 0.1, "60 Hz × " + low + ", 5000 Hz × " + high);
	}
}

/// <summary>scene2's exercises, through the host's commands.</summary>
public class Scene2Tests
{
	const string Grey = "RGBA(0.5, 0.5, 0.5, 1)", White = "RGBA(1, 1, 1, 1)";

	static float Volume (string name) { return Session.Get<AudioSource> (name).volume; }

	/// <summary>Clicks twice and shows the object each time. The buttons keep their flag in a static
	/// field, so either click may be the one that switches on: returns the shows as (on, off).</summary>
	static (string on, string off) ClickTwice (Session s, string name, string offMark)
	{
		string a = s.Run ("click " + name, "show " + name), b = s.Run ("click " + name, "show " + name);
		return a.Contains (offMark) ? (b, a) : (a, b);
	}

	[Fact]
	public void ExercisesAnswerTheUser ()
	{
		using (var s = new Session ("scene2")) {
			var (on, off) = ClickTwice (s, "Zad2_1", "stopped");
			Assert.True (on.Contains (Grey) && on.Contains ("zad2_1, playing") && off.Contains (White), on + off);
			(on, off) = ClickTwice (s, "Btn_code", "не нажата");
			Assert.True (on.Contains ("\"Кнопка нажата\"") && on.Contains (Grey) && off.Contains (White), on + off);

			s.Run ("click Btn_control2");
			Assert.Equal ("2", Session.Get<UILabel> ("Label_number").text);

			s.Run ("wait 0.2");
			Assert.Equal (0.5f, Session.Get<UISlider> ("Slider_volume").value);
			Assert.Equal (0.5f, Volume ("Zad2_1"));
			s.Run ("slide Slider_all 0.7", "slide Slider_volume 0.3");
			Assert.Equal (new[] { 0.3f, 0.7f, 0.7f, 0.7f }, new[] { "Zad2_1", "Zad2_2", "Zad2_3", "Zad2_4" }.Select (Volume));
			Assert.Equal ("0.3", s.Run ("click Btn_volume").Trim ());

			s.Run ("toggle Toggle");
			Assert.Equal ((0f, 1f), (Session.Get<UISprite> ("Widget_1").alpha, Session.Get<UISprite> ("Widget_2").alpha));
			s.Run ("toggle Toggle");
			Assert.Equal ((1f, 0f), (Session.Get<UISprite> ("Widget_1").alpha, Session.Get<UISprite> ("Widget_2").alpha));

			s.Run ("key escape", "wait 0.05");
			Assert.Null (GameObject.Find ("Module_dialog"));
		}
	}

	[Fact]
	public void VariationOfBtnControl2CountsToFiveAndRound ()
	{
		using (var s = new Session ("scene2")) {
			var seen = Enumerable.Range (0, 5).Select (_ => { s.Run ("click Btn_control2"); return Session.Get<UILabel> ("Label_number").text; });
			Assert.Equal ("2 3 4 5 1", string.Join (" ", seen));
		}
	}

	[Fact]
	public void BtnControl2StopsOnlyThePreviousVariationOfBtnBottom1 ()
	{
		using (var s = new Session ("scene2")) {
			// Btn_control2.position is static and outlives the scene: one click makes it the label's.
			s.Run ("click Btn_control2");
			int before = int.Parse (Session.Get<UILabel> ("Label_number").text);
			AudioSource[] sounds = Session.Get<Btn_bottom1> ("Btn_bottom1")._sonds;
			AudioSource previous = sounds [before - 1], next = sounds [before % 5];
			previous.Play ();
			next.Play ();
			s.Run ("click Btn_control2");
			Assert.False (previous.isPlaying);
			Assert.True (next.isPlaying);
		}
	}

	[Fact]
	public void DoubleClickPutsTheVolumeSliderBackAtItsDefault ()
	{
		using (var s = new Session ("scene2")) {
			s.Run ("wait 0.2", "slide Slider_volume 0.9", "dblclick Slider_volume");
			Assert.Equal (0.5f, Volume ("Zad2_1"));
		}
	}

	[Fact]
	public void FolferDirectListsTheFilesOfTheAssemblyFolderAtStart ()
	{
		using (var s = new Session ("scene2")) {
			// The session's own start printed before Run could see it: start scene2 again, as the engine does.
			Application.LoadLevel ("scene2");
			string[] printed = s.Run ("wait 0.05").Split ('\n').Select (l => l.Trim ()).ToArray ();
			Assert.Contains ("Game.dll", printed);
			string folder = Path.GetDirectoryName (typeof (FolferDirect).Assembly.Location);
			Assert.All (Directory.GetFiles (folder), f => Assert.Contains (Path.GetFileName (f), printed));
		}
	}

	[Fact]
	public void ViewportCameraFollowsItsTwoCorners ()
	{
		using (var s = new Session ("scene2")) {
			// On the 1280×720 screen of a main camera of size 1 at the origin: screen (640, 540) and (960, 180).
			GameObject.Find ("Viewport_top_left").transform.localPosition = new Vector3 (0f, 0.5f, 0f);
			GameObject.Find ("Viewport_bottom_right").transform.localPosition = new Vector3 (8f / 9f, -0.5f, 0f);
			s.Run ("wait 0.02");
			Camera camera = Session.Get<Camera> ("Viewport_camera");
			Assert.Equal ("(x:0.5, y:0.25, width:0.25, height:0.5)", camera.rect.ToString ());
			Assert.Equal (0.5f, camera.orthographicSize, 4);
		}
	}

	[Theory]
	[InlineData ("Module_cancel")]
	[InlineData ("Module_background")]
	public void ModuleDialogClosesWithoutAPick (string button)
	{
		using (var s = new Session ("scene2")) {
			bool picked = false;
			EventDelegate.Add (Session.Get<UIModuleDialog> ("Module_dialog").OnItemClick, () => picked = true);
			s.Run ("click " + button, "wait 0.05");
			Assert.Null (GameObject.Find ("Module_dialog"));
			Assert.False (picked);
		}
	}

	[Fact]
	public void ModuleButtonSetsThePositionBeforeTheDialogCloses ()
	{
		using (var s = new Session ("scene2")) {
			var dialog = Session.Get<UIModuleDialog> ("Module_dialog");
			int position = -2;
			EventDelegate.Add (dialog.OnItemClick, () => position = dialog.position);
			s.Run ("click Module_2", "wait 0.05");
			Assert.Equal (1, position);
			Assert.Null (GameObject.Find ("Module_dialog"));
		}
	}

	[Fact]
	public void ClosingTheProgressDialogCancelsItWithoutShowingItAgain ()
	{
		using (var s = new Session ("scene2")) {
			// The dialog has shown by the end of the start; closing runs onCancel and not onShow.
			var dialog = Session.Get<UILoadingProgress> ("Progress_dialog");
			int shown = 0, cancelled = 0;
			EventDelegate.Add (dialog.onShow, () => shown++);
			EventDelegate.Add (dialog.onCancel, () => cancelled++);
			dialog.Close ();
			s.Run ("wait 0.05");
			Assert.Equal ((0, 1), (shown, cancelled));
			Assert.Null (GameObject.Find ("Progress_dialog"));
		}
	}

	[Fact]
	public void BackKeyRunsOnlyTheLastActionAndKeepsIt ()
	{
		using (var s = new Session ("scene2")) {
			int ran = 0;
			BackButton.AddAction (() => ran++);
			s.Run ("key escape", "wait 0.05", "key escape", "wait 0.05");
			Assert.Equal (2, ran);
			Assert.NotNull (GameObject.Find ("Module_dialog"));
			BackButton.RemoveLastAction ();
			s.Run ("key escape", "wait 0.05");
			Assert.Equal (2, ran);
			Assert.Null (GameObject.Find ("Module_dialog"));
		}
	}
}
