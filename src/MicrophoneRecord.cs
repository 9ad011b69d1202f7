using UnityEngine;

/// <summary>
/// Records the microphone while the pads ask for it and saves what was recorded through SaveRecFiile
/// on the same object. The microphone is started once; further starts while recording are ignored.
/// </summary>
public class MicrophoneRecord : MonoBehaviour {

	private const int maxSeconds = 120;

	private AudioClip recording;

	public void StartRecording() {
		if (recording != null)
			return;

		recording = Microphone.Start(null, false, maxSeconds, AudioSettings.outputSampleRate);
	}

	/// <summary>
	/// Ends the microphone and saves the samples recorded so far, as stereo (each sample on both
	/// channels), since the WAV header SaveRecFiile writes is always stereo.
	/// </summary>
	public void StopRecording() {
		if (recording == null)
			return;

		int length = Microphone.GetPosition(null);
		Microphone.End(null);

		AudioClip source = recording;
		recording = null;

		if (length <= 0)
			return;

		float[] recorded = new float[length * source.channels];
		source.GetData(recorded, 0);

		float[] stereo = new float[length * 2];
		for (int i = 0; i < length; i++) {
			stereo[2 * i] = recorded[i * source.channels];
			stereo[2 * i + 1] = recorded[i * source.channels + (source.channels > 1 ? 1 : 0)];
		}

		AudioClip clip = AudioClip.Create("microphone", length, 2, source.frequency, false, false);
		clip.SetData(stereo, 0);

		GetComponent<SaveRecFiile>().SaveCurrentTrack(clip);
	}
}
