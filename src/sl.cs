using UnityEngine;

public class sl : MonoBehaviour {
	
	public AudioSource _sound;
	
	/// <summary>
	/// Reads the UISlider on this object; the volume follows its value.
	/// </summary>
	public void methodSlid () {
		// 0 - ноль громкости
        // 1 - 100% громкости
        _sound.volume = GetComponent<UISlider>().value;
	}
	
	
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
