/*
 * Drives scene1 through the host Session with text commands (click, drag, key, wait) and checks
 * the results by finding objects by name and reading their sprites, labels, audio sources and
 * mixer values. Small helpers read that state back. Others build test input: a fresh folder under
 * /tmp, one second of seeded noise written as a WAV with a hand-built 44-byte header, and Load,
 * which opens pad 1's file dialog in folder mode and clicks down a path. The recording tests all
 * write to the one fixed Track path, so they share that file and its folder, and each deletes or
 * checks the folder before it starts. Each test opens its own Session in a using block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>scene1 through the host: one test for each of its tasks, then the rules they rest on.</summary>
public class Scene1Tests
{
	/// <summary>
	/// The recording tests delete this file before a run and then read it back to check that run's
	/// output.
	/// </summary>
	const string Track = "/sdcard/Music/NewTrack.wav";

	static bool Shown (string name) { return GameObject.Find (name) != null; }
	static AudioSource[] Sources (string name) { return GameObject.Find (name).GetComponents<AudioSource> (); }
	/// <summary>
	/// Reads the pad's first child and its own active flag, not whether the child is active in the
	/// hierarchy.
	/// </summary>
	static bool Lit (string pad) { return GameObject.Find (pad).transform.GetChild (0).gameObject.activeSelf; }
	static float Y (string name) { return GameObject.Find (name).transform.localPosition.y; }
	/// <summary>
	/// The file dialog's entries are read back as the texts of every UILabel under Grid.
	/// </summary>
	static string[] Labels () { return GameObject.Find ("Grid").GetComponentsInChildren<UILabel> ().Select (l => l.text).ToArray (); }

	/// <summary>
	/// Freq is printed with no decimals and Gain with up to two, in the invariant culture so that
	/// 0.75 never becomes "0,75": for example 16000 and 3 give "16000 3".
	/// </summary>
	static string Mixer ()
	{
		var mixer = Session.Get<PlayTrack> ("Btn_play_track").mixer.audioMixer;
		mixer.GetFloat ("Freq", out float freq);
		mixer.GetFloat ("Gain", out float gain);
		return string.Format (CultureInfo.InvariantCulture, "{0:0} {1:0.##}", freq, gain);
	}

	/// <summary>Runs frames one by one until the condition holds (at most two seconds of them).</summary>
	static void RunUntil (Session s, Func<bool> done)
	{
		// If the condition never holds, the loop simply ends after 120 frames, and the caller's
		// next assertion is what fails.
		for (int i = 0; i < 120 && !done (); i++) s.Run ("wait 0");
	}

	/// <summary>Runs the test with a fresh folder under /tmp, removed afterwards.</summary>
	static void InTempFolder (Action<string> test)
	{
		// The first eight hex digits of a new GUID keep parallel or repeated runs apart. The
		// recursive delete in finally removes the folder even when the test throws.
		string dir = "/tmp/scene1-" + Guid.NewGuid ().ToString ("N").Substring (0, 8);
		Directory.CreateDirectory (dir);
		try { test (dir); } finally { Directory.Delete (dir, true); }
	}

	/// <summary>A 16-bit stereo PCM WAV at 44100 Hz of the interleaved samples.</summary>
	static void WriteWav (string path, float[] samples)
	{
		using (var w = new BinaryWriter (File.Create (path))) {
			w.Write (Encoding.ASCII.GetBytes ("RIFF"));
			// The RIFF size is the 44-byte file header less its first 8 bytes, which gives 36,
			// plus 2 bytes per sample. One second of Noise, 88200 samples, gives 176400 data bytes
			// and a RIFF size of 176436.
			w.Write (36 + samples.Length * 2);
			w.Write (Encoding.ASCII.GetBytes ("WAVEfmt "));
			// The fmt chunk is 16 bytes long, with format 1 (PCM), 2 channels, 44100 Hz, 176400
			// bytes a second (44100 × 2 channels × 2 bytes), a block of 4 bytes and 16 bits per
			// sample.
			w.Write (16); w.Write ((short)1); w.Write ((short)2); w.Write (44100); w.Write (176400); w.Write ((short)4); w.Write ((short)16);
			w.Write (Encoding.ASCII.GetBytes ("data"));
			w.Write (samples.Length * 2);
			// Scaling by 32767 and casting truncates toward zero, so 0.5 is written as 16383.
			foreach (float f in samples) w.Write ((short)(f * 32767));
		}
	}

	/// <summary>One second of stereo white noise, loud in every band.</summary>
	static float[] Noise ()
	{
		// Seed 1 gives the same noise on every run. There are 88200 values, 44100 stereo frames,
		// each in [-0.5, 0.5).
		var random = new System.Random (1);
		return Enumerable.Range (0, 88200).Select (i => (float)(random.NextDouble () - 0.5)).ToArray ();
	}

	/// <summary>Round_2, pad 1's tap, then the file dialog from the root "/" down to the file; returns what was printed.</summary>
	static string Load (Session s, string path)
	{
		// RemoveEmptyEntries drops the empty part before the leading slash, so "/tmp/x/noise.wav"
		// becomes click tmp, click x and click noise.wav.
		var clicks = path.Split (new [] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select (part => "click " + part);
		return s.Run (new [] { "click Round_2", "click Btn_bottom_1" }.Concat (clicks).Concat (new [] { "wait 0.1" }).ToArray ());
	}

	// Pads
	[Fact]
	public void PadTapPlaysAndLightsUntilTheNextTapOrTheSoundsEnd ()
	{
		using (var s = new Session ()) {
			s.Run ("click Btn_bottom_2");
			Assert.Equal ("btn_active", Session.Sprite ("Btn_bottom_2"));
			Assert.True (Sources ("Btn_bottom_2") [0].isPlaying);
			Assert.True (Lit ("Btn_bottom_2"));
			s.Run ("click Btn_bottom_2");
			Assert.Equal ("btn_not active", Session.Sprite ("Btn_bottom_2"));
			Assert.False (Sources ("Btn_bottom_2") [0].isPlaying);
			Assert.False (Lit ("Btn_bottom_2"));
			// The test expects the pad's sound to have ended within 1.2 seconds, leaving the
			// sprite and the light off without a second tap.
			s.Run ("click Btn_bottom_2", "wait 1.2");
			Assert.Equal ("btn_not active", Session.Sprite ("Btn_bottom_2"));
			Assert.False (Lit ("Btn_bottom_2"));
		}
	}

	// Variation
	[Fact]
	public void VariationCountsUpStopsEveryPadAndMarksRound6 ()
	{
		using (var s = new Session ()) {
			// Starts pads 1 and 3 in loop mode, then asks for the next variation. The counter goes
			// from 1 to 2, every pad stops, and the mode mark moves from Round_4 to Round_6.
			s.Run ("click Btn_bottom_1", "click Btn_bottom_3", "click Round_4", "click Variation");
			Assert.Equal ("2", Session.Get<UILabel> ("Label_variation").text);
			Assert.DoesNotContain (Sources ("Btn_bottom_1").Concat (Sources ("Btn_bottom_3")), a => a.isPlaying);
			Assert.Equal ("round_6 active", Session.Sprite ("Round_6"));
			Assert.Equal ("round_4", Session.Sprite ("Round_4"));
			s.Run ("click Btn_bottom_1");
			// On variation 2, pad 1 plays its second source and leaves the first one silent.
			Assert.Equal (new [] { false, true }, Sources ("Btn_bottom_1").Take (2).Select (a => a.isPlaying));
		}
	}

	// Modes
	[Fact]
	public void RoundButtonsMarkOneModeAtATimeAndReArmThePads ()
	{
		using (var s = new Session ()) {
			s.Run ("click Btn_bottom_1", "click Round_4", "click Round_6");
			Assert.Equal ("round_4", Session.Sprite ("Round_4"));
			Assert.Equal ("round_6 active", Session.Sprite ("Round_6"));
			// Re-armed: the next tap plays again instead of stopping the playing sound.
			s.Run ("click Btn_bottom_1");
			Assert.True (Sources ("Btn_bottom_1") [0].isPlaying);
			Assert.Equal ("btn_active", Session.Sprite ("Btn_bottom_1"));
			// A second click on the mode that is on turns it off: the pads play again.
			s.Run ("click Round_4", "click Round_4", "click Btn_bottom_2");
			Assert.Equal ("round_4", Session.Sprite ("Round_4"));
			Assert.True (Sources ("Btn_bottom_2") [0].isPlaying);
			Assert.False (Sources ("Btn_bottom_2") [0].loop);
		}
	}

	// Filter screen
	[Fact]
	public void FilterScreenPlaysThePadsSoundFiltersWhilePoweredAndBackStopsIt ()
	{
		using (var s = new Session ()) {
			s.Run ("click Round_1", "click Btn_bottom_3");
			Assert.True (Shown ("Panel_graff"));
			Assert.False (Shown ("Panel_top"));
			// Power is clicked on before the drag, so the drag near the top right reaches the
			// mixer as 16000 Hz and gain 3.
			s.Run ("click Btn_power", "click Btn_play_track", "drag Graff_area 1260 700");
			Assert.True (Sources ("Btn_bottom_3") [0].isPlaying);
			Assert.Equal ("5 scr_play btn", Session.Sprite ("Btn_play_track"));
			Assert.Equal ("16000 3", Mixer ());
			s.Run ("click Back_graff");
			Assert.False (Shown ("Panel_graff"));
			Assert.True (Shown ("Panel_top"));
			Assert.False (Sources ("Btn_bottom_3") [0].isPlaying);
			// Leaving the filter screen puts pad 3's own sprite back and leaves pad 1 inactive.
			Assert.Equal ("11 scr_btn music_with ic woobles", Session.Sprite ("Btn_bottom_3"));
			Assert.Equal ("btn_not active", Session.Sprite ("Btn_bottom_1"));
		}
	}

	// Loop
	[Fact]
	public void LoopModeShowsLoopIconsATapLoopsThePadAndBtnRepedSwitchesIcons ()
	{
		using (var s = new Session ()) {
			s.Run ("click Round_4");
			// In loop mode an untapped pad shows the loop-icon sprite. A tapped pad shows the
			// playing one, and every one of its sources loops.
			Assert.Equal ("3 scr_btn_not active_with icon", Session.Sprite ("Btn_bottom_2"));
			s.Run ("click Btn_bottom_3");
			Assert.Equal ("6 scr_music btn_with icon", Session.Sprite ("Btn_bottom_3"));
			Assert.All (Sources ("Btn_bottom_3"), a => Assert.True (a.loop));
			s.Run ("click Btn_reped");
			Assert.Equal ("btn_reped active", Session.Sprite ("Btn_reped"));
			Assert.Equal ("3 scr_btn_not active_with icon", Session.Sprite ("Btn_bottom_3"));
			s.Run ("click Btn_reped");
			Assert.Equal ("btn_reped", Session.Sprite ("Btn_reped"));
			Assert.Equal ("3 scr_btn music_not active", Session.Sprite ("Btn_bottom_3"));
		}
	}

	// Files
	[Fact]
	public void FolderModeLeavesPadOneWhoseTapOpensTheFileDialogThatCancelBackgroundAndBackClose ()
	{
		using (var s = new Session ()) {
			// Folder mode leaves only pad 1 open. Pad 2 is greyed and its click is refused, which
			// the host prints as "takes no clicks".
			Assert.Contains ("Btn_bottom_2 takes no clicks", s.Run ("click Round_2", "click Btn_bottom_2"));
			Assert.Equal (Color.gray, Session.Get<UISprite> ("Btn_bottom_2").color);
			// Each of the three ways of closing is tried on a dialog that was opened again by
			// tapping pad 1. The 0.1-second wait gives the closing time to finish.
			foreach (string close in new [] { "click Btn_cancel", "click Background", "key escape" }) {
				s.Run ("click Btn_bottom_1");
				Assert.True (Shown ("Btn_cancel"));
				s.Run (close, "wait 0.1");
				Assert.False (Shown ("Btn_cancel"));
			}
			// Once play mode is on, tapping pad 1 plays it and opens no dialog.
			s.Run ("click Round_6", "click Btn_bottom_1");
			Assert.False (Shown ("Btn_cancel"));
		}
	}

	// Drum mode
	[Fact]
	public void DrumModeSlidesThePanelsAndPadTapsSwitchTheDrumSprite ()
	{
		using (var s = new Session ()) {
			s.Run ("click Btn_bottomer");
			// Btn_bottomer moves the top, centre and bottom panels to 700, -800 and 0. Btn_topper
			// brings them back to 300, 0 and -320.
			Assert.Equal (new [] { 700f, -800f, 0f }, new [] { Y ("Panel_top"), Y ("Panel_center"), Y ("Panel_bottom") });
			s.Run ("click Btn_bottom_1");
			Assert.Equal ("5 scr_drumm btn_active", Session.Sprite ("Btn_bottom_1"));
			s.Run ("click Btn_bottom_1");
			Assert.Equal ("5 scr_drumm btn_not active", Session.Sprite ("Btn_bottom_1"));
			s.Run ("click Btn_topper");
			Assert.Equal (new [] { 300f, 0f, -320f }, new [] { Y ("Panel_top"), Y ("Panel_center"), Y ("Panel_bottom") });
		}
	}

	// Step line
	[Fact]
	public void StepLineOpensFromRound5AndPlaysSwitchedOnCellsAsTheLinePasses ()
	{
		using (var s = new Session ()) {
			// Round_5 swaps the top panel for the step line, and tapping Cell_7 switches that cell
			// on.
			s.Run ("click Round_5", "click Cell_7");
			Assert.True (Shown ("Panel_line"));
			Assert.False (Shown ("Panel_top"));
			Assert.Equal ("5 scr_drumm btn_active", Session.Sprite ("Cell_7"));
			s.Run ("click Play_lineDown", "wait 1");
			Assert.Equal ("5 scr_play btn", Session.Sprite ("Play_lineDown"));
			Assert.True (Sources ("Cell_7") [0].isPlaying);
			Assert.False (Sources ("Cell_8") [0].isPlaying);
		}
	}

	// Recording
	[Fact]
	public void RecButtonWritesWhatIsHeardToNewTrackAndShowsThePath ()
	{
		// Making the folder and deleting any old track means the bytes read at the end come from
		// this run.
		Directory.CreateDirectory ("/sdcard/Music");
		File.Delete (Track);
		InTempFolder (dir => {
			WriteWav (dir + "/noise.wav", Noise ());
			using (var s = new Session ()) {
				Load (s, dir + "/noise.wav");
				// Pad 1 holds the loaded noise by now. Play mode and a tap make it sound while the
				// recording runs.
				s.Run ("click Round_6", "click Btn_bottom_1", "click Btn_rec");
				Assert.Equal ("3 scr_active_rec", Session.Sprite ("Btn_rec"));
				s.Run ("wait 0.5", "click Btn_rec", "wait 0.1");
				Assert.Equal ("2 scr_row active", Session.Sprite ("Btn_rec"));
				Assert.Equal (Track, Session.Get<UILabel> ("Label_save").text);
				Assert.Equal (1f, Session.Get<UIWidget> ("Info_save").alpha);
			}
			// Skipping the 44-byte header, one nonzero data byte is enough to show that sound
			// reached the file.
			Assert.Contains (File.ReadAllBytes (Track).Skip (44), b => b != 0);
		});
	}

	// Visualizer
	[Fact]
	public void VisualizerBarsAndMeterFollowPadOnesSound ()
	{
		InTempFolder (dir => {
			WriteWav (dir + "/noise.wav", Noise ());
			using (var s = new Session ()) {
				Load (s, dir + "/noise.wav");
				s.Run ("click Round_6", "wait 4");
				var meter = Session.Get<UISprite> ("Mixer_meter");
				// Skip(1) leaves out the first sprite found under Visualizer_BG, so the ten that
				// remain are the bars checked below.
				var bars = GameObject.Find ("Visualizer_BG").GetComponentsInChildren<UISprite> ().Skip (1).ToArray ();
				Assert.True (meter.fillAmount < 0.01f);
				Assert.Equal (10, bars.Length);
				s.Run ("click Btn_bottom_1", "wait 0.1");
				Assert.True (meter.fillAmount > 0.5f);
				Assert.All (bars, b => Assert.True (b.alpha > 0.5f));
			}
		});
	}

	// Scene switch and Btn_top
	[Fact]
	public void BtnTopSwitchesItsSpriteAndTheScenesSwitchBothWays ()
	{
		using (var s = new Session ()) {
			s.Run ("click Btn_top");
			Assert.Equal ("btn_top active", Session.Sprite ("Btn_top"));
			s.Run ("click Btn_top");
			Assert.Equal ("btn_top", Session.Sprite ("Btn_top"));
			s.Run ("click Btn_scene2");
			Assert.True (Shown ("Zad2_1"));
			Assert.False (Shown ("Variation"));
			s.Run ("click Btn_scene1");
			Assert.True (Shown ("Variation"));
			Assert.False (Shown ("Zad2_1"));
		}
	}

	// The pads' mode: 3 (Round_1) filter screen, 4 (Round_4) loop, 5 (Round_5) nothing, 6 (none of Grid_round_1) play.
	[Theory]
	[InlineData ("Round_1", true, false, false)]
	[InlineData ("Round_4", false, false, true)]
	[InlineData ("Round_5", false, false, false)]
	[InlineData ("Round_6", false, true, false)]
	public void PadTapFollowsTheRoundButtonsMode (string round, bool filterScreen, bool plays, bool loops)
	{
		using (var s = new Session ()) {
			// Only Round_5 makes pad 2 refuse the click. The other three rows differ in screen,
			// playing and looping.
			string output = s.Run ("click " + round, "click Btn_bottom_2");
			Assert.Equal (round == "Round_5", output.Contains ("Btn_bottom_2 takes no clicks"));
			Assert.Equal (filterScreen, Shown ("Panel_graff"));
			Assert.Equal (plays, Sources ("Btn_bottom_2") [0].isPlaying);
			Assert.Equal (loops, Sources ("Btn_bottom_2") [0].loop);
		}
	}

	// The variation's counter
	[Fact]
	public void VariationWrapsFromFiveToOne ()
	{
		using (var s = new Session ()) {
			// Starting from 1, four clicks reach 5 and the fifth wraps to 1.
			s.Run ("click Variation", "click Variation", "click Variation", "click Variation");
			Assert.Equal ("5", Session.Get<UILabel> ("Label_variation").text);
			s.Run ("click Variation");
			Assert.Equal ("1", Session.Get<UILabel> ("Label_variation").text);
		}
	}

	[Fact]
	public void VariationLogsANonNumericLabelAndLeavesIt ()
	{
		using (var s = new Session ()) {
			// A label that is not a number makes the click log a FormatException through
			// Debug.LogException, which prints the type name, and the label keeps its text.
			Session.Get<UILabel> ("Label_variation").text = "x";
			Assert.Contains ("FormatException", s.Run ("click Variation"));
			Assert.Equal ("x", Session.Get<UILabel> ("Label_variation").text);
		}
	}

	// The file dialog and loading
	[Fact]
	public void FileDialogListsFoldersAndSmallMp3AndWavFilesWithUpBelowTheRoot ()
	{
		InTempFolder (dir => {
			// The hidden folder, c.txt and the large file must stay off the list, while sub, a.mp3
			// and b.wav must appear. "..up" shows only below the root, so it is missing at the
			// first level and present inside dir.
			Directory.CreateDirectory (dir + "/.hidden");
			Directory.CreateDirectory (dir + "/sub");
			foreach (string name in new [] { "a.mp3", "b.wav", "c.txt" }) File.WriteAllBytes (dir + "/" + name, new byte[16]);
			// SetLength makes a 40,000,000-byte file without writing to it, so the list is tested
			// by size against the 16-byte files.
			using (var big = new FileStream (dir + "/big.wav", FileMode.Create)) big.SetLength (40_000_000);
			using (var s = new Session ()) {
				s.Run ("click Round_2", "click Btn_bottom_1");
				Assert.Contains ("tmp", Labels ());
				Assert.DoesNotContain ("..up", Labels ());
				s.Run ("click tmp", "click " + Path.GetFileName (dir));
				// The ordinal sort puts "..up" first because '.' comes before the letters.
				Assert.Equal (new [] { "..up", "a.mp3", "b.wav", "sub" }, Labels ().OrderBy (l => l, StringComparer.Ordinal));
			}
		});
	}

	[Fact]
	public void LoadedFileTriesTheMalformedUrlFirstAndLandsOnPadOnesFiveSources ()
	{
		InTempFolder (dir => {
			string path = dir + "/my.song.wav";
			WriteWav (path, Noise ());
			using (var s = new Session ()) {
				// The printed URL has a space after "file:". The clip's name loses only the last
				// extension, and 44100 samples is the one second of noise frames.
				Assert.Contains ("file: //" + path, Load (s, path));
				Assert.All (Sources ("Btn_bottom_1"), a => Assert.Equal ("my.song", a.clip.name));
				Assert.Equal (44100, Sources ("Btn_bottom_1") [4].clip.samples);
				s.Run ("click Back_folder");
				// Leaving the folder screen gives pad 1 the folder sprite.
				Assert.Equal ("9 scr_btn music_with ic folder", Session.Sprite ("Btn_bottom_1"));
			}
		});
	}

	// The recorded file
	[Fact]
	public void RecordedWavHasAStereo16BitPcmHeaderAndAboutASecondOfData ()
	{
		Directory.CreateDirectory ("/sdcard/Music");
		File.Delete (Track);
		// No pad plays, so the file should hold about one second of silence.
		using (var s = new Session ()) s.Run ("click Btn_rec", "wait 1", "click Btn_rec", "wait 0.1");
		byte[] b = File.ReadAllBytes (Track);
		Func<int, int> i16 = at => BitConverter.ToInt16 (b, at);
		Func<int, int> i32 = at => BitConverter.ToInt32 (b, at);
		Assert.Equal ("RIFF WAVEfmt  data", Encoding.ASCII.GetString (b, 0, 4) + " " + Encoding.ASCII.GetString (b, 8, 8) + " " + Encoding.ASCII.GetString (b, 36, 4));
		// These are the offsets of format, channels, rate, byte rate, block size and bits in a
		// 44-byte header.
		Assert.Equal (new [] { 1, 2, 44100, 176400, 4, 16 }, new [] { i16 (20), i16 (22), i32 (24), i32 (28), i16 (32), i16 (34) });
		// The RIFF size and the data size must match the file length, so nothing follows the data.
		Assert.Equal (b.Length - 8, i32 (4));
		Assert.Equal (b.Length - 44, i32 (40));
		// One second at 176400 bytes a second, with room for frame timing on either side.
		Assert.InRange (i32 (40), 170000, 185000);
	}

	[Fact]
	public void MonoClipIsSavedWithAMonoHeader ()
	{
		Directory.CreateDirectory ("/sdcard/Music");
		using (var s = new Session ()) {
			// A mono clip of 44100 samples at 44100 Hz should give 88200 bytes a second, 2-byte
			// blocks and 88200 data bytes.
			AudioClip clip = AudioClip.Create ("mono", 44100, 1, 44100, false, false);
			Session.Get<SaveRecFiile> ("Main Camera").SaveCurrentTrack (clip);
			s.Run ("wait 0.1");
		}
		byte[] b = File.ReadAllBytes (Track);
		Assert.Equal (new [] { 1, 44100, 88200, 2 }, new [] { (int)BitConverter.ToInt16 (b, 22), BitConverter.ToInt32 (b, 24), BitConverter.ToInt32 (b, 28), BitConverter.ToInt16 (b, 32) });
		Assert.Equal (88200, b.Length - 44);
	}

	[Fact]
	public void RecordingWithoutTheMusicFolderShowsNoPathAndFailsNoFurther ()
	{
		Directory.CreateDirectory ("/sdcard/Music");
		// The folder is moved aside and put back in finally, even if an assertion fails.
		Directory.Move ("/sdcard/Music", "/sdcard/Music.aside");
		try {
			using (var s = new Session ()) {
				string output = s.Run ("click Btn_rec", "wait 0.5", "click Btn_rec", "wait 0.1");
				Assert.Contains ("DirectoryNotFoundException", output);
				Assert.DoesNotContain ("NullReferenceException", output);
				Assert.Equal ("", Session.Get<UILabel> ("Label_save").text);
			}
		} finally {
			Directory.Move ("/sdcard/Music.aside", "/sdcard/Music");
		}
	}

	[Fact]
	public void RecordingStopsByItselfAfter120Seconds ()
	{
		Directory.CreateDirectory ("/sdcard/Music");
		using (var s = new Session ()) {
			// After 119 seconds the button still shows recording, and 1.1 seconds more passes the
			// 120-second limit.
			s.Run ("click Btn_rec", "wait 119");
			Assert.Equal ("3 scr_active_rec", Session.Sprite ("Btn_rec"));
			s.Run ("wait 1.1");
			Assert.Equal ("2 scr_row active", Session.Sprite ("Btn_rec"));
			Assert.Equal (Track, Session.Get<UILabel> ("Label_save").text);
			s.Run ("wait 3");
		}
	}

	// The filter screen's power switch
	[Fact]
	public void PowerSwitchesThePadsFilterFlagAndTheMixerFollowsTheDragOnlyWhileOn ()
	{
		using (var s = new Session ()) {
			// With power off, the drag is held back and the mixer reads 8000 and 1. Switching
			// power on applies the dragged place, giving 4000 and 0.75.
			s.Run ("click Round_1", "click Btn_bottom_2", "drag Graff_area 330 190");
			Assert.Equal ("btn_power", Session.Sprite ("Btn_power"));
			Assert.Equal ("8000 1", Mixer ());
			s.Run ("click Btn_power");
			Assert.Equal ("btn_power active", Session.Sprite ("Btn_power"));
			Assert.Equal ("4000 0.75", Mixer ());
			// The power flag outlives leaving the screen and opening it again with the same pad.
			// Switching it off puts the mixer back at 8000 and 1.
			s.Run ("click Back_graff", "click Btn_bottom_2");
			Assert.Equal ("btn_power active", Session.Sprite ("Btn_power"));
			s.Run ("click Btn_power");
			Assert.Equal ("btn_power", Session.Sprite ("Btn_power"));
			Assert.Equal ("8000 1", Mixer ());
		}
	}

	// The step line's columns
	[Fact]
	public void StepLineColumnsPlayAtTheirPlaceOnTheLine ()
	{
		using (var s = new Session ()) {
			s.Run ("click Round_5", "click Cell_1", "click Cell_3", "click Play_lineDown");
			var marker = Session.Get<UISprite> ("Line_marker");
			// Each range allows a frame's movement past the cell's place on the line. Cell_3 must
			// stay silent while the marker is at Cell_1's place.
			RunUntil (s, () => Sources ("Cell_1") [0].isPlaying);
			Assert.InRange (marker.leftAnchor.relative, 0.1f, 0.125f);
			Assert.False (Sources ("Cell_3") [0].isPlaying);
			RunUntil (s, () => Sources ("Cell_3") [0].isPlaying);
			Assert.InRange (marker.leftAnchor.relative, 0.5f, 0.525f);
		}
	}

	[Fact]
	public void BackLineStopsAndRewindsTheLineAndBringsTheTopPanelBack ()
	{
		using (var s = new Session ()) {
			// Back_line swaps the panels back, marks Round_6, and stops and rewinds the line.
			// Opening it again shows the play sprite and _line at 0.
			s.Run ("click Round_5", "click Play_lineDown", "wait 0.3", "click Back_line");
			Assert.False (Shown ("Panel_line"));
			Assert.True (Shown ("Panel_top"));
			Assert.Equal ("round_6 active", Session.Sprite ("Round_6"));
			s.Run ("click Round_5");
			Assert.Equal ("12 scr_btn play", Session.Sprite ("Play_lineDown"));
			Assert.Equal (0f, Session.Get<Play_lineDown> ("Play_lineDown")._line);
		}
	}
}
