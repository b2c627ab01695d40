using System.Linq;
using UnityEngine;
using Xunit;

// The rules under the item jobs: CraftingSort's matching as CraftingRecipe uses it, and
// WeightedSelector's choice as Lootable uses it.
public class ItemRuleTests : EngineTest
{
	CraftingItemContainer bench;
	ItemContainer results;

	static Item MakeItem(string title, int id, int maxStack)
	{
		var item = new GameObject(title).AddComponent<Item>();
		item.title = title;
		item.id = id;
		item.maxStackSize = maxStack;
		return item;
	}

	// An ingredient on the crafting bench, counting as tag, with the given power of that tag.
	Item Ingredient(string title, int id, int stack, RecipeComponentTag tag, int power = 0)
	{
		var item = MakeItem(title, id, 10);
		item.stackSize = stack;
		var crafting = item.gameObject.AddComponent<CraftingItem>();
		crafting.componentTags.tags.Add(tag);
		crafting.craftingPowers.Add(new CraftingPower { tag = tag, power = power });
		bench.AddItem(item);
		return item;
	}

	static CraftingRecipeComponent Slot(int count, bool optional, params RecipeComponentTag[] tags)
	{
		var slot = new CraftingRecipeComponent { count = count, isOptional = optional };
		slot.tags.AddRange(tags);
		return slot;
	}

	// A sword recipe: one wood-or-metal, two metal, optional oil. Metal power 2 makes it an
	// "Iron Sword"; metal power 3 would add "of Might".
	CraftingRecipe SwordRecipe()
	{
		var gui = new GameObject("GUIMaster").AddComponent<GUIMaster>();
		gui.infoGUI = new GameObject("Info Text").AddComponent<GUIObject>();
		bench = new GameObject("Bench").AddComponent<CraftingItemContainer>();
		results = new GameObject("Inventory").AddComponent<ItemContainer>();

		var recipe = new GameObject("Sword Recipe").AddComponent<CraftingRecipe>();
		recipe.recipeComponents.Add(Slot(1, false, RecipeComponentTag.Wood, RecipeComponentTag.Metal));
		recipe.recipeComponents.Add(Slot(2, false, RecipeComponentTag.Metal));
		recipe.recipeComponents.Add(Slot(1, true, RecipeComponentTag.Oil));
		var sword = MakeItem("Sword", 50, 0);
		var result = new GameObject("Result").AddComponent<RecipeResult>();
		result.transform.parent = recipe.transform;
		result.itemPrefab = sword.gameObject;
		foreach(var (affix, power) in new[] { ("Iron", 2), ("Might", 3) })
		{
			var leaf = new GameObject(affix).AddComponent<RecipeAffixLeaf>();
			leaf.transform.parent = result.transform;
			leaf.minimumPower = new CraftingPower { tag = RecipeComponentTag.Metal, power = power };
			if(affix == "Iron") leaf.prefix = affix; else leaf.suffix = affix;
		}
		return recipe;
	}

	[Fact]
	public void CraftReassignsAnIngredientThatFitsTwoSlotsThenConsumesAndMakesTheResult()
	{
		var recipe = SwordRecipe();
		// Iron comes first and fits both the first and second slot; only iron in the second slot
		// and the plank in the first fills both, with the optional oil slot left empty.
		var iron = Ingredient("Iron", 1, 3, RecipeComponentTag.Metal, 2);
		var plank = Ingredient("Plank", 2, 1, RecipeComponentTag.Wood, 1);
		Engine.RunFrame();

		Assert.True(recipe.Craft(bench, results));
		Engine.RunFrame();

		// The two-metal slot took two of the iron; the plank, used up, has left the bench.
		Assert.Equal(1, iron.stackSize);
		Assert.True(plank == null);
		Assert.Equal(new[] { iron }, bench.items.ToArray());
		var crafted = Assert.Single(results.items);
		Assert.Equal("Sword", crafted.title);
		Assert.Equal("Iron Sword", crafted.fullTitle);
	}

	[Fact]
	public void CraftFailsAndTakesNothingWhenASlotIsEmptyAStrayIsLeftOrAStackIsShort()
	{
		var recipe = SwordRecipe();
		var iron = Ingredient("Iron", 1, 3, RecipeComponentTag.Metal, 2);
		Engine.RunFrame();
		Assert.False(recipe.Craft(bench, results));	// one required slot stays empty

		var plank = Ingredient("Plank", 2, 1, RecipeComponentTag.Wood);
		var stone = Ingredient("Stone", 3, 1, RecipeComponentTag.Stone);
		Engine.RunFrame();
		Assert.False(recipe.Craft(bench, results));	// the stone fits no slot

		bench.RemoveItem(stone);
		iron.stackSize = 1;
		Assert.False(recipe.Craft(bench, results));	// the two-metal slot gets one iron

		Engine.RunFrame();
		Assert.Equal(new[] { iron, plank }, bench.items.ToArray());
		Assert.Equal(1, iron.stackSize);
		Assert.Equal(1, plank.stackSize);
		Assert.Empty(results.items);
	}

	[Fact]
	public void AResultPrefabWithoutAnItemIsDestroyedAndNothingIsMade()
	{
		var recipe = SwordRecipe();
		recipe.GetComponentInChildren<RecipeResult>().itemPrefab = new GameObject("Rubble");
		Ingredient("Iron", 1, 3, RecipeComponentTag.Metal, 2);
		Ingredient("Plank", 2, 1, RecipeComponentTag.Wood, 1);
		Engine.RunFrame();

		Assert.True(recipe.Craft(bench, results));
		Engine.RunFrame();
		Assert.Null(GameObject.Find("Rubble(Clone)"));
		Assert.Empty(results.items);
	}

