/*
 * When methodSlidall is called, the value of this object's UISlider, from 0 to 1, is copied to the
 * volume of all four audio sources.
 */
using UnityEngine;

public class allsound : MonoBehaviour {
	
	public AudioSource _muc1;
	public AudioSource _muc2;
	public AudioSource _muc3;
	public AudioSource _muc4;
	
	
	public void methodSlidall(){
		_muc1.volume = GetComponent<UISlider>().value;
		_muc2.volume = GetComponent<UISlider>().value;
		_muc3.volume = GetComponent<UISlider>().value;
		_muc4.volume = GetComponent<UISlider>().value;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
