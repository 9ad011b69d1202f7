/*
 * On click, closes the graph view and returns to the main screen, in the same way as
 * Backker_folder. It also stops playback through Btn_control1.musicStop and reskins the grid
 * buttons by their _isGraf flag.
 */
using UnityEngine;

public class Backker_graff : MonoBehaviour {
	public GameObject _PanelTop;
	public GameObject _PanelBottom;
	public GameObject _Graffick;
	public GameObject _Cotnrol;
	public GameObject _round_1_Graff;
	public UIGrid _AllBtn;
	void OnClick(){
		Debug.Log("123");
		Camera.main.GetComponent<EnabelCollayder>().EnButtons(true);
		_PanelTop.SetActive(true);
		_round_1_Graff.GetComponent<Btn_round_1>().UpdateGraffBtn(_AllBtn);
		_PanelBottom.SetActive(true);
		_Graffick.SetActive(false);
		_Cotnrol.GetComponent<Btn_control1>().musicStop();
		// _isGraf is toggled by PowerTrack, so buttons switched on in the graph view show the
		// graph icon here and all others show the inactive sprite.
		foreach (var obj in _AllBtn.GetComponentsInChildren<Btn_soundbottom>()) {
			if(obj._isGraf){
				obj.GetComponent<UIButton>().normalSprite = "11 scr_btn music_with ic woobles";
			}else{
				obj.GetComponent<UIButton>().normalSprite = "btn_not active";
			}
		}
	}
	void Start () {
	}
	void Update () {
	}
}
