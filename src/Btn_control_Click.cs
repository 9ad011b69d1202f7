using UnityEngine;

public class Btn_control_Click : MonoBehaviour {
	public bool isOnClick=false;
	public UIGrid allControl;
	public UIGrid allBtns;
	void OnClick(){
		// Отключаем все коллайдеры
		Camera.main.GetComponent<EnabelCollayder>().EnPlayrBtns(false);
		//Включаем только нажатый
		Camera.main.GetComponent<EnabelCollayder>().EnCollayder();
		
	UISprite _myBtn=GetComponent<UISprite>();
	bool wasOnClick=isOnClick;
	
	// Every control button in allControl is reset to its disabled sprite before this one's sprite
	// is set; a click on the button that was on turns it off.
	foreach(Btn_control_Click _control in allControl.GetComponentsInChildren<Btn_control_Click>()){
		_control.isOnClick=false;
		_control.GetComponent<UIButton>().normalSprite=_control.GetComponent<UIButton>().disabledSprite;
		
	}
		if(!wasOnClick){
		_myBtn.GetComponent<UIButton>().normalSprite=_myBtn.GetComponent<UIButton>().pressedSprite;
		isOnClick=true;
		}else{
		_myBtn.GetComponent<UIButton>().normalSprite=_myBtn.GetComponent<UIButton>().disabledSprite;
		isOnClick=false;
		}
	// After any mode change, every pad in allBtns gets _onPress set to true.
	foreach(Btn_soundbottom _okBtn in allBtns.GetComponentsInChildren<Btn_soundbottom>()){
		_okBtn._onPress=true;
		}
	
		
	}
	

}
