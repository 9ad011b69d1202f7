using UnityEngine;

/// <summary>
/// No behaviour yet; this is an empty MonoBehaviour.
/// </summary>
public class TrackList : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