	// The bag's remove conditions sit on a lock of their own; the chest's own condition refuses.
	[Fact]
	public void ATransferThatTheLockOrTheTargetRefusesLeavesTheItemWhereItWas()
	{
		var bag = new GameObject("Bag").AddComponent<ItemContainer>();
		var chest = new GameObject("Chest").AddComponent<ItemContainer>();
		var sword = MakeItem("Sword", 50, 0);
		bag.AddItem(sword);
		var locked = new GameObject("Lock").AddComponent<TestCondition>();
		locked.doesConditionPass = false;
		bag.removeConditionsTransform = locked.transform;
		Assert.False(bag.TransferItemToContainer(sword, chest));

		locked.doesConditionPass = true;
		chest.gameObject.AddComponent<TestCondition>().doesConditionPass = false;
		Assert.False(bag.TransferItemToContainer(sword, chest));
		Assert.Equal(new[] { sword }, bag.items.ToArray());
		Assert.Equal(bag.transform, sword.transform.parent);
	}

	[Fact]
	public void UnequippingIntoABagWhoseStackIsFullKeepsTheItemEquipped()
	{
		var inventory = new GameObject("Inventory").AddComponent<Inventory>();
		inventory.activeItemContainer = new GameObject("Equipped").AddComponent<ItemContainer>();
		inventory.inactiveItemContainer = new GameObject("Bag").AddComponent<InactiveItemsContainer>();
		var full = MakeItem("Arrow", 5, 20);
		full.stackSize = 20;
		inventory.inactiveItemContainer.AddItem(full);
		var quiver = MakeItem("Arrow", 5, 20);
		quiver.stackSize = 5;
		quiver.canActivate = true;
		inventory.activeItemContainer.AddItem(quiver);
		quiver.Activate();

		inventory.ToggleItemActivation(quiver);
		Assert.Equal(new[] { quiver }, inventory.activeItemContainer.items.ToArray());
		Assert.Equal(inventory.activeItemContainer.transform, quiver.transform.parent);
		Assert.True(quiver.isActive);
		Assert.Equal(5, quiver.stackSize);
	}

	[Fact]
	public void ActivatingAnItemThatCannotActivateSendsNoDeactivation()
	{
		var book = MakeItem("Book", 60, 0);
		int changes = 0;
		book.activationStateChangedEvent += (state, item) => changes++;
		book.Activate();
		Assert.Equal(0, changes);
		Assert.False(book.isActive);
	}

	// A set of two: a third piece on and off again neither brings the bonus back nor loses it.
	[Fact]
	public void TheSetBonusComesAtItsCountOnlyAndGoesBelowIt()
	{
		var gui = new GameObject("GUIMaster").AddComponent<GUIMaster>();
		gui.infoGUI = new GameObject("Info Text").AddComponent<GUIObject>();
		var sets = new GameObject("Item Sets").AddComponent<ItemSetMaster>();
		sets.setEffects = new[] { new ItemSetEffectReference { itemSetID = ItemSetEnum.Set1, requiredSetCount = 2, effectsTransform = sets.transform,
			applyMessage = "Set bonus", removeMessage = "Set bonus lost" } };
		ItemSetMaster.IncreaseSetCount(ItemSetEnum.Set1);
		ItemSetMaster.IncreaseSetCount(ItemSetEnum.Set1);
		Engine.RunFrame();
		Assert.Equal("Set bonus", gui.infoGUI.text.text);
		Engine.Run(4);

		ItemSetMaster.IncreaseSetCount(ItemSetEnum.Set1);
		ItemSetMaster.DecreaseSetCount(ItemSetEnum.Set1);
		ItemSetMaster.DecreaseSetCount(ItemSetEnum.Set1);
		Engine.RunFrame();
		Assert.Equal("Set bonus lost", gui.infoGUI.text.text);
	}

	[Fact]
	public void LootNeverPicksAWeightZeroItemAndFollowsTheWeights()
	{
		var prefabs = new[] { MakeItem("Gold", 1, 0), MakeItem("Gem", 2, 0), MakeItem("Junk", 3, 0) };
		var chest = new GameObject("Chest");
		var lootable = chest.AddComponent<Lootable>();
		lootable.itemContainer = chest.AddComponent<ItemContainer>();
		lootable.generateOnStart = true;
		var group = new LootGroup { count = 100 };
		float[] weights = { 3, 1, 0 };
		for(int i = 0; i < prefabs.Length; i++)
		{
			group.items.Add(new LootItem { prefab = prefabs[i].gameObject, chance = weights[i] });
		}
		lootable.lootGroups.Add(group);

		// With this seed the seventh pick rolls exactly the total weight (Random.Range includes
		// its max), the one roll that lands past every weight.
		Random.seed = 27267;
		Engine.RunFrame();

		var titles = lootable.itemContainer.items.Select(item => item.title).ToList();
		Assert.Equal(100, titles.Count);
		Assert.DoesNotContain("Junk", titles);
		int gold = titles.Count(t => t == "Gold"), gems = titles.Count(t => t == "Gem");
		Assert.InRange(gold, 2 * gems, 4 * gems);
		Assert.True(gems > 0);
	}
}
