/*
 * Toggles _isGraf on the Grid_bottom sound button at 1-based _index, which Btn_soundbottom sets,
 * and mirrors that flag on its own power sprite.
 */
using UnityEngine;

public class PowerTrack : MonoBehaviour {
	public GameObject _playTrack;
	public int _index;
	void OnClick(){
		if(GameObject.Find("Grid_bottom").GetComponentsInChildren<Btn_soundbottom>()[_index-1]._isGraf){
			GetComponent<UIButton>().normalSprite = "btn_power";
			GameObject.Find("Grid_bottom").GetComponentsInChildren<Btn_soundbottom>()[_index-1]._isGraf = false;
		}else{
			GetComponent<UIButton>().normalSprite = "btn_power active";
			GameObject.Find("Grid_bottom").GetComponentsInChildren<Btn_soundbottom>()[_index-1]._isGraf = true;
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
