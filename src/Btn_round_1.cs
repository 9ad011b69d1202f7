/*
 * Stops music, then repaints every sound button: ones flagged _isGraf get the wobble-icon sprite
 * and the rest get the inactive sprite.
 */
using UnityEngine;
public class Btn_round_1 : MonoBehaviour {
	public GameObject _allBtnSoundOff;
	public UIGrid _allBtns;
	
	public void UpdateGraffBtn(UIGrid _allBtns){
		foreach(Btn_soundbottom _sound in _allBtns.GetComponentsInChildren<Btn_soundbottom>()){
			if(_sound._isGraf){
		_sound.GetComponent<UIButton>().normalSprite="11 scr_btn music_with ic woobles";
		}else{_sound.GetComponent<UIButton>().normalSprite="btn_not active";}
		}
	}
	
	void OnClick(){
		_allBtnSoundOff.GetComponent<Btn_control1>().musicStop();
		UpdateGraffBtn(_allBtns);		
	}

}
