/// <summary>
/// How CompareHelper compares a value with a threshold: value &lt; threshold, value &gt; threshold,
/// and so on.
/// </summary>
public enum CompareType
{
	Less,
	Greater,
	Equal,
	LessEqual,
	GreaterEqual
}
