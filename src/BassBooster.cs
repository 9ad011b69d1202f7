/*
 * Boosts bass in a stereo stream. Each channel passes through its own low-pass Filter, the
 * filtered part is added back scaled by _level and the sum is renormalised. The last bass
 * magnitude is kept for GetBassLevel.
 */
using UnityEngine;

public class BassBooster : SoundEffect {

	private float _level;
	private float _cutoff;

	private float filtered_sample_l;
	private float filtered_sample_r;

	private float bass_level;

	private Filter filter_l; // Left low-pass filter
	private Filter filter_r; // Right low-pass filter

	public BassBooster() {
		_level = 0.5f;
		_cutoff = 0.1f;
		
		filter_l = new Filter();
		filter_r = new Filter();
		filter_l.SetFilterMode(Filter.FilterMode.LowPass);
		filter_r.SetFilterMode(Filter.FilterMode.LowPass);
		filter_l.SetCutoff(_cutoff);
		filter_r.SetCutoff(_cutoff);
		filter_l.SetResonance(0);
		filter_r.SetResonance(0);
		
		bass_level = 0;
	}

	public override void NextSample(ref float sample_l, ref float sample_r) {
		if (effectEnabled) {
			filtered_sample_l = filter_l.Process(sample_l);
			filtered_sample_r = filter_r.Process(sample_r);

			UpdateBassLevel(filtered_sample_l, filtered_sample_r);

			// Result = 50% original + (0% - 300%) bass
			sample_l = (sample_l + _level * filtered_sample_l)/(_level/2.0f + 1);
			sample_r = (sample_r + _level * filtered_sample_r)/(_level/2.0f + 1);
		}
	}

	private void UpdateBassLevel(float bass_sample_l, float bass_sample_r) {
		// A slight approximation in that sqrt(l*l + r*r) is NOT sqrt(2) * (l + r)/2!
		bass_level = (Mathf.Abs(bass_sample_l) + Mathf.Abs(bass_sample_r))/2.0f;
	}

	public float GetBassLevel() {
		return Mathf.Clamp01(bass_level * Mathf.Sqrt(2) * (Mathf.Clamp(_level, 1f, 3f)));
	}

	public void SetLevel(float level) {
		// Exponential mapping: level 0 gives 0, level 0.5 gives exactly 1, and level 1 gives
		// 9/2.162 ≈ 4.16.
		_level = (Mathf.Pow(10f, level) - 1)/(Mathf.Pow(10f, 0.5f) - 1);
	}

	public void SetFrequency(float freq) {
		// Cutoff is freq/40 capped at 0.025, so any freq of 1 or more gives the same cutoff, and
		// negative input clamps to 0.
		_cutoff = Mathf.Clamp(freq/40.0f, 0.0f, 0.025f);
		filter_l.SetCutoff(_cutoff);
		filter_r.SetCutoff(_cutoff);
	}

}
