/// <summary>
/// Tags on an Item. Equipped items sharing a tag replace each other, so the slot tags act as
/// equipment slots. Values serialize as integers in Unity assets, so append new tags at the end.
/// </summary>
public enum ItemTag
{
	MainHand,
	OffHand,
	Head,
	Body,
	Hands,
	Feet,
	Neck,
	Ring,
	Bow,
	Arrow,
	Boat,
	JustCrafted
}
