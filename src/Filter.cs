using UnityEngine;

/// <summary>
/// A two-pole resonant filter of one channel: two one-pole stages in series, the band-pass part fed
/// back for resonance (feedback = q + q/(1 - f)). The cutoff 0..1 is the coefficient of each stage,
/// capped below 1 so the feedback never divides by zero.
/// </summary>
public class Filter {

	public enum FilterMode {
		LowPass,
		HighPass,
		BandPass
	}

	private const float maxCutoff = 0.99f;

	private FilterMode mode = FilterMode.LowPass;
	private float cutoff = maxCutoff;
	private float resonance;
	private float feedback;

	private float buf0; // Output of the first stage
	private float buf1; // Output of the second stage

	public void SetFilterMode(FilterMode filterMode) {
		mode = filterMode;
	}

	public void SetCutoff(float value) {
		cutoff = Mathf.Clamp(value, 0f, maxCutoff);
		UpdateFeedback();
	}

	public void SetResonance(float value) {
		resonance = Mathf.Clamp01(value);
		UpdateFeedback();
	}

	public float Process(float input) {
		buf0 += cutoff * (input - buf0 + feedback * (buf0 - buf1));
		buf1 += cutoff * (buf0 - buf1);

		switch (mode) {
		case FilterMode.HighPass:
			return input - buf0;
		case FilterMode.BandPass:
			return buf0 - buf1;
		default:
			return buf1;
		}
	}

	private void UpdateFeedback() {
		feedback = resonance + resonance / (1f - cutoff);
	}
}
