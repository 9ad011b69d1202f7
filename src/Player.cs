/*
 * Drives the AudioSource on this object for a list of tracks: loading, play and stop toggling,
 * seeking and deleting, with currentTime and totalTime tracking the loaded clip. Start and
 * DeleteTrack keep a PlayerPrefs value per test clip under "plist" plus its index. The open button
 * shows a file dialog, and the chosen path goes to a coroutine that assigns the decoded clip to
 * every AudioSource on ui_play. updateScrollView is raised to 1 by several paths and moved on to 2
 * by the next Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Player : MonoBehaviour
{
	public UIButton ui_play;
	public GameObject trackPrefab;

	[HideInInspector]
	public List<Track> tracks;

	[HideInInspector]
	public int trackIndex;

	public UIButton ui_open;
	public GameObject fileDialog_prefab;
	public GameObject dialog_root;
	public GameObject loadProgress_prefab;

	public UIGrid AllRound;

	bool playing;
	float currentTime;
	float totalTime;
	int updateScrollView;
	int tracksToAdd;
	public AudioClip[] test_clip;

	void Start ()
	{
		// Unset keys read as 0 and become 1; a 2 written by DeleteTrack is left as it is.
		for (int i=0; i<test_clip.Length;i++)
		{
			if (PlayerPrefs.GetInt ("plist" + i, 0) == 0) {//0 未设置
				PlayerPrefs.SetInt ("plist" + i, 1);
			}
		}

		if (ui_open) {
			EventDelegate.Add (ui_open.onClick, delegate() {
				// Index 1 is the second Btn_control_Click under AllRound; the dialog opens only
				// while its isOnClick is set.
				if (AllRound.GetComponentsInChildren<Btn_control_Click> () [1].isOnClick) {
					ShowOpenFileDialog ();
				}

			});
		}
		tracks = new List<Track> ();
		for (int i = 0; i < test_clip.Length; i++) {
			if (PlayerPrefs.GetInt ("plist" + i, 0) == 1) {
				updateScrollView = 1;
			}
		}
	}

	//获取需要删除的音频文件
	void DeleteTrack (Track track)
	{
		int count = 0;
		// Matches by the track's title text; the break stops at the first test clip of that name,
		// so only its key gets 2.
		for(int i = 0; i < test_clip.Length; i++)
		{
			Debug.Log (test_clip[i].name);
			if(track.ui_title.text == test_clip[i].name)
			{
				count++;
				Debug.Log (count);
				PlayerPrefs.SetInt ("plist"+i, 2);
				break;
			}

		}
		// The index is read before tracks.Remove, while the track is still listed. If it is the
		// loaded track, its clip and times are cleared and nothing stays selected.
		int index = tracks.IndexOf(track);
		if(index==trackIndex)
		{
			PlayPause();
			GetComponent<AudioSource>().clip = null;
			currentTime = totalTime = 0;
			trackIndex = -1;
		}

		Destroy(track.gameObject);
		tracks.Remove(track);
		// Keeps trackIndex on the same track after removal: with tracks A, B, C and trackIndex 2,
		// deleting A makes C index 1.
		if(index < trackIndex) trackIndex--;
		updateScrollView = 1;
	}

	void LoadTrack (Track track, bool play)
	{
		// A trackIndex of -1, set when the loaded track is deleted, skips the deselect.
		if(trackIndex >= 0 & trackIndex < tracks.Count) tracks[trackIndex].SetSelected(false);
		track.SetSelected(true);
		trackIndex = tracks.IndexOf(track);
		GetComponent<AudioSource>().clip = track.clip;
		currentTime = 0;
		totalTime = GetComponent<AudioSource>().clip.length;

		if(play)
			PlayPause();
	}

	void ShowOpenFileDialog ()
	{
		UIOpenFileDialog dialog = NGUITools.AddChild(dialog_root, fileDialog_prefab).GetComponent<UIOpenFileDialog>();
		EventDelegate.Add(dialog.onFileSelected, delegate() { 
			tracksToAdd=1;
			LoadAudioFile(dialog.filePath); });
	}

	void Update ()
	{
		if(GetComponent<AudioSource>().isPlaying)
		{
			currentTime = GetComponent<AudioSource>().time;
		}


		if(updateScrollView == 1)
		{
			updateScrollView++;
		}
	}

	public void PlayPause ()
	{

		if(!GetComponent<AudioSource>().clip) return;
		// Toggles: a playing source is stopped, an idle one is started at currentTime, which
		// Update keeps while playing.
		playing = !GetComponent<AudioSource>().isPlaying;

		if(playing)
		{
			GetComponent<AudioSource>().time = currentTime;
			GetComponent<AudioSource>().Play();
		}
		else
		{
			
			ui_play.SetState(UIButtonColor.State.Pressed, true);
			GetComponent<AudioSource>().Stop();
		}
		ui_play.normalSprite = playing ?"btn_play":"btn_play";
		
	}

	void SeekTo (float time)
	{
		// totalTime, taken from the loaded clip, bounds the seek.
		if(!GetComponent<AudioSource>().clip | time > totalTime) return;

		// Targets within 0.1 s of the current position are ignored.
		if(Mathf.Abs(time - GetComponent<AudioSource>().time) > 0.1f)
		{
			currentTime = time;
			GetComponent<AudioSource>().time = time;
		}
	}

	string TimeToString (float time)
	{
		// For 3725 s: hours 1, minutes 62 - 60 = 2, seconds 3725 - 120 - 3600 = 5, giving
		// "1:02:05"; 75 s gives "01:15".
		int hours =(int) (time / 3600);
		int minutes = (int)(time / 60) - (hours * 60);
		int seconds = (int)(time) - (minutes*60) - (hours*3600);

		string value = string.Empty;
		
		if(hours > 0)
			value += (hours+":");
		value += string.Format("{0:D2}:", minutes);
		value += string.Format("{0:D2}", seconds);

		return value;
	}

	public void LoadAudioFile(string path)
	{
		StartCoroutine(LoadAudioFileCoroutine(path));
	}

	IEnumerator LoadAudioFileCoroutine (string path)
	{
		// Three URL prefixes are tried in order, each only after the previous one returned an
		// error.
		WWW www = new WWW("file: //" + path);
		yield return www;
		if(www.error != null)
		{
			Debug.Log(www.error);
			www = new WWW("file://" + path);
			yield return www;
			if(www.error != null)
			{
				Debug.Log(www.error);
				www = new WWW("file:///" + path);
				yield return www;
				if(www.error != null){ 
				Debug.Log(www.error);}
			}
		}

		//Get clip type from extension (crude but should work)
		AudioType type;
		// The extension after the last dot is compared case-sensitively, so "song.MP3" becomes
		// UNKNOWN.
		switch(path.Substring(path.LastIndexOf(".") + 1))
		{ case "mp3": type = AudioType.MPEG; break;
		  case "wav": type = AudioType.WAV; break;
		  default :  type = AudioType.UNKNOWN; break;
		}
		if(www.error == null)
		{
			AudioClip clip = www.GetAudioClip(false, true, type);

			//Wait until loading is complete
			while(www.progress < 1)
			{
				if((int)(www.progress * 1000) % 10 == 0) yield return null;
			}

			if(www.progress == 1)
			{
				//Set clip name to file name (no path or extension)
				int start = path.LastIndexOf("/") + 1;
				// Drops the directory and the last four characters: "/music/song.mp3" has start 7
				// and length 15 - 4 - 7 = 4, giving "song".
				clip.name = path.Substring(start, path.Length - 4 - start);

				//add the clip to all AudioSources
				AudioSource[] all_audios = ui_play.GetComponents<AudioSource>();
				foreach(AudioSource all_audio in all_audios)
				{
					all_audio.clip = clip;
					Debug.Log (clip.name);
				}
				ui_play.GetComponent<Btn_soundbottom>()._isFile = true;

				// The dialog path sets tracksToAdd to 1, so only loads started elsewhere raise
				// updateScrollView here.
				if(tracksToAdd <= 0) updateScrollView = 1;
			}
		}
		else Debug.Log(www.error);
		
	}

	string CorrecTrackName( string name )
	{
	    // Removes the characters \ / : * ? ! " < > | and then turns each space into an underscore,
	    // so "my song?" becomes "my_song".
	    Regex regex = new Regex(@"[\\/:*?!""<>|]");
	    name = regex.Replace(name, string.Empty);
	    regex = new Regex(@" ");
	    return regex.Replace(name, "_");
	}
}
