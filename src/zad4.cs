using UnityEngine;

public class zad4 : MonoBehaviour {
	void OnClick () {
        Debug.Log("))");
		// The scene is loaded by name, so "scene2" must be in the build settings.
		Application.LoadLevel ("scene2");
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
