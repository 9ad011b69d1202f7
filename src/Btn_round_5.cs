using UnityEngine;

public class Btn_round_5 : MonoBehaviour {
	public UIGrid _allBtns;
	public GameObject _panelTop;
	public GameObject _panelCenter;
	public GameObject _panelBottom;
	public GameObject _panelDownLine;
	
	void OnClick(){
	// Добавляем пинель с настройками
		_panelDownLine.SetActive(true);
	// Отключаем все коллайдеры и закрываем активные панели
		Camera.main.GetComponent<EnabelCollayder>().EnButtons(false);
		// The settings line is shown while the top and bottom panels are hidden. The center panel
		// stays as it is.
		_panelBottom.SetActive(false);
		_panelTop.SetActive(false);	
	
	}
}
