/*
 * On click, disables the Player component on every sound button that has one; buttons without a
 * Player are skipped.
 */
using UnityEngine;

public class Btn_round_6 : MonoBehaviour {
	public UILabel _positionTxt;
	public GameObject _method;
	public UIGrid _allBtns;
	void OnClick(){
		foreach(Btn_soundbottom _sound in _allBtns.GetComponentsInChildren<Btn_soundbottom>())
			if(_sound.transform.GetComponent<Player>()){
				if(_sound.transform.GetComponent<Player>().enabled==true)
				_sound.transform.GetComponent<Player>().enabled=false;
			}
	}
}
