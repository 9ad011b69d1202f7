/*
 * Builds scene1 or scene2 in code whenever Engine asks for one through Build. Small helpers do the
 * work: Obj creates and parents a GameObject at a local position, and Add attaches a component and
 * fills its fields at once. Button, Label, Sound, Dialog and MainCamera combine those two into
 * NGUI-style parts. Each scene creates the objects a component refers to before assigning the
 * references, so some fields are set in later passes once their targets exist. Templates sit under
 * an inactive Prefabs object, and panels hidden at the start are deactivated once their contents
 * are built.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Builds the two scenes in code, as the Unity editor would have saved them: objects, their
/// components in order, public fields and the NGUI event wiring. Missing sounds are blank
/// placeholders: silent clips of one second.
/// </summary>
public static class Scenes
{
	public static void Build (string name)
	{
		switch (name) {
		case "scene1": BuildScene1 (); break;
		case "scene2": BuildScene2 (); break;
		// Any name but scene1 or scene2 throws, and nothing is built.
		default: throw new ArgumentException ("no scene named " + name);
		}
	}

	static GameObject Obj (string name, GameObject parent, float x = 0f, float y = 0f)
	{
		var go = new GameObject (name);
		// Parented before the position is set, so x and y are local to the parent; an object with
		// no parent is placed at world x, y.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	static T Add<T> (GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T> ();
		// The setter runs right after AddComponent, so the caller gets the component back with its
		// fields already filled.
		if (set != null) set (c);
		return c;
	}

	/// <summary>A sprite with a button and a collider: what NGUI's clickable buttons are made of.</summary>
	static GameObject Button (string name, GameObject parent, string sprite, string pressed = "", string disabled = "")
	{
		GameObject go = Obj (name, parent);
		Add<UISprite> (go, s => s.spriteName = sprite);
		Add<UIButton> (go, b => { b.normalSprite = sprite; b.pressedSprite = pressed; b.disabledSprite = disabled; });
		// The BoxCollider is what Host's Clickable looks for, so every Button can be clicked from
		// the console.
		Add<BoxCollider> (go);
		return go;
	}

	static UILabel Label (string name, GameObject parent, string text)
	{
		return Add<UILabel> (Obj (name, parent), l => l.text = text);
	}

	static AudioSource Sound (GameObject go, string clipName)
	{
		// 44100 samples at 44100 Hz make one second, in two channels; no data is ever written to
		// the clip.
		return Add<AudioSource> (go, s => s.clip = AudioClip.Create (clipName, 44100, 2, 44100, false, false));
	}

	/// <summary>A dialog's root, which scales open as it starts, and its clickable background.</summary>
	static GameObject Dialog (string name, GameObject parent, string background, out UIButton backgroundButton)
	{
		GameObject dialog = Obj (name, parent);
		Add<UIWidget> (dialog);
		// Only from is set, to zero; the tween's other fields are left as they are.
		Add<TweenScale> (dialog, t => t.from = Vector3.zero);
		GameObject bg = Obj (background, dialog);
		Add<UITexture> (bg);
		// The background's UIButton goes back to the caller, who hands it to the dialog component
		// as mBackgroud.
		backgroundButton = Add<UIButton> (bg);
		Add<BoxCollider> (bg);
		return dialog;
	}

	static GameObject MainCamera ()
	{
		GameObject camera = Obj ("Main Camera", null);
		// The MainCamera tag is the one Unity's Camera.main searches for.
		camera.tag = "MainCamera";
		Add<Camera> (camera);
		return camera;
	}

	static void BuildScene1 ()
	{
		GameObject camera = MainCamera ();
		// Kept so its _Btns can be set once the pad grid exists.
		var collayder = Add<EnabelCollayder> (camera);
		Add<EffectRack> (camera, r => { r.del_delay = 0.25f; r.del_decay = 0.3f; r.del_mix = 0.25f; r.rev_decay = 0.4f; r.rev_mix = 0.2f; });
		var recorder = Add<AudioListenerRecorder> (camera);
		Add<SaveRecFiile> (camera);
		// MicrophoneRecord saves through GetComponent<SaveRecFiile> on its own object, so both
		// must sit on the camera.
		Add<MicrophoneRecord> (camera);
		// On the camera, BackButton lives as long as the scene and clears the shared action stack
		// when it is destroyed.
		Add<BackButton> (camera);

		GameObject prefabs = Obj ("Prefabs", null);
		// Deactivated before the templates are made, so they are never active in the hierarchy,
		// and Lookup and GameObject.Find skip them.
		prefabs.SetActive (false);
		GameObject fileItem = FileItemPrefab (prefabs);
		GameObject fileDialog = FileDialogPrefab (prefabs, fileItem);

		// Panels slide between the markers in Panel_bottom (Btn_bottomer and Btn_topper read them).
		GameObject panelTop = Obj ("Panel_top", null, 0f, 300f);
		// Disabled tweens stay still; the position tweens are handed to Btn_topper and
		// Btn_bottomer below.
		var tweenTop = Add<TweenPosition> (panelTop, t => t.enabled = false);
		GameObject panelCenter = Obj ("Panel_center", null);
		// From (0, -800) up to the origin.
		var tweenCen = Add<TweenPosition> (panelCenter, t => { t.from = new Vector3 (0f, -800f, 0f); t.to = Vector3.zero; t.enabled = false; });
		GameObject panelBottom = Obj ("Panel_bottom", null, 0f, -320f);
		var tweenBot = Add<TweenPosition> (panelBottom, t => t.enabled = false);
		GameObject panelGraff = Obj ("Panel_graff", null);
		GameObject panelLine = Obj ("Panel_line", null);
		GameObject panelFolder = Obj ("Panel_folder", null);
		Label ("Label_folder", panelFolder, "Music");
		GameObject dialogs = Obj ("Panel_dialogs", null);
		Add<UIRoot> (dialogs);

		GameObject gridRound = Obj ("Grid_round", panelTop);
		var gridRoundGrid = Add<UIGrid> (gridRound);
		GameObject gridRound1 = Obj ("Grid_round_1", gridRound);
		var gridRound1Grid = Add<UIGrid> (gridRound1);
		GameObject gridRound2 = Obj ("Grid_round_2", gridRound);
		var gridRound2Grid = Add<UIGrid> (gridRound2);
		// Seven slots so round n sits at index n; index 0 stays empty.
		var rounds = new GameObject[7];
		// The loop order sets child order: Grid_round_1 gets rounds 1, 4 and 5, and Grid_round_2
		// gets 3, 2 and 6, in that order.
		foreach (int n in new [] { 1, 4, 5, 3, 2, 6 }) {
			GameObject round = Button ("Round_" + n, n == 1 || n == 4 || n == 5 ? gridRound1 : gridRound2, "round_" + n, "round_" + n + " active", "round_" + n);
			// allControl is the outer Grid_round grid, holding both inner grids.
			Add<Btn_control_Click> (round, c => c.allControl = gridRoundGrid);
			rounds [n] = round;
		}

		GameObject variation = Button ("Variation", panelTop, "btn_variation");
		UILabel number = Label ("Label_variation", variation, "1");
		GameObject rec = Button ("Btn_rec", panelTop, "2 scr_row active");
		GameObject infoSave = Obj ("Info_save", panelTop);
		Add<UIWidget> (infoSave, w => w.alpha = 0f);
		// Info_save starts at alpha 0, and its fade to 1 stays off until the tween is enabled.
		Add<TweenAlpha> (infoSave, t => { t.from = 0f; t.to = 1f; t.enabled = false; });
		Label ("Label_save", infoSave, "");
		GameObject reped = Button ("Btn_reped", panelTop, "btn_reped", "btn_reped active", "btn_reped");
		GameObject top = Button ("Btn_top", panelTop, "btn_top", "btn_top active", "btn_top");
		Add<Btn_top> (top);
		GameObject topper = Button ("Btn_topper", panelTop, "btn_topper");
		GameObject backFolder = Button ("Back_folder", panelTop, "btn_back");
		GameObject scene2 = Button ("Btn_scene2", panelTop, "btn_scene");
		Add<zad4> (scene2);

		GameObject gridBottom = Obj ("Grid_bottom", panelCenter);
		var pads = Add<UIGrid> (gridBottom);
		// Filled here because the pad grid is made after the camera's components.
		collayder._Btns = pads;
		var autoStop = Add<Btn_autoStop> (gridBottom);
		var padObjects = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject pad = Button ("Btn_bottom_" + (i + 1), gridBottom, "btn_not active");
			Add<Btn_soundbottom> (pad);
			// Each pad gets five sources, pad1_1 to pad1_5 for the first, which GetComponents
			// later returns in this order.
			for (int v = 1; v <= 5; v++) Sound (pad, "pad" + (i + 1) + "_" + v);
			Add<UISprite> (Obj ("Light", pad), s => s.spriteName = "btn_light");
			// Child 0 is the Light just made, since Button adds no children; each pad's light
			// starts hidden.
			pad.transform.GetChild (0).gameObject.SetActive (false);
			padObjects [i] = pad;
		}
		GameObject visualizer = Obj ("Visualizer", panelCenter);
		GameObject visualizerBg = Obj ("Visualizer_BG", visualizer);
		Add<UISprite> (visualizerBg, s => s.spriteName = "visualizer_bg");
		Add<UISprite> (Obj ("Visualizer_element", visualizerBg), s => s.spriteName = "visualizer_element");
		GameObject meter = Obj ("Mixer_meter", panelCenter);
		// Fill 0 leaves the meter empty until something raises it.
		var meterSprite = Add<UISprite> (meter, s => { s.spriteName = "mixer_meter"; s.fillAmount = 0f; });
		Add<VisualizerInit> (visualizer, v => {
			v.C_down = new Color (0f, 0.6f, 1f); v.C_up = new Color (1f, 0.2f, 0.4f); v.V_dark = 0.3f;
			v.Obj_aud_list = padObjects [0]; v.visualMixer = meterSprite; v._positionTxt = number;
		});

		GameObject bottomer = Button ("Btn_bottomer", panelBottom, "btn_bottomer");
		GameObject top1 = Obj ("Position_top_1", panelBottom, 0f, 300f);
		GameObject top2 = Obj ("Position_top_2", panelBottom, 0f, 700f);
		GameObject bot1 = Obj ("Position_bot_1", panelBottom, 0f, 0f);
		GameObject bot2 = Obj ("Position_bot_2", panelBottom, 0f, -320f);

		GameObject playTrack = Button ("Btn_play_track", panelGraff, "12 scr_btn play");
		GameObject power = Button ("Btn_power", panelGraff, "btn_power");
		GameObject area = Obj ("Graff_area", panelGraff);
		// Sizing the widget to the screen gives Graff_area's collider a surface to click and drag
		// over.
		Add<UIWidget> (area, w => { w.width = Screen.width; w.height = Screen.height; });
		Add<BoxCollider> (area);
		GameObject cursor = Obj ("Graff_cursor", area);
		Add<UISprite> (cursor, s => { s.spriteName = "graff_cursor"; s.width = 40; s.height = 40; });
		Add<MoverCursor> (area, m => { m._cursor = cursor; m._background = area; });
		// A fresh AudioMixerGroup gives PlayTrack a mixer whose Freq and Gain Host's show command
		// reads.
		Add<PlayTrack> (playTrack, p => { p.mixer = new AudioMixerGroup (); p._KaffGraff = area; p._PowerGraff = power; });
		Add<PowerTrack> (power, p => p._playTrack = playTrack);
		GameObject backGraff = Button ("Back_graff", panelGraff, "btn_back");
		// Deactivated only after its contents are built, so all of them start inactive in the
		// hierarchy.
		panelGraff.SetActive (false);

		GameObject playLine = Button ("Play_lineDown", panelLine, "12 scr_btn play");
		UISprite marker = Add<UISprite> (Obj ("Line_marker", panelLine), s => s.spriteName = "line_marker");
		GameObject gridLine = Obj ("Grid_line", panelLine);
		Add<UIGrid> (gridLine);
		for (int i = 1; i <= 50; i++) {
			GameObject cell = Button ("Cell_" + i, gridLine, "5 scr_drumm btn_not active");
			Add<BtnSound> (cell);
			// Integer division gives five cells per clip: cells 1 to 5 get drum1, cell 6 gets
			// drum2, and cell 50 gets drum10.
			Sound (cell, "drum" + ((i - 1) / 5 + 1));
		}
		Add<Play_lineDown> (playLine, p => { p.LineDown = marker; p.AllSoundGrid = gridLine; });
		GameObject backLine = Button ("Back_line", panelLine, "btn_back");
		panelLine.SetActive (false);
		panelFolder.SetActive (false);

		var control1 = Add<Btn_control1> (variation, c => {
			// Round 6 is the last round created, in the loop order above.
			c._number = number; c._btnsRound = gridRoundGrid; c._btnLastActiv = rounds [6];
			c._btns = padObjects; c._graffick = panelGraff; c._btnpanel = panelCenter;
		});
		// A second pass, since the pad grid did not exist yet when the rounds were built.
		foreach (int n in new [] { 1, 4, 5, 3, 2, 6 }) rounds [n].GetComponent<Btn_control_Click> ().allBtns = pads;
		Add<Btn_round_1> (rounds [1], r => { r._allBtnSoundOff = variation; r._allBtns = pads; });
		Add<Btn_round_2> (rounds [2], r => { r._allBtnSoundOff = variation; r._allBtns = pads; });
		Add<Btn_round_3> (rounds [3], r => { r._allBtnSoundOff = variation; r._allBtns = pads; });
		// Unlike rounds 1 to 3, rounds 4 and 5 get no _allBtnSoundOff.
		Add<Btn_round_4> (rounds [4], r => r._allBtns = pads);
		Add<Btn_round_5> (rounds [5], r => { r._allBtns = pads; r._panelTop = panelTop; r._panelCenter = panelCenter; r._panelBottom = panelBottom; r._panelDownLine = panelLine; });
		Add<Btn_round_6> (rounds [6], r => { r._positionTxt = number; r._method = variation; r._allBtns = pads; });

		// The camera holds both AudioListenerRecorder and SaveRecFiile, so both the recording and
		// saving fields point at it.
		Add<Btn_control_6> (rec, r => { r._Recording = camera; r._InfoSaveFile = infoSave; r._SaveFileCamera = camera; });
		// The four pads' UIButtons, in pad order.
		Add<Btn_top_Reped> (reped, r => { r._btnIconReped = Array.ConvertAll (padObjects, p => p.GetComponent<UIButton> ()); r._allBtnSoundOff = variation; });
		Add<Btn_topper> (topper, t => {
			t._tweenTop = tweenTop; t._tweenCen = tweenCen; t._tweenBot = tweenBot; t._positionTop_1 = top1; t._positionTop_2 = top2;
			t._positionBot_1 = bot1; t._positionBot_2 = bot2; t._positionTxt = number; t._updataNow = variation;
		});
		Add<Btn_bottomer> (bottomer, b => {
			b._positionTxt = number; b._btns = pads; b._tweenTop = tweenTop; b._tweenCen = tweenCen; b._tweenBot = tweenBot;
			b._positionTop_1 = top1; b._positionTop_2 = top2; b._positionBot_1 = bot1; b._positionBot_2 = bot2; b._updataNow = variation;
		});
		Add<Backker_folder> (backFolder, b => { b._PanelTop = panelTop; b._PanelBottom = panelBottom; b._Folder = panelFolder; b._round_2_Folder = rounds [2]; b._AllBtn = pads; });
		Add<Backker_graff> (backGraff, b => { b._PanelTop = panelTop; b._PanelBottom = panelBottom; b._Graffick = panelGraff; b._Cotnrol = variation; b._round_1_Graff = rounds [1]; b._AllBtn = pads; });
		Add<Back_lineDown> (backLine, b => { b._panelTop = panelTop; b._panelCenter = panelCenter; b._panelBottom = panelBottom; b._panelLineDown = panelLine; b._updataNow = variation; });

		// Filled now that all six rounds, Btn_topper and Btn_bottomer exist.
		autoStop._positionTxt = number;
		autoStop._btn_round1 = rounds [1].GetComponent<UIButton> ();
		autoStop._btn_round2 = rounds [2].GetComponent<UIButton> ();
		autoStop._btn_round3 = rounds [3].GetComponent<UIButton> ();
		autoStop._btn_round4 = rounds [4].GetComponent<UIButton> ();
		autoStop._btn_round5 = rounds [5].GetComponent<UIButton> ();
		autoStop._btn_round6 = rounds [6].GetComponent<UIButton> ();
		autoStop.btnPanelTop = topper;
		autoStop.btnPanelBotton = bottomer;
		foreach (GameObject pad in padObjects) {
			var s = pad.GetComponent<Btn_soundbottom> ();
			// Each pad gets its own five sources, not the other pads'.
			s.btnPanelTop = topper; s.btnPanelBottom = bottomer; s._sonds = pad.GetComponents<AudioSource> (); s._lab = number;
			// Only Grid_round_1's grid goes to _btnRound, not the outer grid or Grid_round_2.
			s._btnRound = gridRound1Grid; s._btnsAll = pads; s._graffick = panelGraff; s._folderss = panelFolder;
			s._panelTop = panelTop; s._panelCenter = panelCenter; s._panelBottom = panelBottom;
			s.__PlayTr = playTrack; s.__PowerTr = power; s.__Camera = camera;
		}
		UIButton pad1 = padObjects [0].GetComponent<UIButton> ();
		Add<Player> (padObjects [0], p => {
			// Added disabled. Its play and open buttons are both the first pad, and its dialog
			// template is the inactive File_dialog, with Panel_dialogs as the root.
			p.enabled = false; p.ui_play = pad1; p.ui_open = pad1; p.fileDialog_prefab = fileDialog; p.dialog_root = dialogs;
			// An empty array rather than null.
			p.AllRound = gridRound2Grid; p.test_clip = new AudioClip[0];
		});
	}

	static GameObject FileItemPrefab (GameObject prefabs)
	{
		GameObject item = Button ("File_item", prefabs, "item-normal");
		// Each file item is a Button with a drag-scroll view, an empty Label child and a folder
		// Icon.
		Add<UIDragScrollView> (item);
		Label ("Label", item, "");
		Add<UISprite> (Obj ("Icon", item), s => s.spriteName = "10 scr_ic_folder");
		return item;
	}

	static GameObject FileDialogPrefab (GameObject prefabs, GameObject fileItem)
	{
		GameObject dialog = Dialog ("File_dialog", prefabs, "Background", out UIButton background);
		GameObject scroll = Obj ("Scroll_view", dialog);
		Add<UIScrollView> (scroll);
		var grid = Add<UIGrid> (Obj ("Grid", scroll));
		GameObject bar = Obj ("Scroll_bar", dialog);
		Add<UIWidget> (bar);
		GameObject cancel = Button ("Btn_cancel", dialog, "btn_cancel");
		// Wires the dialog to its grid, the file item template, the scroll bar, the cancel button
		// and the clickable background.
		Add<UIOpenFileDialog> (dialog, d => {
			d.ui_grid = grid; d.fileItem_prefab = fileItem; d.scroll_bar = bar;
			d.mCancel = cancel.GetComponent<UIButton> (); d.mBackgroud = background;
		});
		return dialog;
	}

	static void BuildScene2 ()
	{
		GameObject camera = MainCamera ();
		Add<BackButton> (camera);
		Add<UIRoot> (Obj ("UI Root", null));

		// Filled with each Zad2 button's source, for the sliders and the volume button further
		// down.
		var sounds = new AudioSource[4];
		for (int i = 0; i < 4; i++) {
			GameObject button = Button ("Zad2_" + (i + 1), null, "btn_zad2");
			sounds [i] = Sound (button, "zad2_" + (i + 1));
			// Each of the four buttons gets its own component; only the fourth also gets an icon
			// child.
			switch (i) {
			case 0: Add<Zad2Btn1> (button); break;
			case 1: Add<Zad2Btn2> (button); break;
			case 2: Add<Zad2Btn3> (button); break;
			default: {
				GameObject icon = Obj ("Zad2_4_icon", button);
				Add<UISprite> (icon, s => s.spriteName = "zad2_icon");
				Add<Zad2Btn4> (button, b => b._btn4 = icon);
				break;
			}
			}
		}

		GameObject code = Button ("Btn_code", null, "btn_code");
		UILabel codeLabel = Label ("Label_code", code, "Кнопка не нажата");
		// _lable gets the label's GameObject, not the UILabel.
		Add<BtnCode> (code, b => b._lable = codeLabel.gameObject);

		// Unlike most buttons, this one has a separate pressed sprite, btn_active.
		GameObject bottom1 = Button ("Btn_bottom1", null, "btn_not active", "btn_active");
		for (int v = 1; v <= 5; v++) Sound (bottom1, "bottom1_" + v);
		Add<Btn_bottom1> (bottom1, b => b._sonds = bottom1.GetComponents<AudioSource> ());
		GameObject control2 = Button ("Btn_control2", null, "btn_variation");
		UILabel number = Label ("Label_number", control2, "1");
		// _number also takes a GameObject, and _btn1 is Btn_bottom1.
		Add<Btn_control2> (control2, c => { c._number = number.gameObject; c._btn1 = bottom1; });

		GameObject volume = Obj ("Slider_volume", null);
		var volumeSlider = Add<UISlider> (volume);
		Add<BoxCollider> (volume);
		var sl = Add<sl> (volume, s => s._sound = sounds [0]);
		// Registered on onChange, so a slide command setting this slider's value reaches
		// sl.methodSlid.
		EventDelegate.Add (volumeSlider.onChange, sl.methodSlid);
		Add<UISliderDefaultPosition> (volume, d => d.slider = volumeSlider);
		GameObject all = Obj ("Slider_all", null);
		var allSlider = Add<UISlider> (all);
		Add<BoxCollider> (all);
		var allsound = Add<allsound> (all, a => { a._muc1 = sounds [0]; a._muc2 = sounds [1]; a._muc3 = sounds [2]; a._muc4 = sounds [3]; });
		// The second slider drives all four Zad2 sources through allsound.
		EventDelegate.Add (allSlider.onChange, allsound.methodSlidall);
		GameObject volumeButton = Button ("Btn_volume", null, "btn_volume");
		// _soundGrid is the Zad2_1 button, the object that holds the first sound.
		var panelBottom = Add<PanelBottom> (volumeButton, p => p._soundGrid = sounds [0].gameObject);
		// Added to the UIButton's onClick list, which NGUI runs when the button gets OnClick, as
		// the click command sends it.
		EventDelegate.Add (volumeButton.GetComponent<UIButton> ().onClick, panelBottom.methodSound);

		GameObject toggle = Obj ("Toggle", null);
		var uiToggle = Add<UIToggle> (toggle);
		Add<BoxCollider> (toggle);
		var widget1 = Add<UISprite> (Obj ("Widget_1", toggle), s => s.spriteName = "widget_1");
		var widget2 = Add<UISprite> (Obj ("Widget_2", toggle), s => s.spriteName = "widget_2");
		// WidgetSwitcher is given the toggle and both of its child sprites.
		Add<WidgetSwitcher> (toggle, w => { w.toggle = uiToggle; w.widget1 = widget1; w.widget2 = widget2; });

		Add<FolferDirect> (Obj ("Folder_direct", null));
		GameObject viewportArea = Obj ("Viewport_area", null);
		GameObject topLeft = Obj ("Viewport_top_left", viewportArea, -0.8f, 0.6f);
		// The corners are local to Viewport_area, from (-0.8, 0.6) to (0.4, -0.3), and UIViewport
		// on the second camera reads them as Transforms.
		GameObject bottomRight = Obj ("Viewport_bottom_right", viewportArea, 0.4f, -0.3f);
		GameObject viewport = Obj ("Viewport_camera", null);
		Add<Camera> (viewport);
		Add<UIViewport> (viewport, v => { v.topLeft = topLeft.transform; v.bottomRight = bottomRight.transform; });
		Add<Btn_round1> (Button ("Btn_round1", null, "round_1"));

		GameObject progress = Dialog ("Progress_dialog", null, "Progress_background", out UIButton progressBg);
		GameObject spinner = Obj ("Progress_spinner", progress);
		Add<UISprite> (spinner, s => s.spriteName = "progress");
		var rotation = Add<TweenRotation> (spinner);
		UILabel progressLabel = Label ("Progress_label", progress, "");
		Add<UILoadingProgress> (progress, p => {
			p.progress = rotation; p.mBackgroud = progressBg; p.label = progressLabel;
			// onShow and onCancel start as empty lists, not null.
			p.onShow = new System.Collections.Generic.List<EventDelegate> (); p.onCancel = new System.Collections.Generic.List<EventDelegate> ();
		});

		GameObject module = Dialog ("Module_dialog", null, "Module_background", out UIButton moduleBg);
		GameObject module1 = Button ("Module_1", module, "module_1");
		GameObject module2 = Button ("Module_2", module, "module_2");
		GameObject moduleCancel = Button ("Module_cancel", module, "btn_cancel");
		Add<UIModuleDialog> (module, d => {
			// Only the two module buttons go in mButtons; the cancel button is set apart.
			d.mButtons = new [] { module1.GetComponent<UIButton> (), module2.GetComponent<UIButton> () };
			d.mCancel = moduleCancel.GetComponent<UIButton> (); d.mBackgroud = moduleBg;
		});

		// TestEq gets a fresh AudioMixerGroup of its own, as PlayTrack does in scene1.
		Add<TestEq> (Obj ("TestEq", null), t => t.mixer = new AudioMixerGroup ());
		Add<Top_control> (Obj ("Top_control", null));
		Add<TrackList> (Obj ("TrackList", null));
		Add<zad4_2> (Button ("Btn_scene1", null, "btn_scene"));
	}
}
