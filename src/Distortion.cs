/// <summary>
/// EffectRack only declares a field of this effect; it has no behaviour of its own.
/// </summary>
public class Distortion {
}
