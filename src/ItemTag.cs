/// <summary>
/// Tags on an Item. Equipped items sharing a tag replace each other. Values serialize as integers
/// in Unity assets, so append new tags at the end.
/// </summary>
public enum ItemTag
{
	MainHand,
	Bow,
	Arrow,
	Boat,
	JustCrafted
}
