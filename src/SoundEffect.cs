/// <summary>
/// Base of the sound effects that EffectRack runs on each stereo sample of the output.
/// </summary>
public abstract class SoundEffect {

	public bool effectEnabled = true;

	public abstract void NextSample(ref float sample_l, ref float sample_r);
}
