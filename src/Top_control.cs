using UnityEngine;

public class Top_control : MonoBehaviour {

	/// <summary>
	/// Always returns an empty string.
	/// </summary>
	public string GetCotrol(){
		return string.Empty;
	}
	public void BtnControlOff(){

	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
