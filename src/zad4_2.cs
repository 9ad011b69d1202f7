using UnityEngine;

public class zad4_2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	void OnClick () {
        // The scene is loaded by name, so "scene1" must be in the build settings.
        Application.LoadLevel ("scene1");
    }
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
