/*
 * Puts the slider at default_value shortly after start and again on a double click.
 */
using UnityEngine;

public class UISliderDefaultPosition : MonoBehaviour {

	public UISlider slider;
	public float default_value = 0.5f;
	
	// Use this for initialization
	void Start () {
		// Starting 0.1 off makes the later reset a real change.
		slider.value = default_value + 0.1f;
		Invoke("SetDefault", 0.1f);
	}
	
	void SetDefault()
	{
		slider.value = default_value;
		Debug.Log("Setting default value" + default_value);
	}
	
	void OnDoubleClick()
	{
		slider.value = default_value;
	}
}
