/*
 * Records the audio listener's output between StartRecording and StopRecording into one list of
 * floats, then builds a two-channel clip from it and passes it to the SaveRecFiile component on
 * the same object. Awake sets the output sample rate that the clip is later created with.
 * OnAudioFilterRead runs on the audio thread and appends each block while recOutput is set,
 * sharing bufferLock with StopRecording.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public class AudioListenerRecorder : MonoBehaviour {
  bool recOutput = false;
  int outputRate = 44100;
  AudioClip record;
  public GameObject Play; 
  int bufferSize;
  int numBuffers;
  List<float> buffer;
  readonly object bufferLock = new object ();
  public AudioSource _fileSave;
  void Awake () {
    AudioSettings.outputSampleRate = outputRate;
  }

  void Start () {
    AudioSettings.GetDSPBufferSize (out bufferSize, out numBuffers);
  }

  public void StartRecording () {
    buffer = new List<float> ();
    recOutput = true;
  }

  public void StopRecording () {
    if (recOutput) {
      // Taken with the audio thread's lock, so no block is added while the buffer is copied or after.
      lock (bufferLock) recOutput = false;
      // The samples are interleaved over two channels, so frames are half the float count: 88200
      // floats give 44100 frames, one second at 44100 Hz.
      record = AudioClip.Create ("recorded", buffer.Count / 2, 2, outputRate, false, false);
      record.SetData (buffer.ToArray (), 0);
      SaveRecord ();
      record = null;
      buffer = null;
      Resources.UnloadUnusedAssets ();
    }
  }

  void SaveRecord () {
    var save = GetComponent<SaveRecFiile> ();
    if (record != null) {
      save.SaveCurrentTrack (record);
    }
  }

  /// <summary>
  /// data holds one block of interleaved samples, appended in arrival order so the list stays a
  /// continuous stream.
  /// </summary>
  void OnAudioFilterRead (float [] data, int channels) {
    lock (bufferLock) {
      if (recOutput) {
        foreach (var f in data) {
          buffer.Add (f);
        }
      }
    }
  }
}
