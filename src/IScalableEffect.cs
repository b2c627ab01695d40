/// <summary>
/// An effect whose strength can be multiplied, as ScalableEffectModifier does.
/// </summary>
public interface IScalableEffect
{
	void ScaleEffect(float scalar);
}
