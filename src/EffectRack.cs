/*
 * Runs a per-sample effects chain on the audio passing through this component. Start builds a
 * Delay and a Reverb from the inspector values and then sets ready. Update pushes the current
 * slider values into both each frame. OnAudioFilterRead, called on the audio thread, feeds each
 * stereo frame through the effects list in order and clamps the result.
 */
using UnityEngine;
using System.Collections.Generic;


public class EffectRack : MonoBehaviour {


	private Distortion distortion;
	public bool distortion_enabled;
	[Range(0.0f,1.0f)]
	public float dist_gain;
	[Range(0.0f,1.0f)]
	public float dist_tone;
	[Range(0.0f,1.0f)]
	public float dist_level;

	private Delay delay;
	public bool delay_enabled;
	[Range(0.0f,1.0f)]
	public float del_delay;
	[Range(0.0f,1.0f)]
	public float del_decay;
	[Range(0.0f,1.0f)]
	public float del_mix;
	private float delay_previous;


	private Reverb reverb;
	public bool reverb_enabled;
	[Range(0.0f,1.0f)]
	public float rev_decay;
	[Range(0.0f,1.0f)]
	public float rev_mix;

	private Equalizer eq;
	public bool eq_enabled;
	[Range(0.0f,1.0f)]
	public float eq_low;
	[Range(0.0f,1.0f)]
	public float eq_mid;
	[Range(0.0f,1.0f)]
	public float eq_high;

	private Compressor compressor;
	public bool compressor_enabled;
	[Range(0.0f,1.0f)]
	public float com_thresh;
	[Range(0.0f,1.0f)]
	public float com_rate;
	[Range(0.0f,1.0f)]
	public float com_gain;

	private List<SoundEffect> effects;
	
	[HideInInspector]
	public int sampleRate; // Holds the system's sampling rate
	[HideInInspector]
	public int bufferSize; // Buffer size of the DSP system
	[HideInInspector]
	public int numBuffers; // Number of buffers
	[HideInInspector]
	public bool ready; // Controls whether the DSP system has is correctly set up and is ready to process audio

	bool start = true;

	void Awake(){
		// Gets the sample rate and buffer size
		sampleRate = AudioSettings.outputSampleRate;
		AudioSettings.GetDSPBufferSize(out bufferSize, out numBuffers);
	}

	void Start () {
		effects = new List<SoundEffect>();

		// Both flags are forced on here regardless of the inspector; Update recomputes them each
		// frame from del_delay and rev_decay.
		delay_enabled = true;
		reverb_enabled = true;

		// DELAY
		delay = new Delay(1.0f);
		delay.SetDelay(del_delay);
		delay.SetDecay(del_decay);
		delay.SetMixLevel(del_mix);
		delay.effectEnabled = delay_enabled;
		effects.Add(delay);

		// REVERB
		reverb = new Reverb(8);
		reverb.SetDecay(rev_decay);
		reverb.SetMixLevel(rev_mix);
		reverb.effectEnabled = reverb_enabled;
		effects.Add(reverb);

		ready = true;
	}

	void Update () {


		// DELAY
		if(del_delay == 0)
			delay_enabled = false;
		else
			delay_enabled = true;

		// The delay is rebuilt with Reset only when its length actually changes; delay_previous
		// starts at 0, so a nonzero del_delay is applied and reset on the first Update.
		if(delay_previous != del_delay) {
			delay.SetDelay(del_delay);
			delay.Reset();
			delay_previous = del_delay;
		}

		// REVERB
		if(rev_decay == 0)
			reverb_enabled = false;
		else
			reverb_enabled = true;

		// Apply settings continuously
		delay.SetDecay(del_decay);
		delay.SetMixLevel(del_mix);
		if(delay.effectEnabled != delay_enabled)
			delay.effectEnabled = delay_enabled;

		reverb.SetDecay(rev_decay);
		reverb.SetMixLevel(rev_mix);
		if(reverb.effectEnabled != reverb_enabled)
			reverb.effectEnabled = reverb_enabled;

	}

	void OnApplicationPause(bool pauseStatus) {
		// The first pause callback is swallowed via start; after that, processing stops while
		// paused and resumes on unpause.
		if(start)
			start = false;
		else {
			ready = !pauseStatus;
			Debug.Log("Paused " + pauseStatus);
		}
	}

	void OnDestroy() {
		ready = false;
	}

	/// <summary>
	/// ready gates processing until Start has built the effects list and after OnDestroy.
	/// </summary>
	void OnAudioFilterRead(float[] data, int channels) {
		if(ready) {
			for(int i = 0; i < data.Length; i += channels) {
				// Only the first two channels of each interleaved frame pass through the effects.
				NextSample(ref data[i], ref data[i + 1]);
				// Clamping after the chain keeps stacked delay and reverb output within -1..1.
				data[i] = Mathf.Clamp(data[i], -1f, 1f);
				data[i + 1] = Mathf.Clamp(data[i + 1], -1f, 1f);
			}
		}

	}

	/// <summary>
	/// Effects run in list order, delay before reverb, each taking the previous output through the
	/// ref parameters.
	/// </summary>
	void NextSample(ref float sample_l, ref float sample_r) {

		for(int i=0; i<effects.Count; i++) {
			effects[i].NextSample(ref sample_l, ref sample_r);
		}

	}
}
