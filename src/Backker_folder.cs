/*
 * Closes the folder view and returns to the main screen. It re-enables buttons through the
 * camera's EnabelCollayder, shows both panels and refreshes the round folder button from the grid.
 * It then hides the folder view and reskins the grid buttons.
 */
using UnityEngine;

public class Backker_folder : MonoBehaviour {
	public GameObject _PanelTop;
	public GameObject _PanelBottom;
	public GameObject _Folder;
	public GameObject _round_2_Folder;
	public UIGrid _AllBtn;
	void OnClick(){
		BackerFolder();
	}
	public void BackerFolder(){
		Camera.main.GetComponent<EnabelCollayder>().EnButtons(true);
		_PanelTop.SetActive(true);
		_round_2_Folder.GetComponent<Btn_round_2>().UpdateFolderBtn(_AllBtn);
		_PanelBottom.SetActive(true);
		_Folder.SetActive(false);
		// Buttons with _isFile set get the folder icon sprite, and every other button falls back
		// to the inactive sprite.
		foreach (var obj in _AllBtn.GetComponentsInChildren<Btn_soundbottom>()) {
			if(obj._isFile){
				obj.GetComponent<UIButton>().normalSprite = "9 scr_btn music_with ic folder";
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
