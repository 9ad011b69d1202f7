/*
 * Plays the selected track. Each frame while a track is assigned, it turns the MoverCursor
 * position into mixer Freq and Gain values and sets the play button sprite by whether the track is
 * playing.
 */
using UnityEngine;

public class PlayTrack : MonoBehaviour {
	public AudioSource _audio;
	public UnityEngine.Audio.AudioMixerGroup mixer;
	public GameObject _KaffGraff;
	public GameObject _PowerGraff;
	public float _k_x;
	public float _k_y;
	void OnClick(){
		 _audio.Play() ;
	}

	void GetCoordinatGraff (float k_x, float k_y){
		// Only sound buttons with _isGraf get the cursor values; all others get a fixed Freq of
		// 8000 and Gain of 1.
		if(GameObject.Find("Grid_bottom").GetComponentsInChildren<Btn_soundbottom>()[_PowerGraff.GetComponent<PowerTrack>()._index-1]._isGraf){
			mixer.audioMixer.SetFloat( "Freq", k_x);
			mixer.audioMixer.SetFloat( "Gain", k_y);
		}else{
			mixer.audioMixer.SetFloat( "Freq", 8000);
			mixer.audioMixer.SetFloat( "Gain", 1);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(_audio!= null){
			// A cursor at the centre gives Freq 8000 and Gain 1.5, and the top-right corner gives
			// 16000 and 3.
			_k_x = _KaffGraff.GetComponent<MoverCursor>().k_x*16000;
			_k_y = _KaffGraff.GetComponent<MoverCursor>().k_y*3;
			if(_audio.isPlaying){
				GetCoordinatGraff( _k_x,_k_y);
				GetComponent<UIButton>().normalSprite = "5 scr_play btn";
			}else{
				GetCoordinatGraff( _k_x,_k_y);
				GetComponent<UIButton>().normalSprite = "12 scr_btn play";
			}
		}
	}
}
