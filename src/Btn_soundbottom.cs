/*
 * Drives one sound button in the bottom grid. When the bottom panel's _isbtnBottom flag is set, a
 * click only toggles the volume-style sprite. Otherwise BtnRoundIsPress picks a mode from the
 * round control buttons: open the graph view for this sound, toggle looping, or play and stop it.
 * Separately, every instance polls the PlayerPrefs key "rec" each frame and starts or stops
 * MicrophoneRecord on the main camera when the value changes.
 */
using UnityEngine;

public class Btn_soundbottom : MonoBehaviour
{
	public bool _onPress = true;
	public bool _onPressVolume = true;
	public GameObject btnPanelTop;
	public GameObject btnPanelBottom;
	public AudioSource[] _sonds;
	public UILabel _lab;
	public UIGrid _btnRound;
	public UIGrid _btnsAll;
	public GameObject _graffick;
	public GameObject _folderss;
	public GameObject _panelTop;
	public GameObject _panelCenter;
	public GameObject _panelBottom;
	public bool _isLoop;
	public bool _isGraf;
	public bool _isFile;
	public bool _isRect;
	public bool _isRecNow;
	public bool _isRecBtnOff;
	public bool _onPressTop = true;
	public GameObject __PlayTr;
	public GameObject __PowerTr;
	public GameObject __Camera;
	private UISprite btn;
	/// <summary>
	/// Last value of "rec" this instance has acted on.
	/// </summary>
	private int ind;

	public void defaultingoptions()
	{
		_onPress = true;
		_onPressVolume = true;
		_onPressTop = true;
	}

	/// <summary>
	/// Returns 3 plus the position of the first Btn_control_Click under _btnRound whose isOnClick
	/// is set, or 6 when none is set; for example, the second control pressed gives 4, the loop
	/// toggle.
	/// </summary>
	private int BtnRoundIsPress(){
		int ind = 3;
		Btn_control_Click[] clicks = _btnRound.GetComponentsInChildren<Btn_control_Click>();
		foreach(var click in clicks){
			if(click.isOnClick){
				return ind;
			}else{
				ind++;
			}
		}
		return 6;
	}

	private bool isRectNow(){
		Btn_soundbottom[] btnSound = _btnsAll.GetComponentsInChildren<Btn_soundbottom>();
		foreach(var button in btnSound){
			if(button._isRecNow)
				return true;
		}
		return false;
	}

