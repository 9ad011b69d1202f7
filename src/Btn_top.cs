/*
 * Two-state toggle: each click swaps the normal sprite between the UIButton's pressed and disabled
 * sprites, and _onPress true means the next click shows the pressed look.
 */
using UnityEngine;

public class Btn_top : MonoBehaviour {
	public bool _onPress = true;
	void OnClick(){
		UISprite btn = GetComponent<UISprite>();
		if(_onPress){
			btn.GetComponent<UIButton>().normalSprite= btn.GetComponent<UIButton>().pressedSprite;
			_onPress = false;
		}else{
			btn.GetComponent<UIButton>().normalSprite= btn.GetComponent<UIButton>().disabledSprite;
			_onPress = true;
		}
	}
	void Start () {
	}
	void Update () {
	}
}
