/*
 * Each click toggles this object's audio source, tinting the sprite grey and playing, or white and
 * stopping. The flag is static, so all instances share it.
 */
using UnityEngine;

public class Zad2Btn2 : MonoBehaviour {
	
	static bool _isPress = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        UISprite _btn = GetComponent<UISprite>(); 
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
