/// <summary>
/// Five addon kinds, implicitly numbered zero to four in declaration order.
/// </summary>
public enum AddonType
{
	Normal,
	Modifier,
	IndependentCondition,
	DependentCondition,
	IterationCondition,
}
