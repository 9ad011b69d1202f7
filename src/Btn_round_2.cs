/*
 * Stops music, then makes the first sound button the playlist button with its Player enabled, and
 * greys out every other one and turns off its collider.
 */
using UnityEngine;

public class Btn_round_2 : MonoBehaviour {
	public GameObject _allBtnSoundOff;
	public UIGrid _allBtns;
	
	public void UpdateFolderBtn(UIGrid _allBtns){
		int _i=0;
		foreach(Btn_soundbottom _sound in _allBtns.GetComponentsInChildren<Btn_soundbottom>()){
			
			// Incremented before the test, so _i==1 matches only the first child found.
			_i++;
			if(_i==1){
			//playlist Btn	
				if(_sound._isFile==true)
				_sound.GetComponent<UIButton>().normalSprite="9 scr_btn music_with ic folder";
				else
				_sound.GetComponent<UIButton>().normalSprite="btn_not active";
				
				_sound.transform.GetComponent<Player>().enabled=true;
				}else{
			//not active Btn	
				_sound.GetComponent<UISprite>().color=Color.gray;
				_sound.GetComponent<BoxCollider>().enabled=false;
				}
			
			}
		}
	
	
	void OnClick(){
		_allBtnSoundOff.GetComponent<Btn_control1>().musicStop();
		UpdateFolderBtn (_allBtns);
	}
	
}
