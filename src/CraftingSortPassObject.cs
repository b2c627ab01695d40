/// <summary>
/// What CraftingRecipe sorts: an ingredient carries only its craftingItem, a bucket only its
/// craftingRecipeComponent.
/// </summary>
public class CraftingSortPassObject
{
	public CraftingItem craftingItem;
	public CraftingRecipeComponent craftingRecipeComponent;

	public CraftingSortPassObject(CraftingItem craftingItem, CraftingRecipeComponent craftingRecipeComponent)
	{
		this.craftingItem = craftingItem;
		this.craftingRecipeComponent = craftingRecipeComponent;
	}
}
