/*
 * Builds the item side of a scene in code. BuildItemPrefabs registers every item prefab in a
 * title-keyed table, and the later builders look items up there by title, so an item must be
 * registered before anything names it. Items get their behaviour from attached components and
 * child prefabs: click effects, crafting tags, handheld models, stat affixes and placeable
 * objects. BuildInventory wires containers into transfer chains and lays out their windows.
 * BuildCampThings makes the interactive objects plus one spawner for each around the camp.
 * BuildCraftingWindow and BuildQuests attach recipes and a merchant quest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The items: the item prefabs and their reference table, the inventory with its containers and
// windows, the loot, trade and book windows, and the camp's things to collect, loot, craft at,
// trade with and place items on.
public static partial class Scenes
{
	/// <summary>
	/// Maps each title to its item prefab. NewItem overwrites an earlier entry of the same title,
	/// and looking up an unregistered title throws KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<string, Item> _items = new Dictionary<string, Item>();

	/// <summary>
	/// Makes an item prefab named after its title with a blank icon and registers it. The id, stack
	/// limit and price are stored as given, and the tags are added to any the prefab already lists.
	/// </summary>
	static Item NewItem(string title, int id, int maxStackSize, int price, params ItemTag[] tags)
	{
		var item = Prefab<Item>(title);
		item.id = id;
		item.title = title;
		item.icon = Blank();
		item.maxStackSize = maxStackSize;
		item.price = price;
		item.tags.AddRange(tags);
		_items[title] = item;
		return item;
	}

	static ItemCount Count(string title, int count)
	{
		// Refers to the registered prefab's GameObject, so the title must already be registered.
		return new ItemCount { itemPrefab = _items[title].gameObject, count = count };
	}

	static T ClickEffect<T>(Item item) where T : ItemClickEffect
	{
		// Marks the item as having a click effect and returns the new effect so the caller can set
		// its fields.
		item.hasClickEffect = true;
		return item.gameObject.AddComponent<T>();
	}

	static void Ingredient(Item item, RecipeComponentTag tag, int power)
	{
		// Gives the item one crafting tag and a power for that tag. Iron Ore, for example, becomes
		// Metal with power 2.
		var ingredient = item.gameObject.AddComponent<CraftingItem>();
		ingredient.componentTags.tags.Add(tag);
		ingredient.craftingPowers.Add(new CraftingPower { tag = tag, power = power });
	}

	// Held in the main hand while equipped: the model moves to the player's hand.
	static T Handheld<T>(Item item) where T : HandheldModel
	{
		item.canActivate = true;
		var handheld = item.gameObject.AddComponent<HandheldItem>();
		// The model is made as a child of the item, named after its title plus " Model". The
		// handheld component and the model point at each other.
		var model = Prefab<T>(item.title + " Model", item.transform);
		model.handheldItem = handheld;
		handheld.model = model.transform;
		return model;
	}

	static void BuildItemPrefabs(SaveMaster saveMaster)
	{
		NewItem("Gold Coin", 58, 10000, 1).unsellable = true;
		ClickEffect<StaminaOnClick>(NewItem("Bread", 1, 20, 2)).normalStamina = 20f;
		var stew = NewItem("Hearty Stew", 2, 10, 6);
		ClickEffect<StaminaOnClick>(stew);
		// The stew's buff gives 30 stamina with no stamina tags and raises MaxHealth by 20.
		var stewBuff = stew.gameObject.AddComponent<StatIncreaseFood>();
		stewBuff.staminaAmount = 30f;
		stewBuff.staminaTags = new PlayerStamina.StaminaTag[0];
		stewBuff.stats = new[] { new UnitStatValue(UnitStat.MaxHealth, 20) };
		var ginger = NewItem("Ginger Root", 3, 10, 3);
		ClickEffect<StaminaOnClick>(ginger);
		var gingerBuff = ginger.gameObject.AddComponent<RunSpeedFood>();
		gingerBuff.staminaAmount = 10f;
		gingerBuff.staminaTags = new PlayerStamina.StaminaTag[0];
		gingerBuff.speedIncrease = 2f;
		ginger.gameObject.AddComponent<ApplyEffectsOnEat>();
		// The Warmth effect is a child of the ginger prefab and carries its own stat change of 10
		// MaxCombatStamina.
		Prefab<PlayerStatEffect>("Warmth", ginger.transform).statChanges = new[] { new UnitStatValue(UnitStat.MaxCombatStamina, 10) };

		var potion = NewItem("Healing Draught", 4, 0, 8, ItemTag.MainHand);
		var drink = Handheld<HandheldDrinkable>(potion);
		drink.DrinkLocation = new Vector3(0, -0.2f, 0.3f);
		// The healing sits on the drink model, not on the item: 25 healing spread over a duration
		// of 5.
		var heal = drink.gameObject.AddComponent<HealOverTime>();
		heal.duration = 5f;
		heal.totalHealing = 25f;

		var sword = NewItem("Sword", 5, 0, 20, ItemTag.MainHand);
		Weapon(Handheld<HandheldActionController>(sword), 12f);
		// The sword and the Iron Helmet share Set1, which the set effect in BuildInventory rewards
		// once two of its items count.
		sword.gameObject.AddComponent<PlayerStatAffix>().statChanges = new[] { new UnitStatValue(UnitStat.MaxCombatStamina, 20) };
		sword.gameObject.AddComponent<SetItemAffix>().setID = ItemSetEnum.Set1;
		var helmet = NewItem("Iron Helmet", 6, 0, 15);
		helmet.canActivate = true;
		helmet.gameObject.AddComponent<PlayerStatAffix>().statChanges = new[] { new UnitStatValue(UnitStat.MaxHealth, 10) };
		helmet.gameObject.AddComponent<SetItemAffix>().setID = ItemSetEnum.Set1;

		Ingredient(NewItem("Iron Ore", 7, 50, 3), RecipeComponentTag.Metal, 2);
		Ingredient(NewItem("Wood", 8, 50, 1), RecipeComponentTag.Wood, 1);
		Ingredient(NewItem("Fire Root", 9, 20, 5), RecipeComponentTag.FireStarter, 3);
		// Old Key gets id 10, the keyID the chest in BuildCampThings asks for.
		NewItem("Old Key", 10, 5, 0).unsellable = true;
		BuildCombatItems();
		// Blade is the result of the recipe built in BuildCraftingWindow.
		var blade = NewItem("Blade", 11, 0, 40, ItemTag.MainHand, ItemTag.JustCrafted);
		Weapon(Handheld<HandheldActionController>(blade), 20f);

		var lantern = NewItem("Lantern", 12, 0, 10);
		var place = lantern.gameObject.AddComponent<PlayerPlaceObject>();
		ClickEffect<PlaceObjectOnClick>(lantern).consumeOnEffect = false;
		// Placed adds the Savable before Saver reads its kind, so the calls must nest in this
		// order. The post also gets a Light.
		place.prefab = Saver(Placed(Prefab("Lantern Post"), SavablePrefabs.Campfire));
		place.prefab.AddComponent<Light>();
		place.referenceModel = Prefab("Lantern Preview");
		place.referenceModel.AddComponent<MeshRenderer>();
		place.successActions = Prefab("Lantern Placed", lantern.transform);
		// Placing the post removes one Lantern from the player. Count works here because Lantern
		// was registered just above.
		place.successActions.AddComponent<RemovePlayerItemsAction>().items = new[] { Count("Lantern", 1) };
		var crate = NewItem("Wooden Crate", 13, 10, 4);
		var placeCrate = ClickEffect<PlaceOnClick>(crate);
		placeCrate.consumeOnEffect = false;
		placeCrate.prefab = Prefab("Placed Crate");
		placeCrate.prefab.AddComponent<BoxCollider>();
		placeCrate.prefab.AddComponent<MeshRenderer>();
		placeCrate.prefab.AddComponent<PlacableObject>().maxSteepness = 40f;

		var journal = NewItem("Journal", 14, 0, 0);
		journal.unsellable = true;
		var book = ClickEffect<OpenBookOnClick>(journal);
		book.consumeOnEffect = false;
		book.textAsset = new TextAsset("Day one. The boat is gone and the camp is all I have.\n\n\nDay two. Iron in the hills, wood on the shore: a blade, if I had a bench.");
		ClickEffect<SextantClickEffect>(NewItem("Sextant", 15, 0, 12)).consumeOnEffect = false;
		journal.gameObject.AddComponent<PrintOnClickEffect>();
		// The helmet is passed in so its lamp can be attached to it.
		BuildGearItems(helmet);

		BuildTorchAndRaft();
		var table = Make<PrefabRefTable>("Item Reference Table");
		// Built from every registered item, so this must stay after the last NewItem call. An item
		// registered later would be absent from the table.
		table.prefabs2 = _items.Values.Select(item => item.gameObject).ToArray();
		saveMaster.itemReferenceTable = table;
	}

	// A placed thing that PrefabMaster saves; it moves with the world when the world shifts.
	static GameObject Placed(GameObject prefab, SavablePrefabs kind)
	{
		prefab.AddComponent<Savable>().prefab = kind;
		prefab.AddComponent<VirtualPositionRigidbody>().makeChildOfVPMaster = true;
		return prefab;
	}

	// The saver of a kind of placed thing, under the masters: it keeps the copies and makes them again on load.
	static GameObject Saver(GameObject prefab)
	{
		// Reads the kind from the Savable that Placed added, so the prefab must go through Placed
		// first. The saver is named after the kind, for example "Campfire Saver". It is made under
		// the Masters object, which must already exist, and is registered in that object's
		// PrefabMaster list.
		var kind = prefab.GetComponent<Savable>().prefab;
		var masters = _made.Find(g => g.name == "Masters");
		var saver = Make<PrefabSaver>(kind + " Saver", masters.transform);
		saver.prefab = prefab;
		masters.GetComponent<PrefabMaster>().savablePrefabs.Add(new SavablePrefabItem { savablePrefab = kind, prefabSaver = saver.gameObject });
		return prefab;
	}

	// The gear: boots and a charm that quicken the player, a helmet's lamp, a moonrock sword that draws
	// strength from the night and strikes twice as hard from behind, oils that coat the held weapon, and a purse of coins.
	static void BuildGearItems(Item helmet)
	{
		var boots = NewItem("Leather Boots", 40, 0, 12);
		boots.canActivate = true;
		boots.gameObject.AddComponent<RunSpeedAffix>();
		// The boots act while equipped, through affixes for run speed, a jump height bonus of 1,
		// walk volume and dodge cost. Their child Sure Footing effect adds 15 MaxCombatStamina.
		boots.gameObject.AddComponent<JumpHeightAffix>().bonusHeight = 1f;
		boots.gameObject.AddComponent<WalkVolumeAffix>();
		boots.gameObject.AddComponent<DodgeCostAffix>();
		boots.gameObject.AddComponent<ApplyEffectsWhileEquipped>();
		var footing = Prefab<PlayerStatEffect>("Sure Footing", boots.transform);
		footing.statChanges = new[] { new UnitStatValue(UnitStat.MaxCombatStamina, 15) };

		var charm = NewItem("Feather Charm", 41, 0, 5);
		charm.canActivate = true;
		charm.gameObject.AddComponent<IncreaseJumpHeightOnActivate>();
		charm.gameObject.AddComponent<IncreaseSpeedOnActivate>();
		// Updraft is a separate prefab with a buff amount of 20, handed to the charm's affix as
		// the prefab to add to the player.
		var updraft = Prefab<StrengthBuffWhileJumping>("Updraft");
		updraft.buffAmount = 20f;
		charm.gameObject.AddComponent<AddPrefabToPlayerAffix>().prefab = updraft.gameObject;
		// While the charm is worn, the strength tonic's buff lasts half as long again.
		charm.metaTags.Add("Charm");
		Prefab<DurationEffectModifier>("Charm's Favour", charm.transform).durationScalar = 1.5f;
		// The required tag must equal the string added to the charm's metaTags. The modifier goes
		// under Strength Tonic's child named Strength, so Strength Tonic must be registered before
		// this runs.
		Prefab<RemoteEffectModifierFromEquippedItem>("Charmed", _items["Strength Tonic"].transform.Find("Strength")).requiredMetaTags = new[] { "Charm" };

		var lamp = Prefab("Helmet Lamp", helmet.transform);
		lamp.AddComponent<Light>();
		var hiss = lamp.AddComponent<AudioSource>();
		hiss.clip = Silence("Lamp Hiss", 2f);
		hiss.loop = true;
		// The lamp starts inactive. It is handed to the helmet's affix as the object to move, with
		// an offset of (0, 0.9, 0.2).
		lamp.SetActive(false);
		var wearLamp = helmet.gameObject.AddComponent<AddChildToPlayerAffix>();
		wearLamp.gameObjectToMove = lamp;
		wearLamp.offset = new Vector3(0, 0.9f, 0.2f);

		var moonSword = NewItem("Moonrock Sword", 44, 0, 60, ItemTag.MainHand);
		var moonBlade = Handheld<HandheldActionController>(moonSword);
		Weapon(moonBlade, 16f);
		// Both swings get the same modifier with scalar 2.
		foreach(var swing in new[] { moonBlade.action1Swing, moonBlade.action2Swing }) swing.gameObject.AddComponent<BehindTargetConditionalHitModifier>().scalar = 2f;
		moonBlade.gameObject.AddComponent<MeshRenderer>();
		// The glow light is added to the model itself and given to MoonrockSword.
		moonBlade.gameObject.AddComponent<MoonrockSword>().glowLight = moonBlade.gameObject.AddComponent<Light>();
		moonSword.gameObject.AddComponent<SparkActionOnAddToInventory>();
		moonSword.gameObject.AddComponent<InfoTextAction>().infoText = "The blade hums in your hand.";
		var moonMight = Prefab<ConditionalMessageSender>("Moon Might", moonSword.transform).gameObject;
		moonMight.AddComponent<ItemActivatedConditionalSparker>();
		var night = moonMight.AddComponent<TimeOfDayCondition>();
		// The night window starts at 20 and ends at 4, so its start is later than its end.
		night.startTime = 20;
		night.endTime = 4;
		moonMight.AddComponent<ConditionallyApplyEffectsWhileActiveAffix>().onApplyMessage = "The moon lends you strength";
		Prefab<PlayerStatEffect>("Moonlit Strength", moonMight.transform).statChanges = new[] { new UnitStatValue(UnitStat.Strength, 25) };

		var moonOil = NewItem("Moon Oil", 42, 5, 6, ItemTag.JustCrafted);
		ClickEffect<ItemClickHitMessageMod>(moonOil).successMessage = "Your blade shines with moonlight";
		Prefab<HitMessageModifier>("Moonlight", moonOil.transform).hitMessageAddition.AddPower(HitMessageTag.Cold, 6f);
		var venomOil = NewItem("Venom Oil", 43, 5, 6, ItemTag.JustCrafted);
		ClickEffect<ItemClickHandheldEffect>(venomOil).successMessage = "Your weapon drips with venom";
		var venom = Prefab<DamageOverTimeEffect>("Venom", venomOil.transform);
		venom.tags = new List<string> { "Poison" };
		venom.duration = 4f;
		venom.damagePerTick.AddPower(HitMessageTag.Poison, 2f);

		var purse = NewItem("Coin Purse", 45, 0, 0);
		ClickEffect<GiveLootOnClick>(purse);
		// The purse's group always fires with chance 1, picks once and gives 3 to 6 Gold Coins.
		purse.GetComponent<Lootable>().lootGroups.Add(Loot(1f, 1, new LootItem { prefab = _items["Gold Coin"].gameObject, minStackSize = 3, maxStackSize = 6 }));
	}

	static ItemContainer Container<T>(string name, Transform parent) where T : SavableItemContainer
	{
		var container = Make<T>(name, parent);
		// The save prefix is the name without spaces, so a name such as "Chest Contents" saves
		// under "ChestContents".
		container.SavePrefixTag = name.Replace(" ", "");
		return container;
	}

	// A container's icons in a window, also where the window is part of a prefab.
	static ItemContainerGUI Slots(string name, Transform window, ItemContainer container, Rect rect)
	{
		var slots = Make<ItemContainerGUI>(name, window);
		slots.initialTargetContainer = container;
		// Slots are placed by an absolute pixel rect and ignore the transform, so they stay put
		// wherever the window object sits.
		slots.position.pixelInset = rect;
		slots.position.ignoreTransformPosition = true;
		return slots;
	}

	// The inventory: Equipment moves to Equipped, Equipped back through a sorting container; food and
	// books are used where they lie; the bag takes the rest. The window opens with the Inventory key.
	static void BuildInventory()
	{
		var inventory = Make<Inventory>("Inventory");
		inventory.moneyPrefab = _items["Gold Coin"].gameObject;
		var equipped = Container<ActiveItemsContainer>("Equipped", inventory.transform);
		var equipment = Container<EquipableItemContainer>("Equipment", inventory.transform);
		var consumables = Container<ClickEffectItemContainer>("Consumables", inventory.transform);
		var materials = Container<CraftingComponentItemContainer>("Materials", inventory.transform);
		var bag = Container<InactiveItemsContainer>("Bag", inventory.transform);
		var unequip = Make<SortingItemContainer>("Unequip", inventory.transform);
		// Items move in a loop. Equipment transfers to Equipped, Equipped to Unequip, and Unequip
		// sorts into Equipment or else the Bag.
		unequip.targetContainers = new[] { equipment, bag };
		equipment.transferContainer = equipped;
		equipped.transferContainer = unequip;
		((ActiveItemsContainer)equipped).equipSound = Silence("Equip");
		inventory.inactiveItemContainer = (InactiveItemsContainer)bag;
		inventory.activeItemContainer = equipped;
		inventory.inactiveContainers = new[] { equipment, consumables, materials, bag };
		Make<HotkeyMaster>("Hotkeys").validItemContainers = new[] { equipment, consumables, materials, bag, equipped, unequip };
		var toInventory = Make<InventorySortItemContainer>("To Inventory", inventory.transform);

		var window = Make<InventoryGUI>("Inventory Window");
		window.appearance.draw = false;
		window.openButton = InputActionType.Inventory;
		// Rows stack 100 pixels apart with 84-pixel slots: Equipped at y 60, Equipment at 160,
		// Consumables at 260, Materials at 360 and Bag at 460.
		float y = 60;
		foreach(var container in new[] { equipped, equipment, consumables, materials, bag })
		{
			Slots(container.name + " Slots", window.transform, container, new Rect(880, y, 380, 84));
			y += 100;
		}

		var start = Make<AddInitialItemsToInventory>("Starting Items");
		// Starting items are copies under the Starting Items object: one each of four items, 3
		// Bread and 10 Gold Coins.
		foreach(var title in new[] { "Sword", "Journal", "Sextant", "Lantern" }) ItemCopy(title, start.transform, 1);
		ItemCopy("Bread", start.transform, 3);
		ItemCopy("Gold Coin", start.transform, 10);
		Make<GiveSpecificItemsOnce>("Tester Items").items = new[] { Count("Leather Boots", 1) };

		var sets = Make<ItemSetMaster>("Item Sets");
		var setBonus = Make<PlayerStatEffect>("Iron Set Bonus", sets.transform);
		setBonus.statChanges = new[] { new UnitStatValue(UnitStat.MaxHealth, 50) };
		// Two Set1 items, such as the Sword and the Iron Helmet, grant 50 MaxHealth.
		sets.setEffects = new[] { new ItemSetEffectReference { itemSetID = ItemSetEnum.Set1, requiredSetCount = 2, effectsTransform = setBonus.transform,
			effectDescription = "50 Max Health", applyMessage = "Iron set bonus", removeMessage = "Iron set bonus lost" } };

		var loot = Make<LootWindowGUI>("Loot Window");
		loot.appearance.draw = false;
		var lootController = loot.gameObject.AddComponent<LootWindow>();
		lootController.guiWindow = loot;
		// The loot window's slots start with no container. Taken items go to the inventory through
		// To Inventory, as they do from the merchant window.
		lootController.icGUI = Slots("Loot Slots", loot.transform, null, new Rect(880, 300, 380, 84));
		lootController.transferContainer = toInventory;

		var shop = Make<GUIWindow>("Merchant Window");
		shop.appearance.draw = false;
		var shopController = shop.gameObject.AddComponent<MerchantWindowController>();
		shopController.guiWindow = shop;
		shopController.icGUIs = new[] { Slots("Merchant Slots", shop.transform, null, new Rect(880, 300, 380, 84)) };
		shopController.transferContainer = toInventory;

		// The sell dialog, for what the merchant's window does not trade: a boat in the boat window.
		var dialog = Make<SellDialog>("Sell Dialog");
		dialog.coinPrefab = _items["Gold Coin"].gameObject;
		dialog.sellSound = Silence("Sale");
		dialog.nameLabel = OldText("Sell Name", dialog.transform, "", new Rect(890, 430, 200, 20));
		dialog.icon = OldText("Sell Icon", dialog.transform, "", new Rect(1200, 430, 40, 40));
		dialog.countLabel = OldText("Sell Count", dialog.transform, "", new Rect(890, 450, 200, 20));
		dialog.pricePerLabel = OldText("Sell Price", dialog.transform, "", new Rect(890, 470, 200, 20));
		dialog.sell1Button = OldButton<GUIButton>("Sell 1", dialog.transform, "Sell 1", new Rect(890, 500, 80, 30));
		dialog.sell10Button = OldButton<GUIButton>("Sell 10", dialog.transform, "Sell 10", new Rect(980, 500, 80, 30));
		dialog.sellAllButton = OldButton<GUIButton>("Sell All", dialog.transform, "Sell all", new Rect(1070, 500, 80, 30));
		dialog.CancelButton = OldButton<GUIButton>("Sell Cancel", dialog.transform, "Cancel", new Rect(1160, 500, 80, 30));
		// Passing true includes inactive children, so every part of the dialog starts hidden.
		foreach(var part in dialog.GetComponentsInChildren<GUIObject>(true)) part.appearance.draw = false;

		var bookGUI = Make<BookTextGUI>("Book");
		bookGUI.gameObject.AddComponent<AudioSource>();
		bookGUI.bookText = bookGUI.gameObject.AddComponent<BookText>();
		bookGUI.rootGUIObject = OldText("Book Pages", bookGUI.transform, "", new Rect(340, 100, 600, 500));
		bookGUI.rootGUIObject.appearance.draw = false;
		bookGUI.leftPage = OldButton<GUIButton>("Left Page", bookGUI.rootGUIObject.transform, "", new Rect(340, 120, 290, 460));
		bookGUI.rightPage = OldButton<GUIButton>("Right Page", bookGUI.rootGUIObject.transform, "", new Rect(650, 120, 290, 460));
		bookGUI.leftPage.appearance.draw = bookGUI.rightPage.appearance.draw = false;
		bookGUI.inventoryGUI = window;
		var help = new TextAsset("Press Inventory to open your bags; click an item to use or move it.\n\n\nHover an item and press a number to bind it to that key.");
		var helpButton = OldButton<GUIButton>("Help Book", window.transform, "Help", new Rect(880, 560, 120, 30));
		// The same help text opens from the window's Help button and from the Help input.
		helpButton.gameObject.AddComponent<OpenBookOnButtonPress>().textAsset = help;
		var helpKey = bookGUI.gameObject.AddComponent<OpenBookOnButton>();
		helpKey.textAsset = help;
		helpKey.input = InputActionType.Help;
	}

	// A copy of an item prefab under parent that wakes with it, as a scene or a prefab holds an item.
	static Item ItemCopy(string title, Transform parent, int stackSize)
	{
		var prefab = _items[title].gameObject;
		// The prefab is switched off before copying, so the copy is created inactive and wakes
		// only after it has its name and parent. The prefab is switched back on at once.
		prefab.SetActive(false);
		var copy = (GameObject)Object.Instantiate(prefab);
		prefab.SetActive(true);
		copy.name = title;
		copy.transform.parent = parent;
		copy.SetActive(true);
		var item = copy.GetComponent<Item>();
		// The stack size is set on the copy after it is active.
		item.stackSize = stackSize;
		return item;
	}

	// The things around the camp: a plant and driftwood to pick up, a crate of supplies, a locked chest and its
	// key, a strongbox, a workbench with the crafting window, a merchant with a quest, a wreck to repair and a shelf
	// for the lantern.
	static AsyncTreeNode[] BuildCampThings(LocationChooserAddon camp)
	{
		// Every thing here is made at the origin, and where it appears is left to the spawners
		// built at the end.
		var plant = Interactable<GiveItemOnInteract>("Ginger Plant", null, Vector3.zero);
		plant.itemPrefab = _items["Ginger Root"].gameObject;
		var driftwood = Interactable<GiveItemOnInteract>("Driftwood", null, Vector3.zero);
		driftwood.itemPrefab = _items["Wood"].gameObject;
		driftwood.gameObject.AddComponent<StaticCollectable>().saveKey = "Driftwood";
		var supplies = Interactable<GiveLootOnInteract>("Supply Crate", null, Vector3.zero);
		var supplyLoot = supplies.gameObject.AddComponent<Lootable>().lootGroups;
		supplyLoot.Add(Loot(1f, 1, new LootItem { prefab = _items["Wood"].gameObject, minStackSize = 2, maxStackSize = 2 }));
		supplyLoot.Add(Loot(1f, 1, new LootItem { prefab = _items["Iron Ore"].gameObject, minStackSize = 1, maxStackSize = 3 }));
		var key = Interactable<GiveItemOnInteract>("Key Stone", null, Vector3.zero);
		key.itemPrefab = _items["Old Key"].gameObject;

		var chest = Prefab<StaticLootableObject>("Chest");
		Interactable("Chest Lid", chest.transform, Vector3.zero);
		chest.isLocked = true;
		chest.keyPrefab = _items["Old Key"].gameObject;
		// 10 is the id given to Old Key in BuildItemPrefabs.
		chest.keyID = 10;
		chest.saveKey = "Camp Chest";
		Prefab<ItemContainer>("Chest Contents", chest.transform);
		chest.gameObject.AddComponent<Lootable>().lootGroups.Add(Loot(1f, 1, new LootItem { prefab = _items["Fire Root"].gameObject, minStackSize = 1, maxStackSize = 1 }));
		var strongbox = Prefab<LootableObject>("Strongbox");
		Interactable("Strongbox Lid", strongbox.transform, Vector3.zero);
		var contents = Prefab<ItemContainer>("Strongbox Contents", strongbox.transform);
		strongbox.gameObject.AddComponent<Lootable>();
		// The strongbox is destroyed once its contents container is empty.
		strongbox.gameObject.AddComponent<DestroyOnContainerEmpty>().itemContainer = contents;
		// Every title is looked up in _items, including each of the five Arrow entries, so all of
		// them must be registered before this runs.
		strongbox.gameObject.AddComponent<TreasureChest>().contents = new[] { "Iron Helmet", "Hearty Stew", "Bow", "Arrow", "Arrow", "Arrow", "Arrow", "Arrow", "Coin Purse", "Home Stone", "Iron Buckler" }.Select(title => _items[title].gameObject).ToArray();

		// The Moonrock Sword copy sits in the strongbox contents with an AddToItemContainer
		// component.
		ItemCopy("Moonrock Sword", contents.transform, 1).gameObject.AddComponent<AddToItemContainer>();

		var bench = Interactable<RecipeBook>("Workbench", null, Vector3.zero, "Toggle");
		BuildCraftingWindow(bench);

		var merchant = Interactable<Merchant>("Merchant", null, Vector3.zero);
		var stock = Prefab<MerchantItemContainer>("Merchant Stock", merchant.transform);
		stock.canRecievePartialStacks = true;
		stock.moneyPrefab = _items["Gold Coin"].gameObject;
		// The stock fills itself from its own child item copies.
		stock.gameObject.AddComponent<AddChildItemsToContainer>().ic = stock;
		// A copy keeps no stack size of its own, so a prefab stocks one item per copy.
		foreach(var title in new[] { "Bread", "Bread", "Iron Ore", "Iron Ore", "Iron Ore", "Iron Ore", "Wooden Crate", "Healing Draught", "Antidote", "Strength Tonic", "Throwing Stone", "Throwing Stone", "Feather Charm", "Powder Bomb", "Ghost Tonic", "Captain's Grog" })
			ItemCopy(title, stock.transform, 1);
		merchant.itemContainers = new ItemContainer[] { stock };
		merchant.gameObject.AddComponent<AddMerchantQuestOnSpawn>();

		var wreck = Interactable<ReplacePrefab>("Wreck", null, Vector3.zero, "Repair");
		wreck.original = wreck.transform;
		wreck.replacementPrefab = Placed(Prefab("Repaired Boat"), SavablePrefabs.RepairedWavecutter);
		// What comes back on load is the boat alone, without the gear that the repair gave.
		Saver(Placed(Prefab("Repaired Boat"), SavablePrefabs.RepairedWavecutter));
		// The repair needs 2 Wood and 1 Iron Ore.
		wreck.gameObject.AddComponent<RepairAbandonedShip>().requiredComponents = new[] { Count("Wood", 2), Count("Iron Ore", 1) };

		var shelf = Interactable<ItemPlacementSpot>("Lantern Shelf", null, Vector3.zero, "PlaceItem");
		shelf.itemPrefab = _items["Lantern"].gameObject;
		shelf.modelPrefab = Prefab("Lantern On Shelf");
		shelf.placementSpot = shelf.transform;

		var things = new Component[] { plant, driftwood, supplies, key, chest, strongbox, bench, merchant, wreck, shelf };
		// Things from BuildEventThings join the list before the bush and the ore vein.
		things = things.Concat(BuildEventThings()).ToArray();
		var berries = Interactable<GiveItemOnInteract>("Berry Bush", null, Vector3.zero);
		berries.itemPrefab = _items["Swamp Berry"].gameObject;
		// Brushing past the bush now and then shakes a berry loose.
		var branches = Prefab<GiveItemOnTriggerEnter>("Berry Branches", berries.transform);
		var reach = branches.gameObject.AddComponent<BoxCollider>();
		reach.isTrigger = true;
		// The trigger box measures 3 by 2 by 3 around the branches, and each entry has a 0.5
		// chance of giving a berry.
		reach.size = new Vector3(3f, 2f, 3f);
		branches.itemPrefab = berries.itemPrefab;
		branches.chance = 0.5f;
		branches.successMessage = "A berry drops into your hand";
		// The ore vein must stay last, because maxSlope below is set on the last spawner.
		things = things.Append(berries).Append(BuildOreVein()).ToArray();
		// One spawner is made per thing, in the same order as the list.
		var spawners = things.Select(thing => CampSpawner(thing.gameObject, camp)).ToArray();
		// The vein wants level ground, where a swing reaches it.
		spawners.Last().maxSlope = 20f;
		return spawners;
	}

	// Each thing is placed on the terrain around the camp, clear of the camp and of the others.
	static SpawnPrefabAddon CampSpawner(GameObject thing, LocationChooserAddon camp)
	{
		var spawner = Prefab<SpawnPrefabAddon>(thing.name, camp.transform);
		spawner.prefab = thing;
		spawner.centerLocs = camp;
		// Each spawner places exactly one copy within radius 25 of the camp, with exclusive radius
		// 2, and tries up to 100 locations.
		spawner.minSpawnPointCount = spawner.maxSpawnPointCount = 1;
		spawner.radiusFromCenter = 25f;
		spawner.exclusiveRadius = 2f;
		spawner.chooseLocationAttempts = 100;
		return spawner;
	}

	static LootGroup Loot(float chance, int count, params LootItem[] items)
	{
		// Every call in this file passes chance 1 and count 1.
		var group = new LootGroup { chance = chance, count = count };
		group.items.AddRange(items);
		return group;
	}

	// The workbench's window: ingredients go in, the recipe of the bench's book that they match is
	// crafted into the result slots. Its one recipe makes a blade from iron and wood; a fire root
	// makes it a blade of fire, and much iron makes it sharp.
	static void BuildCraftingWindow(RecipeBook bench)
	{
		var window = bench.gameObject.AddComponent<PlayerCraftingWindow>();
		window.appearance.draw = false;
		window.recipeBook = bench;
		window.itemContainer = Prefab<CraftingItemContainer>("Crafting Slots", window.transform);
		((CraftingItemContainer)window.itemContainer).SavePrefixTag = "CraftingSlots";
		window.resultItemContainer = Prefab<CraftingItemContainer>("Crafting Results", window.transform);
		((CraftingItemContainer)window.resultItemContainer).SavePrefixTag = "CraftingResults";
		Slots("Ingredient Slots", window.transform, window.itemContainer, new Rect(380, 200, 380, 84));
		Slots("Result Slots", window.transform, window.resultItemContainer, new Rect(380, 300, 380, 84));
		window.craftButton = OldButton<GUIButton>("Craft", window.transform, "Craft", new Rect(440, 400, 120, 40));
		window.leftArrowButton = OldButton<GUIButton>("Previous Recipe", window.transform, "Previous Recipe", new Rect(380, 400, 50, 40));
		window.rightArrowButton = OldButton<GUIButton>("Next Recipe", window.transform, "Next Recipe", new Rect(570, 400, 50, 40));
		window.progressBar = Prefab<GUIProgressBar>("Crafting Progress", window.transform);
		window.progressBar.position.pixelInset = new Rect(380, 450, 240, 10);
		window.progressBar.position.ignoreTransformPosition = true;
		window.recipeCountLabel = Prefab<GUIObject>("Recipe Count", window.transform);
		window.PreviewIcon = Prefab<CraftingRecipeIcon>("Recipe Preview", window.transform);

		var recipe = Prefab<CraftingRecipe>("Blade Recipe", bench.transform);
		recipe.craftTime = 3f;
		// The blade needs 2 Metal and 1 Wood, plus an optional FireStarter, and takes a craft time
		// of 3.
		recipe.recipeComponents.Add(new CraftingRecipeComponent { tags = { RecipeComponentTag.Metal }, count = 2 });
		recipe.recipeComponents.Add(new CraftingRecipeComponent { tags = { RecipeComponentTag.Wood }, count = 1 });
		recipe.recipeComponents.Add(new CraftingRecipeComponent { tags = { RecipeComponentTag.FireStarter }, count = 1, isOptional = true });
		var result = Prefab<RecipeResult>("Blade", recipe.transform);
		result.itemPrefab = _items["Blade"].gameObject;
		result.minimumPower.tag = RecipeComponentTag.Metal;
		var fire = Prefab<RecipeAffixBranch>("Fire Branch", result.transform);
		fire.exclusive = true;
		// Fire Root was given FireStarter power 3 in BuildItemPrefabs, equal to this minimum.
		fire.minimumPower = new CraftingPower { tag = RecipeComponentTag.FireStarter, power = 3 };
		Prefab<RecipeAffixLeaf>("Of Fire", fire.transform).suffix = "Fire";
		var plain = Prefab<RecipeAffixBranch>("Metal Branch", result.transform);
		plain.exclusive = true;
		// Each Iron Ore carries Metal power 2, the same as this branch's minimum. Both branches
		// are exclusive.
		plain.minimumPower = new CraftingPower { tag = RecipeComponentTag.Metal, power = 2 };
		Prefab<RecipeAffixLeaf>("Sharp", plain.transform).prefix = "Sharp";

		var oils = Prefab<CraftingRecipe>("Oil Recipe", bench.transform);
		oils.craftTime = 2f;
		oils.recipeComponents.Add(new CraftingRecipeComponent { tags = { RecipeComponentTag.Wood }, count = 1 });
		oils.recipeComponents.Add(new CraftingRecipeComponent { tags = { RecipeComponentTag.FireStarter }, count = 1 });
		var oil = Prefab<RecipeResultFromPrefabSelector>("Weapon Oil", oils.transform);
		oil.minimumPower.tag = RecipeComponentTag.FireStarter;
		// Both oils have chance 1, so either one can be chosen.
		oil.GetComponent<PrefabSelector>().prefabs = new[] { new LootItem { prefab = _items["Moon Oil"].gameObject, chance = 1f }, new LootItem { prefab = _items["Venom Oil"].gameObject, chance = 1f } };
	}

	// The merchants' quests: bring iron ore for gold.
	static void BuildQuests()
	{
		var master = Make<MerchantQuestMaster>("Merchant Quests");
		master.gameObject.AddComponent<PrefabSelectorTree>();
		var quest = Prefab<Quest>("Iron For Gold");
		quest.id = 1;
		quest.questName = "Iron for gold";
		var pay = quest.gameObject.AddComponent<RemovePlayerItemsAction>();
		// As a condition, the quest takes 3 Iron Ore from the player, and it then gives 25 Gold
		// Coins.
		pay.isCondition = true;
		pay.items = new[] { Count("Iron Ore", 3) };
		quest.gameObject.AddComponent<GivePlayerItemsAction>().items = new[] { Count("Gold Coin", 25) };
		// The quest prefab is listed under the master through a weighted reference that carries
		// the quest's name.
		var leaf = Make<PrefabReference>("Iron For Gold", master.transform);
		leaf.prefab = quest.gameObject;
		leaf.gameObject.AddComponent<WeightedObject>();
	}
}
