using UnityEngine;

/// <summary>
/// A stereo echo. Each channel has a circular line of maxSeconds of samples; the sample read back is
/// the one written delay samples earlier, it goes back into the line times the decay, and the output
/// is (1 - mix) × input + mix × echo, so mix 0 leaves the signal as it was.
/// </summary>
public class Delay : SoundEffect {

	private float[] line_l;
	private float[] line_r;
	private int position; // Where the next sample is written

	private int delaySamples;
	private float decay;
	private float mix;

	public Delay(float maxSeconds) {
		int length = System.Math.Max(1, Mathf.RoundToInt(maxSeconds * AudioSettings.outputSampleRate));
		line_l = new float[length];
		line_r = new float[length];
		delaySamples = length;
	}

	/// <summary>
	/// Echo time as a part 0..1 of the line: round(delay × line length) samples, at least one.
	/// </summary>
	public void SetDelay(float delay) {
		delaySamples = Mathf.Clamp(Mathf.RoundToInt(Mathf.Clamp01(delay) * line_l.Length), 1, line_l.Length);
	}

	public void SetDecay(float value) {
		decay = Mathf.Clamp01(value);
	}

	public void SetMixLevel(float value) {
		mix = Mathf.Clamp01(value);
	}

	public void Reset() {
		System.Array.Clear(line_l, 0, line_l.Length);
		System.Array.Clear(line_r, 0, line_r.Length);
		position = 0;
	}

	public override void NextSample(ref float sample_l, ref float sample_r) {
		if (!effectEnabled)
			return;

		// Read before writing, so a delay of the whole line reads the oldest sample.
		int read = position - delaySamples;
		if (read < 0)
			read += line_l.Length;

		float echo_l = line_l[read];
		float echo_r = line_r[read];

		line_l[position] = sample_l + echo_l * decay;
		line_r[position] = sample_r + echo_r * decay;

		position++;
		if (position >= line_l.Length)
			position = 0;

		sample_l = (1f - mix) * sample_l + mix * echo_l;
		sample_r = (1f - mix) * sample_r + mix * echo_r;
	}
}
