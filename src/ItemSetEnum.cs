/// <summary>
/// Item sets counted by ItemSetMaster; the sets themselves are named in the item data. Values
/// serialize as integers in Unity assets, so append new sets at the end.
/// </summary>
public enum ItemSetEnum
{
	None,
	Set1,
	Set2,
	Set3
}
