/*
 * Toggles audio recording on each click. Starting swaps the button sprite and schedules an
 * automatic stop, and stopping shows the saved file path with an alternating fade.
 */
using UnityEngine;

public class Btn_control_6 : MonoBehaviour {	
	
	public GameObject _Recording;
	public bool _isRecSound=false;
	public GameObject _InfoSaveFile;
	public GameObject _SaveFileCamera;
	bool alfa=true;
	
	void OnClick(){ 
		
	if(_isRecSound==false){
		_isRecSound=true;
		RecOn();
		// Invoke takes seconds, so a recording left running stops itself after two minutes.
		Invoke("RecOff",120);
	}else{
		_isRecSound=false;
		RecOff();
		// Cancels the pending timed stop so it cannot end a later recording early.
		CancelInvoke("RecOff");
	}
	}
	

	void RecOff(){
		_isRecSound=false;
		AudioListenerRecorder _AudioRecord=_Recording.GetComponent<AudioListenerRecorder>();
		GetComponent<UIButton>().normalSprite="2 scr_row active";
		
		_AudioRecord.StopRecording();
		string _path=_SaveFileCamera.GetComponent<SaveRecFiile>().path;
		
		if( !string.IsNullOrEmpty(_path)){
		_InfoSaveFile.GetComponentInChildren<UILabel>().text=_path;
		AlfaT();
		}
		
			
	}
	void RecOn(){
		AudioListenerRecorder _AudioRecord=_Recording.GetComponent<AudioListenerRecorder>();
		GetComponent<UIButton>().normalSprite="3 scr_active_rec";
		_AudioRecord.StartRecording();
	}
	
	void AlfaT(){
	
		if(alfa==true){
		_InfoSaveFile.GetComponent<TweenAlpha>().PlayForward();
		alfa=false;
		}else{
		_InfoSaveFile.GetComponent<TweenAlpha>().PlayReverse();
		alfa=true;
		}
	}
}
