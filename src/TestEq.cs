using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Holds a mixer group assigned in the Inspector for this object.
/// </summary>
public class TestEq : MonoBehaviour 
{
	public AudioMixerGroup mixer;
	
	// Use this for initialization
	void Start () {
	}
}
