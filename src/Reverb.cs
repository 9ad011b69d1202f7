using UnityEngine;

/// <summary>
/// A Schroeder reverb of each channel: parallel feedback comb filters of different lengths (with a
/// little damping in the loop), then two all-pass filters in series. The output is
/// (1 - mix) × input + mix × reverb, so mix 0 leaves the signal as it was.
/// </summary>
public class Reverb : SoundEffect {

	// Lengths in samples at 44100 Hz; the right channel's are a little longer for stereo width.
	private static readonly int[] combTuning = { 1116, 1188, 1277, 1356, 1422, 1491, 1557, 1617 };
	private static readonly int[] allPassTuning = { 556, 441 };
	private const int stereoSpread = 23;
	private const int extraCombStep = 71; // Length step of the combs past the table
	private const float maxFeedback = 0.98f;
	private const float damping = 0.2f;
	private const float allPassFeedback = 0.5f;
	private const float inputGain = 0.36f; // Shared among the combs

	private Comb[] combs_l;
	private Comb[] combs_r;
	private AllPass[] allPasses_l;
	private AllPass[] allPasses_r;

	private float combGain;
	private float feedback;
	private float mix;

	public Reverb(int combs) {
		combs = System.Math.Max(1, combs);
		combGain = inputGain / combs;

		combs_l = new Comb[combs];
		combs_r = new Comb[combs];
		for (int i = 0; i < combs; i++) {
			int length = CombLength(i);
			combs_l[i] = new Comb(Scale(length));
			combs_r[i] = new Comb(Scale(length + stereoSpread));
		}

		allPasses_l = new AllPass[allPassTuning.Length];
		allPasses_r = new AllPass[allPassTuning.Length];
		for (int i = 0; i < allPassTuning.Length; i++) {
			allPasses_l[i] = new AllPass(Scale(allPassTuning[i]));
			allPasses_r[i] = new AllPass(Scale(allPassTuning[i] + stereoSpread));
		}
	}

	/// <summary>
	/// Feedback of the combs: the decay 0..1, kept below 1 (at most 0.98).
	/// </summary>
	public void SetDecay(float decay) {
		feedback = Mathf.Clamp(decay, 0f, maxFeedback);
	}

	public void SetMixLevel(float value) {
		mix = Mathf.Clamp01(value);
	}

	public override void NextSample(ref float sample_l, ref float sample_r) {
		if (!effectEnabled)
			return;

		float wet_l = Process(sample_l, combs_l, allPasses_l);
		float wet_r = Process(sample_r, combs_r, allPasses_r);

		sample_l = (1f - mix) * sample_l + mix * wet_l;
		sample_r = (1f - mix) * sample_r + mix * wet_r;
	}

	private float Process(float input, Comb[] combs, AllPass[] allPasses) {
		float combInput = input * combGain;
		float output = 0f;
		for (int i = 0; i < combs.Length; i++)
			output += combs[i].Process(combInput, feedback);
		for (int i = 0; i < allPasses.Length; i++)
			output = allPasses[i].Process(output);
		return output;
	}

	private static int CombLength(int index) {
		if (index < combTuning.Length)
			return combTuning[index];
		return combTuning[combTuning.Length - 1] + extraCombStep * (index - combTuning.Length + 1);
	}

	private static int Scale(int length) {
		return System.Math.Max(1, Mathf.RoundToInt(length * AudioSettings.outputSampleRate / 44100f));
	}

	/// <summary>
	/// Feedback comb filter with a one-pole low-pass in its loop.
	/// </summary>
	private class Comb {
		private float[] buffer;
		private int index;
		private float store;

		public Comb(int length) {
			buffer = new float[length];
		}

		public float Process(float input, float feedback) {
			float output = buffer[index];
			store = output * (1f - damping) + store * damping;
			// Flushes values too small to hear, which would slow the arithmetic down as the tail fades.
			if (store > -1e-20f && store < 1e-20f)
				store = 0f;
			buffer[index] = input + store * feedback;
			index++;
			if (index >= buffer.Length)
				index = 0;
			return output;
		}
	}

	/// <summary>
	/// Schroeder all-pass filter: spreads the echoes without colouring the sound.
	/// </summary>
	private class AllPass {
		private float[] buffer;
		private int index;

		public AllPass(int length) {
			buffer = new float[length];
		}

		public float Process(float input) {
			float delayed = buffer[index];
			float output = delayed - allPassFeedback * input;
			buffer[index] = input + delayed * allPassFeedback;
			index++;
			if (index >= buffer.Length)
				index = 0;
			return output;
		}
	}
}
