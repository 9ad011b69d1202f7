/*
 * Repaints every sound button on click: _isLoop ones get the music icon sprite, and the rest get
 * the inactive icon sprite.
 */
using UnityEngine;

public class Btn_round_4 : MonoBehaviour {
	public UIGrid _allBtns;
	
	
	
	void OnClick(){
	

		foreach(Btn_soundbottom _sound in _allBtns.GetComponentsInChildren<Btn_soundbottom>()){
			if(_sound._isLoop==true){
			// One chained assignment sets both normalSprite and the atlas texture name.
			_sound.GetComponent<UISprite>().atlas.texture.name=_sound.GetComponent<UIButton>().normalSprite="6 scr_music btn_with icon";
			}
			else{
			_sound.GetComponent<UISprite>().atlas.texture.name=_sound.GetComponent<UIButton>().normalSprite="3 scr_btn_not active_with icon";
			}
			
		}
		
	}
	

}
