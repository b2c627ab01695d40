/// <summary>
/// Found on a WeightedObject or its children; receives the weight so far and returns the new one.
/// </summary>
public interface IWeightModifier
{
	float ModifyWeight(float weight);
}
