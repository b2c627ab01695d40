/// <summary>
/// Kinds of prefab that can be saved; Campfire is zero, the default value.
/// </summary>
public enum SavablePrefabs
{
	Campfire,
	PlayerFlag,
	RepairedWavecutter
}
