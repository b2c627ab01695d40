/// <summary>
/// Item sets counted by ItemSetMaster. Values serialize as integers in Unity assets, so append new
/// sets at the end.
/// </summary>
public enum ItemSetEnum
{
	None,
	Pelt,
	MonsterHide,
	Ironite,
	Silver,
	Pirate
}
