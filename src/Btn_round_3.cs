/*
 * Stops music on click, and offers UpdateMicrfnBtn to give each _isRect sound button the
 * microphone sprite and every other one the inactive sprite.
 */
using UnityEngine;

public class Btn_round_3 : MonoBehaviour {
	public GameObject _allBtnSoundOff;
	public UIGrid _allBtns;
	public void UpdateMicrfnBtn(UIGrid _allBtns){
		foreach(Btn_soundbottom _sound in _allBtns.GetComponentsInChildren<Btn_soundbottom>()){
			if(_sound._isRect){
		_sound.GetComponent<UIButton>().normalSprite="7 scr_btn music_with icon mic";
		}else{_sound.GetComponent<UIButton>().normalSprite="btn_not active";}
		}
	}
	
	void OnClick(){
		_allBtnSoundOff.GetComponent<Btn_control1>().musicStop();
	}
}
