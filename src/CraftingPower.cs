using System;

/// <summary>
/// An amount of power of one kind, given by an ingredient or required by a crafting tree node.
/// </summary>
[Serializable]
public class CraftingPower
{
	public RecipeComponentTag tag;
	public int power;
}
