using UnityEngine;

/// <summary>
/// Shows a recipe's icon and title; with no recipe it shows nothing.
/// </summary>
public class CraftingRecipeIcon : GUIObject
{
	CraftingRecipe _associatedRecipe;

	public CraftingRecipe associatedRecipe
	{
		get { return _associatedRecipe; }
		set
		{
			_associatedRecipe = value;
			if(value)
			{
				appearance.texture = value.icon;
				text.text = value.title;
			}
			else
			{
				appearance.texture = null;
				text.text = string.Empty;
			}
		}
	}
}
