using UnityEngine;

public class Btn_round_4 : MonoBehaviour {
	public UIGrid _allBtns;
	
	
	
	void OnClick(){
	

		foreach(Btn_soundbottom _sound in _allBtns.GetComponentsInChildren<Btn_soundbottom>()){
			// Loop pads get the loop sprite and other pads the inactive sprite. The chosen name is
			// written to both the atlas texture and the button.
			if(_sound._isLoop==true){
			UIButton __selected=_sound.GetComponent<UIButton>();
			string _sprite="6 scr_music btn_with icon";
			_sound.GetComponent<UISprite>().atlas.texture.name=_sprite;
			__selected.normalSprite=_sprite;
			}
			else{
			UIButton __selected=_sound.GetComponent<UIButton>();
			string _sprite="3 scr_btn_not active_with icon";
			_sound.GetComponent<UISprite>().atlas.texture.name=_sprite;
			__selected.normalSprite=_sprite;				
			}
			
		}
		
	}
	

}
