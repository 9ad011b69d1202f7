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
	/// Ends the microphone and saves the samples recorded so far, in the microphone's channels.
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

		AudioClip clip = AudioClip.Create("microphone", length, source.channels, source.frequency, false, false);
		clip.SetData(recorded, 0);

		GetComponent<SaveRecFiile>().SaveCurrentTrack(clip);
	}
}
