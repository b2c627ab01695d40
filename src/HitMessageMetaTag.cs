/// <summary>
/// Marks on a hit that are not damage, such as a critical hit.
/// </summary>
public enum HitMessageMetaTag
{
	Critical
}