	private bool _isNoDelay = true;
	void OnClick ()
	{
		btn = GetComponent<UISprite> ();
		if (!btnPanelBottom.GetComponent<Btn_bottomer> ()._isbtnBottom) {


			// Case 3 (first round control pressed) hides the panels, disables other buttons, hands
			// this sound to PlayTrack and its index to PowerTrack.
			switch (BtnRoundIsPress ()) {
				case 1:{
					_graffick.SetActive (true);
					Camera.main.GetComponent<EnabelCollayder> ().EnButtons (false);
					_panelBottom.SetActive (false);
					_panelTop.SetActive (false);
					// The label text is a 1-based index into _sonds, so label "3" selects
					// _sonds[2]; everything after the first 11 characters of this object's name is
					// parsed as the 1-based index PowerTrack uses into Grid_bottom's buttons.
					__PlayTr.GetComponent<PlayTrack> ()._audio = _sonds [int.Parse (_lab.text) - 1];
					__PowerTr.GetComponent<PowerTrack> ()._index = int.Parse (name.Substring (11));
					if (_isGraf) {
						__PowerTr.GetComponent<UIButton> ().normalSprite = "btn_power active";
					} else {
						__PowerTr.GetComponent<UIButton> ().normalSprite = "btn_power";
					}
					if (_sonds [int.Parse (_lab.text) - 1].isPlaying) {
						_sonds [int.Parse (_lab.text) - 1].Stop ();
					}
				}
					break;
				case 2:
					break;
				case 3:{
					_graffick.SetActive (true);
					Camera.main.GetComponent<EnabelCollayder> ().EnButtons (false);
					_panelBottom.SetActive (false);
					_panelTop.SetActive (false);
					__PlayTr.GetComponent<PlayTrack> ()._audio = _sonds [int.Parse (_lab.text) - 1];
					__PowerTr.GetComponent<PowerTrack> ()._index = int.Parse (name.Substring (11));
					if (_isGraf) {
						__PowerTr.GetComponent<UIButton> ().normalSprite = "btn_power active";
					} else {
						__PowerTr.GetComponent<UIButton> ().normalSprite = "btn_power";
					}
					// The sound is stopped on entering the graph view; PlayTrack's button plays it
					// again from there.
					if (_sonds [int.Parse (_lab.text) - 1].isPlaying) {
						_sonds [int.Parse (_lab.text) - 1].Stop ();
					}
				}
					break;
				case 4:{
					// Looping is toggled on every AudioSource on this object, not on _sonds.
					AudioSource [] sound = GetComponents<AudioSource> ();
				if (_isLoop) {
						btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "3 scr_btn_not active_with icon";
					foreach (var so in sound) {
						so.loop = false;
					}
						_isLoop = false;
					} else {
						btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "6 scr_music btn_with icon";
					foreach (var so in sound) {
						so.loop = true;
					}
					_isLoop = true;
					}
				}
				break;
				case 5:

				break;
				case 6:
				Debug.Log ("Button UUU");
				// _onPress true means this click starts playback and marks the button pressed; the
				// stop branch resets all three flags through defaultingoptions, so the next click
				// plays again.
				if (_onPress) {
						if (_isLoop) {
							btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "3 scr_btn_active_with icon";
						} else {
							btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "btn_active";
						}
						_sonds [int.Parse (_lab.text) - 1].Play ();
						_onPress = false;
					} else {
						if (_isLoop) {
							btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "3 scr_btn_not active_with icon";
						} else {
							btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "btn_not active";
						}
						_sonds [int.Parse (_lab.text) - 1].Stop ();
					defaultingoptions ();
					}
				break;
			}

		} else {


			// In volume mode a click only flips _onPressVolume and the drum-style sprite; no sound
			// is started or stopped.
			if (_onPressVolume) {
				btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "5 scr_drumm btn_active";
				_onPressVolume = false;
			} else {
				btn.GetComponent<UIButton> ().normalSprite = btn.GetComponent<UISprite> ().atlas.texture.name = "5 scr_drumm btn_not active";
				_onPressVolume = true;
			}
		}

	}
	void AutoStopMic ()
	{

		// Flips "rec" between 0 and 1, and the Update of each instance then sees the change and
		// starts or stops recording.
		int i = (PlayerPrefs.GetInt ("rec") + 1) % 2;
		PlayerPrefs.SetInt ("rec", i);
		GetComponent<UIButton> ().normalSprite = "btn_not active";
		_isRect = true;
	}
	
	void isRecDelay(){
		_isNoDelay = true;
		_isRecNow = true;
	}

	void Start ()
	{
		ind = 0;
		// Recording starts off: "rec" is reset to 0, matching ind.
		PlayerPrefs.SetInt ("rec", ind);
	}

	void Update ()
	{
		// Each instance compares against its own ind, so with several buttons the recorder call is
		// made once per instance on each change.
		if (PlayerPrefs.GetInt ("rec") != ind) {
			ind = PlayerPrefs.GetInt ("rec");
			if (PlayerPrefs.GetInt ("rec") == 0) {
				toEnd ();
			} else {
				toStart ();
			}
		}
	}
	void toStart ()
	{
		Camera.main.GetComponent<MicrophoneRecord> ().StartRecording ();
	}
	void toEnd ()
	{
		Camera.main.GetComponent<MicrophoneRecord> ().StopRecording ();
	}
}
