/*
 * Toggles a repeat mode. Switching on paints every listed icon with the inactive repeat sprite.
 * Switching off restores each icon by whether its sound is playing. _onPress is always the
 * opposite of _isOnPress.
 */
using UnityEngine;

public class Btn_top_Reped : MonoBehaviour {

	public UIButton[] _btnIconReped;
	public bool _isOnPress = true;
	public bool _onPress;
	public GameObject _allBtnSoundOff;

	void OnClick(){
		UISprite btn = GetComponent<UISprite>();
		if(_isOnPress){
			btn.GetComponent<UIButton>().normalSprite= btn.GetComponent<UIButton>().pressedSprite;
			_isOnPress = false;
			_onPress = true;
			foreach(var ico in _btnIconReped){
					ico.normalSprite = "3 scr_btn_not active_with icon";
			}
		}else{
			btn.GetComponent<UIButton>().normalSprite= btn.GetComponent<UIButton>().disabledSprite;
			_isOnPress = true;
			_onPress = false;
			foreach(var ico in _btnIconReped){
				// Picks the AudioSource from the sound button's 1-based label, the same way
				// Btn_soundbottom does.
				if(ico.GetComponent<Btn_soundbottom>()._sonds[int.Parse(ico.GetComponent<Btn_soundbottom>()._lab.text)-1].isPlaying){
					ico.normalSprite = "5 scr_drumm btn_active";
				}else{
					ico.normalSprite = "3 scr_btn music_not active";
				}
			}
		}
	}
	void Start () {
	}
	void Update () {
	}
}
