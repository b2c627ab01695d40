/*
 * Crafting window that lists the recipes matching the items in its input container and crafts the
 * selected one over time. Each change to the input container rebuilds the list of valid recipes
 * and refreshes the preview. The arrow buttons step through that list, and the craft button starts
 * a timed coroutine or, while one is running, cancels it. When the timer completes, the recipe
 * takes items from the input container and puts its results in resultItemContainer. While the
 * window is open, the input container is the inventory's temporary transfer target; on close that
 * target is cleared and the items go back to the inventory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCraftingWindow : LootWindowGUI
{
	public AudioClip craftCompleteSound;
	public AudioClip craftStartSound;
	public ItemContainer itemContainer;
	public ItemContainer resultItemContainer;
	public RecipeBook recipeBook;
	public CraftingRecipeIcon PreviewIcon;
	public GUIButton craftButton;
	public GUIButton leftArrowButton;
	public GUIButton rightArrowButton;
	public GUIProgressBar progressBar;
	public GUIObject recipeCountLabel;
	List<CraftingRecipe> _validRecipes;
	int recipeSelctionIndex;
	bool crafting = false;
	
	public static PlayerCraftingWindow instance;
	
	public void OnCraftButtonPressed()
	{
		if(crafting)
		{
			StopCrafting();
		}
		else
		{
			if(_validRecipes == null)
			{
				return;
			}
			
			if(recipeSelctionIndex < _validRecipes.Count)
			{
				// Started by name so that StopCrafting can cancel it with StopCoroutine using the
				// same name.
				StartCoroutine("StartCraftingTimer");
			}
		}
	}
	
	public CraftingRecipe FindMatchingRecipe()
	{
		List<CraftingItem> items = itemContainer.GetCraftingItems();
		return recipeBook.FindMatchingRecipe(items);
	}
	
	public void OnUpdateContainer()
	{
		_validRecipes = recipeBook.FindMatchingRecipes(itemContainer.GetCraftingItems());
		UpdatePreviewIcon();
	}

	public void OnLeftArrowPressed()
	{
		recipeSelctionIndex--;
		UpdatePreviewIcon();
	}
	
	public void OnRightArrowPressed()
	{
		recipeSelctionIndex++;
		UpdatePreviewIcon();
	}
	
	public void StopCrafting()
	{
		crafting = false;
		StopCoroutine("StartCraftingTimer");
		progressBar.percent = 0;
	}
	
	protected override void Start()
	{		
		base.Start();
		
		itemContainer.onUpdateContainer.Register(OnUpdateContainer);
		leftArrowButton.onPressedObserver.Register(OnLeftArrowPressed);
		rightArrowButton.onPressedObserver.Register(OnRightArrowPressed);
		craftButton.onPressedObserver.Register(OnCraftButtonPressed);
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		instance = this;
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		Inventory.instance.SetTempTransferContainer(itemContainer);
	}
	
	protected override void OnClose()
	{
		base.OnClose();
		Inventory.instance.SetTempTransferContainer(null);
		TransferItemsToInventory();
	}
	
	IEnumerator StartCraftingTimer()
	{
		crafting = true;
		if(craftStartSound)
		{
			SoundMaster.PlayQuick(craftStartSound);
		}
		
		CraftingRecipe recipe = _validRecipes[recipeSelctionIndex];
		float craftDuration = recipe.craftTime;
		float timeStarted = Time.time;
	
		float percent = 0;
		
		while(percent < 1)
		{
			progressBar.percent = percent;
			// Percent is elapsed time divided by craftTime: with craftTime 4, one second in gives
			// 0.25, and the loop ends once four seconds have passed.
			percent = (Time.time - timeStarted) / craftDuration;
			yield return null;
		}
		
		progressBar.percent = 0;
		
		recipe.Craft(itemContainer, resultItemContainer);
		
		if(craftCompleteSound)
		{
			SoundMaster.PlayQuick(craftCompleteSound);
		}
		crafting = false;
		
		OnUpdateContainer();
	}

	void UpdatePreviewIcon()
	{
		if(_validRecipes == null || _validRecipes.Count == 0)
		{
			recipeCountLabel.text.text = string.Empty;
			PreviewIcon.associatedRecipe = null;
			return;
		}
		
		// Wraps the selection in both directions: with 3 recipes, stepping left from 0 gives index
		// 2 and a label of 3/3, and stepping right from 2 gives index 0.
		if(recipeSelctionIndex >= _validRecipes.Count)	{ recipeSelctionIndex = 0; }
		else if(recipeSelctionIndex < 0)				{ recipeSelctionIndex = _validRecipes.Count - 1; }

		PreviewIcon.associatedRecipe = _validRecipes[recipeSelctionIndex];
		recipeCountLabel.text.text = (recipeSelctionIndex + 1) + "/" + _validRecipes.Count;
	}
}
