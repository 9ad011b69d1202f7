/*
 * Each click toggles this object's audio source and tints the sprite on _btn4, grey while playing
 * and white when stopped. The flag is static, so all instances share it.
 */
using UnityEngine;

public class Zad2Btn4 : MonoBehaviour {
	
	public GameObject _btn4;
	
	static bool _isPress = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        UISprite _btn = _btn4.GetComponent<UISprite>();
        if(_isPress == true){
            
            _btn.color = Color.white;
            _isPress = false;
            GetComponent<AudioSource>().Stop();
        }else{
            
            _btn.color = Color.grey;
            _isPress = true;
            GetComponent<AudioSource>().Play();
        }
    }
	
}
