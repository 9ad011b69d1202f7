/*
 * Only logs the volume of the AudioSource on _soundGrid when methodSound is called.
 */
using UnityEngine;

public class PanelBottom : MonoBehaviour {
	public GameObject _soundGrid;

	public void methodSound () {
		Debug.Log(_soundGrid.GetComponent<AudioSource>().volume);
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
