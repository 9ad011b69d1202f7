/*
 * Each click toggles a pressed state, switching the label between two fixed texts and the sprite
 * between white and grey.
 */
using UnityEngine;

public class BtnCode : MonoBehaviour {
	
	public GameObject _lable;
	/// <summary>
	/// Because it is static, every BtnCode instance shares this state.
	/// </summary>
	static bool _isPress = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
       UILabel label = _lable.GetComponent<UILabel>();
       UISprite _btn = GetComponent<UISprite>(); 
        if(_isPress == true){
            label.text ="Кнопка не нажата";
            _btn.color = Color.white;
            _isPress = false;
        }else{
            label.text ="Кнопка нажата";
            _btn.color = Color.grey;
            _isPress = true;
        }
    }
	
}
