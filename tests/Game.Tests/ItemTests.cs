/*
 * Drives the camp scene the way a player would and checks the inventory, equipment, crafting,
 * loot, merchant and placement results. ItemTest adds helpers on top of CampTest: Use interacts
 * with a named object, Give puts items straight into the inventory by id, and Shown, LookDownAt
 * and InfoShows read the text that Screen() returns. Each test starts a fresh game with
 * NewGameAtCamp, then sends input as short command strings such as "press", "click", "type",
 * "axis" and "wait". Two tests save, restart and continue to check that state survives a new run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The items at the camp: the player starts with a sword, books, a lantern, bread and ten coins.
public abstract class ItemTest : CampTest
{
	/// <summary>
	/// Turns toward the named object with Face at 2.5, then presses Interact and waits a tenth of a
	/// second so the interaction can take effect before the caller checks anything.
	/// </summary>
	protected void Use(string name)
	{
		Face(name, 2.5f);
		Input("press Interact", "wait 0.1");
	}

	// What the inventory shows of a container, e.g. "Wood x3, Iron Ore x2".
	protected string Shown(string container)
	{
		// Picks the first screen line that starts with "container NAME:". For example, "container
		// Materials: Wood x3" gives "Wood x3".
		var line = Screen().Split('\n').FirstOrDefault(l => l.StartsWith("container " + container + ":"));
		// Keeps only the text after the first colon, trimmed. A container with no line gives null,
		// while an empty container gives "", which is what the tests assert for emptied slots.
		return line == null ? null : line.Substring(line.IndexOf(':') + 1).Trim();
	}

	// Looks down from level, a little at a time, until the view meets the named collider.
	protected void LookDownAt(string name)
	{
		// Takes at most 15 steps of Mouse Y -1 for 0.05 s each, resetting the axis after every
		// step. If the collider is never seen it stops without failing, so the caller's later
		// assertion is what catches it.
		for(int i = 0; i < 15 && !Screen().Contains("looking at: " + name); i++) Input("axis Mouse Y -1", "wait 0.05", "axis Mouse Y 0");
	}

	// Waits, a little at a time, until the info text, which shows one message after another, shows text.
	protected bool InfoShows(string text)
	{
		// Polls up to 40 times at 0.25 s, so it waits at most about 10 s, and stops as soon as the
		// message appears.
		for(int i = 0; i < 40 && !Screen().Contains("gui: " + text); i++) Input("wait 0.25");
		// Checks again after the loop, because the loop can also end by running out of tries.
		return Screen().Contains("gui: " + text);
	}

	/// <summary>
	/// Static because it uses only the Inventory and SaveMaster singletons and none of the test's
	/// input helpers.
	/// </summary>
	protected static void Give(int id, int count)
	{
		// Looks up the prefab for the id in the save's item reference table and adds count copies
		// as one ItemCount, without any pickup or dialog.
		Inventory.instance.AddItem(new ItemCount { itemPrefab = SaveMaster.instance.itemReferenceTable.GetPrefab(id), count = count });
	}
}

public class ReceiveItemTests : ItemTest
{
	[Fact]
	public void PickupsLootAndStartingItemsGoIntoTheInventoryStackByIdAndStayCollected()
	{
		NewGameAtCamp();
		Input("press Inventory", "wait 0.5");
		// Checks the starting contents before anything is picked up, which the stacking test below
		// also relies on.
		Assert.Equal("Journal, Sextant, Lantern, Bread x3", Shown("Consumables"));
		Assert.Equal("Gold Coin x10", Shown("Bag"));
		Use("Driftwood(Clone)");
		Assert.Equal("Wood x1", Shown("Materials"));
		Use("Supply Crate(Clone)");
		// Wood goes from 1 to 3 because the crate adds to the existing stack. The iron count is
		// left open, since only its prefix is asserted.
		Assert.StartsWith("Wood x3, Iron Ore x", Shown("Materials"));
		Assert.Null(GameObject.Find("Supply Crate(Clone)"));
		Input("press Inventory", "wait 0.5");
		SaveFromThePauseMenu();

		Restart();
		// Space skips the splash, Continue loads the saved game, and 20 s gives the world time to
		// load.
		Input("press Space", "wait 0.05", "click Continue", "wait 20");
		// The driftwood that was picked up stays gone after loading, while untouched objects such
		// as the ginger plant come back.
		Assert.Null(GameObject.Find("Driftwood(Clone)"));
		Assert.NotNull(GameObject.Find("Ginger Plant(Clone)"));
		Input("press Inventory", "wait 0.5");
		Assert.StartsWith("Wood x3, Iron Ore x", Shown("Materials"));
	}

	[Fact]
	public void AStackFillsUpToItsSizeAndTheRestStaysOutside()
	{
		NewGameAtCamp();
		// Id 1 is the bread stack, which already holds 3, so this brings it to 18.
		Give(1, 15);
		var more = ((GameObject)Object.Instantiate(SaveMaster.instance.itemReferenceTable.GetPrefab(1))).GetComponent<Item>();
		more.stackSize = 5;
		// Of the 5 extra, only 2 fit before the stack reaches 20. AddItem returns false, 3 stay on
		// the item, and the item is not parented into the inventory.
		Assert.False(Inventory.instance.AddItem(more));
		Assert.Equal(20, Inventory.instance.GetItemWithID(1).stackSize);
		Assert.Equal(3, more.stackSize);
		Assert.Null(more.transform.parent);
	}
}

public class ManageInventoryTests : ItemTest
{
	[Fact]
	public void ClicksMoveItemsACountSplitsAStackAndAHotkeyUsesItsItem()
	{
		NewGameAtCamp();
		// Clicking a piece of equipment in the open inventory equips it. The 0.6 s wait lets the
		// equipped slot update.
		Input("press Inventory", "wait 0.5", "click Sword", "wait 0.6");
		Assert.Equal("Sword", Shown("Equipped"));
		// One row of icons, the sword alone in it, is as high as a full one.
		Assert.Equal(42f, GameObject.Find("Equipped Slots").GetComponent<ItemContainerGUI>().itemColumnHeight);
		// A second click on the same item unequips it, and the list then appears in its own order.
		Input("click Sword", "wait 0.1");
		Assert.Equal("Leather Boots, Sword", Shown("Equipment"));
		Assert.Equal("", Shown("Equipped"));

		// Hovering over Bread while pressing Hotbutton3 binds the key. The empty hover then moves
		// the pointer off again.
		Input("hover Bread", "press Hotbutton3", "hover");
		Player.unitStats.SetStat(UnitStat.Food, 50);
		Input("press Inventory", "wait 0.5", "press Hotbutton3", "wait 0.1");
		// Food goes from 50 to 70, so one bread restored 20, and the stack drops from 3 to 2.
		Assert.Equal(70f, Player.unitStats.GetStat(UnitStat.Food), 0);
		Assert.Equal(2, Inventory.instance.GetItemWithID(1).stackSize);

		Use("Merchant(Clone)");
		Input("press Inventory", "wait 0.5", "click Bread");
		// With the merchant open, clicking a stack asks for a count before anything is sold.
		Assert.Contains("window Options Window open", Screen());
		Input("type Options Number 1", "click Options Button 1");
		Assert.Equal("Journal, Sextant, Lantern, Bread x1", Shown("Consumables"));
		// Selling 1 of the 2 breads leaves Bread x1 and raises the merchant's stock from 2 to 3.
		Assert.StartsWith("Bread x3", Shown("Merchant Stock"));
	}
}

public class EquipTests : ItemTest
{
	[Fact]
	public void AffixesApplyWhileEquippedAndTheSetBonusComesWithTheSecondPiece()
	{
		NewGameAtCamp();
		Give(6, 1);
		Input("press Inventory", "wait 0.5", "click Sword", "wait 0.6");
		// The sword alone raises max combat stamina from 100 to 120 but leaves max health at 100.
		Assert.Equal(120f, Player.unitStats.GetStat(UnitStat.MaxCombatStamina));
		Assert.Equal(100f, Player.unitStats.GetStat(UnitStat.MaxHealth));
		Input("click Iron Helmet", "wait 0.1");
		// The helmet is the second piece worn, so health jumps to 160 and the set bonus message
		// appears.
		Assert.Equal(160f, Player.unitStats.GetStat(UnitStat.MaxHealth));
		Assert.Contains("gui: Iron set bonus", Screen());
		Input("click Iron Helmet", "wait 0.1");
		Assert.Equal(100f, Player.unitStats.GetStat(UnitStat.MaxHealth));
		// Taking the helmet off returns max health to 100, and the bar still reads full.
		Assert.Contains("bar Health Bar: 100%", Screen());
		Input("click Sword", "wait 0.1");
		Assert.Equal(100f, Player.unitStats.GetStat(UnitStat.MaxCombatStamina));
	}

	// The tester's boots, the merchant's charm, the helmet's lamp and the moonrock sword, which is
	// strong by night, change the player while worn; the berry bush drops a berry on a passer-by; the
	// worn charm makes the strength tonic last longer.
	[Fact]
	public void GearChangesThePlayerWhileWornAndTheBerryBushDropsBerries()
	{
		NewGameAtCamp();
		var motor = Player.instance.GetComponent<CharacterMotor>();
		// Records the base values so that later checks are relative offsets, not absolute numbers.
		float speed = motor.movement.maxForwardSpeed, jump = motor.jumping.baseHeight;
		Give(41, 1);
		Give(6, 1);
		Give(44, 1);
		Input("press Inventory", "wait 0.5", "click Leather Boots", "click Feather Charm", "click Iron Helmet", "click Moonrock Sword");
		// The night effect is announced through the info text, so InfoShows waits for it before
		// the stats are read.
		Assert.True(InfoShows("The moon lends you strength"));
		Assert.Equal(speed + 13f, motor.movement.maxForwardSpeed);
		Assert.Equal(jump + 11f, motor.jumping.baseHeight);
		Assert.Equal(12f, Player.instance.GetComponent<PlayerFootsteps>().hearDistance);
		Assert.Equal(25f, Player.playerMovement.dodgeStaminaConsumption);
		Assert.Equal(115f, Player.unitStats.GetStat(UnitStat.MaxCombatStamina));
		Assert.Contains("sound Helmet Lamp: Lamp Hiss", Screen());
		Assert.Equal(0.5f, Inventory.instance.GetItemWithID(44).GetComponent<HandheldItem>().model.GetComponent<Light>().intensity);
		Assert.Equal(25f, Player.unitStats.GetStat(UnitStat.Strength));
		// Closes the inventory and jumps. The 0.2 s wait covers the short strength buff, 25 to 45,
		// that the worn gear grants on a jump.
		Input("press Inventory", "wait 0.5", "press Jump", "wait 0.2");
		Assert.Equal(45f, Player.unitStats.GetStat(UnitStat.Strength));
		// After 4 s the jump buff has ended, so strength is back to 25.
		Input("wait 4", "press Inventory", "wait 0.5");
		Assert.Equal(25f, Player.unitStats.GetStat(UnitStat.Strength));

		// The inventory is still open from the line above, so these clicks take off every piece.
		// All the checks that follow expect the base values back.
		Input("click Leather Boots", "click Feather Charm", "click Iron Helmet", "click Moonrock Sword");
		Assert.Equal(speed, motor.movement.maxForwardSpeed);
		Assert.Equal(jump, motor.jumping.baseHeight);
		Assert.Equal(100f, Player.unitStats.GetStat(UnitStat.MaxCombatStamina));
		Assert.Equal(0f, Player.unitStats.GetStat(UnitStat.Strength));
		Assert.DoesNotContain("Lamp Hiss", Screen());
		Assert.Null(GameObject.Find("Updraft(Clone)"));
		// With no gear on, a jump must not add strength.
		Input("press Inventory", "wait 0.5", "press Jump", "wait 0.2");
		Assert.Equal(0f, Player.unitStats.GetStat(UnitStat.Strength));
		Input("wait 4");

		// Walks away to 8 and back to 1.4 up to ten times, until a berry with id 34 has been
		// dropped and collected. GetItemWithID is tested through Unity's object truth check.
		for(int i = 0; i < 10 && !Inventory.instance.GetItemWithID(34); i++) { Face("Berry Bush(Clone)", 8f); Face("Berry Bush(Clone)", 1.4f); }
		Assert.NotNull(Inventory.instance.GetItemWithID(34));

		Give(36, 1);
		Input("press Inventory", "wait 0.5", "click Feather Charm", "click Strength Tonic");
		// Only the wearing of the charm differs here, and the tonic's buff lasts 30 s.
		Assert.Equal(30f, Player.instance.transform.Find("Strength(Clone)").GetComponent<BuffStats>().duration);
	}
}

public class UseItemTests : ItemTest
{
	[Fact]
	public void FoodFeedsAndBuffsTheSextantTellsThePlaceTheJournalOpensAndADrinkHeals()
	{
		NewGameAtCamp();
		Input("press Inventory", "wait 0.5", "click Sextant");
		// The sextant's reading at the camp's starting spot is 0 East, 0 South.
		Assert.Contains("gui: You are at location 0 East, 0 South", Screen());
		Input("click Journal");
		Assert.Contains("gui: Day one. The boat is gone and the camp is all I have.", Screen());

		Player.unitStats.SetStat(UnitStat.Food, 50);
		Give(3, 1);
		float speed = Player.instance.GetComponent<CharacterMotor>().movement.maxForwardSpeed;
		// Bread gives +20 food. The ginger root gives +2 forward speed and +10 max combat stamina.
		Input("click Bread", "click Ginger Root", "wait 0.1");
		Assert.Equal(70f, Player.unitStats.GetStat(UnitStat.Food), 0);
		Assert.Equal(speed + 2f, Player.instance.GetComponent<CharacterMotor>().movement.maxForwardSpeed);
		Assert.Equal(110f, Player.unitStats.GetStat(UnitStat.MaxCombatStamina));
		Assert.Equal("Journal, Sextant, Lantern, Bread x2", Shown("Consumables"));

		Player.unitStats.SetStat(UnitStat.Health, 50);
		Give(4, 1);
		// The draught is clicked, the inventory is closed, and Fire1 is pressed, then 6 s pass so
		// the healing can run.
		Input("wait 0.1", "click Healing Draught", "wait 0.6", "press Inventory", "wait 0.5", "press Fire1", "wait 6");
		// Health starts at 50 and should end between 75 and 80. The range allows for timing
		// differences in the gradual heal.
		Assert.InRange(Player.unitStats.GetStat(UnitStat.Health), 75f, 80f);
		Assert.Null(Inventory.instance.GetItemWithID(4));
	}

	// Oils coat the held sword with a hit modifier or an effect; a purse gives
	// coins; the journal's click is logged; the bench's second recipe makes one oil or the other.
	[Fact]
	public void OilsCoatTheHeldSwordAPurseGivesCoinsAndTheOilRecipeMakesAnOil()
	{
		NewGameAtCamp();
		Give(42, 1);
		Give(43, 1);
		Give(45, 1);
		// The sword is equipped first so that the oils have a held sword model to coat.
		Input("press Inventory", "wait 0.5", "click Journal", "click Sword", "click Moon Oil", "click Venom Oil", "click Coin Purse");
		Assert.Contains("Journal was clicked", Debug.Lines());
		var model = GameObject.Find("Sword Model").transform;
		Assert.NotNull(model.Find("Moonlight(Clone)"));
		Assert.NotNull(model.Find("Venom(Clone)"));
		// The purse adds between 3 and 6 coins to the starting 10.
		Assert.InRange(Inventory.instance.money, 13, 16);
		// The message names the amount gained. For example, 14 coins gives "4 Gold Coin received".
		Assert.True(InfoShows(Inventory.instance.money - 10 + " Gold Coin received"));

		Give(8, 1);
		Give(9, 1);
		Input("press Inventory", "wait 0.5");
		Use("Workbench(Clone)");
		Input("press Inventory", "wait 0.5", "click Wood", "click Fire Root", "click Craft", "wait 2.5");
		// The argument order checks that the result is one of the two oils, so either outcome
		// passes.
		Assert.Contains(Shown("Crafting Results"), new[] { "Moon Oil x1", "Venom Oil x1" });
	}
}

public class CraftingTests : ItemTest
{
	[Fact]
	public void TheBenchCraftsTheMatchingRecipeAfterItsTimeAndTheFirstBranchWithThePowerNamesTheResult()
	{
		NewGameAtCamp();
		Give(7, 4);
		Give(8, 2);
		Give(9, 1);
		Use("Workbench(Clone)");
		Input("press Inventory", "wait 0.5", "click Iron Ore", "click Wood");
		// Before Craft is clicked, the bar is at 0% and the text shows 1/1.
		Assert.Contains("bar Crafting Progress: 0%", Screen());
		Assert.Contains("gui: 1/1", Screen());
		Input("click Craft", "wait 2");
		// At 2 s nothing has come out yet, and by 3.5 s the blade is done, so the craft time lies
		// between those two.
		Assert.Equal("", Shown("Crafting Results"));
		Input("wait 1.5");
		Assert.Equal("Sharp Blade", Shown("Crafting Results"));
		// The recipe used 2 of the 4 iron ore and 1 of the 2 wood. The rest stays in the slots for
		// the next craft.
		Assert.Equal("Iron Ore x2, Wood x1", Shown("Crafting Slots"));
		Input("click Fire Root", "click Craft", "wait 3.5");
		// Adding fire root to the leftovers matches a second recipe, which uses everything in the
		// slots.
		Assert.Equal("Sharp Blade, Blade of Fire", Shown("Crafting Results"));
		Assert.Equal("", Shown("Crafting Slots"));
		// Using the bench again moves the results into the equipment list.
		Use("Workbench(Clone)");
		Assert.Equal("Sword, Leather Boots, Sharp Blade, Blade of Fire", Shown("Equipment"));
	}
}

public class LootTests : ItemTest
{
	[Fact]
	public void TheChestOpensWithItsKeyAndItsLootMovesToTheInventory()
	{
		NewGameAtCamp();
		Use("Chest Lid");
		// The locked chest opens no loot window until the key stone has been used.
		Assert.DoesNotContain("window Loot Window open", Screen());
		Use("Key Stone(Clone)");
		Use("Chest Lid");
		Assert.Equal("Fire Root x1", Shown("Chest Contents"));
		// The chest's item is not in the inventory until it is clicked out of the chest.
		Assert.Null(Inventory.instance.GetItemWithID(10));
		Input("click Fire Root");
		Assert.Equal("", Shown("Chest Contents"));
		Use("Strongbox Lid");
		Assert.Equal("Iron Helmet, Hearty Stew x1, Bow, Arrow x5, Coin Purse, Home Stone, Iron Buckler, Moonrock Sword", Shown("Strongbox Contents"));
		Input("click Iron Helmet", "click Hearty Stew", "click Bow", "click Arrow", "click Coin Purse", "click Moonrock Sword", "click Home Stone", "click Iron Buckler");
		Assert.True(InfoShows("The blade hums in your hand."));
		// After everything has been taken, the empty strongbox lid disappears within about 3 s.
		Input("wait 3.1");
		Assert.Null(GameObject.Find("Strongbox Lid"));
		Input("press Inventory", "wait 0.5");
		// Only the equippable items join the equipment list. The fire root goes to materials.
		Assert.Equal("Sword, Leather Boots, Iron Helmet, Bow, Arrow x5, Moonrock Sword, Iron Buckler", Shown("Equipment"));
		Assert.Equal("Fire Root x1", Shown("Materials"));

		Give(5, 1);
		// Equips the sword, closes the inventory, and clicks Resume before going to the vein.
		Input("click Sword", "wait 0.6", "press Inventory", "wait 0.5", "click Resume");
		var vein = GameObject.Find("Iron Vein(Clone)").GetComponent<GameUnit>();
		Face("Iron Vein(Clone)", 1.8f);
		LookDownAt("Vein Body");
		// Strikes at most 20 times, 1.1 s apart, stopping once the vein dies.
		for(int i = 0; i < 20 && !vein.isDead; i++) Input("press Fire1", "wait 1.1");
		Assert.True(vein.isDead);
		Input("press Interact", "wait 0.1");
		Assert.Equal("Iron Ore x2", Shown("Vein Remains"));
		// Taking the last item from the remains closes the loot window within 6 s.
		Input("click Iron Ore", "wait 6");
		Assert.DoesNotContain("window Loot Window open", Screen());
	}
}

public class MerchantTests : ItemTest
{
	[Fact]
	public void BuyingTakesMoneySellingGivesItAndTheQuestPaysForIron()
	{
		NewGameAtCamp();
		Use("Merchant(Clone)");
		// Asks for 4 iron ore but ends with 3 and 1 coin left. That is 9 of the 10 coins spent, so
		// the purchase stops at 3 items at 3 coins each.
		Input("click Iron Ore", "type Options Number 4", "click Options Button 1");
		Assert.Equal(1, Inventory.instance.money);
		Input("click Healing Draught");
		// With 1 coin left the draught cannot be bought, so money stays the same.
		Assert.Equal(1, Inventory.instance.money);
		Assert.Equal("Bread x2, Iron Ore x1, Wooden Crate x1, Healing Draught, Antidote x1, Strength Tonic x1, Throwing Stone x2, Feather Charm, Powder Bomb x1, Ghost Tonic x1, Captain's Grog x1", Shown("Merchant Stock"));
		Assert.Equal(3, Inventory.instance.GetItemWithID(7).stackSize);
		Input("press Inventory", "wait 0.5", "click Journal", "click Bread", "type Options Number 3", "click Options Button 1");
		// Selling 3 bread raises money from 1 to 7, which is 2 coins each. Clicking the journal
		// does not sell it.
		Assert.Equal(7, Inventory.instance.money);
		Assert.Contains("Journal", Shown("Consumables"));

		Input("press Inventory", "wait 0.5");
		Use("Merchant(Clone)");
		Use("Merchant(Clone)");
		// Using the merchant twice completes the iron quest. The iron is taken and money rises by
		// 25, from 7 to 32.
		Assert.Equal(32, Inventory.instance.money);
		Assert.Null(Inventory.instance.GetItemWithID(7));
		Assert.True(StaticPositionalSaveMaster.instance.HasPosition("QuestComplete", GameObject.Find("Iron For Gold(Clone)").transform.GetVirtualPosition()));
	}

	// The sell dialog offers what the merchant's window does not trade, a boat in the boat window, and
	// breaks the salvageable boat from the repaired wreck up for wood.
	[Fact]
	public void TheSellDialogSalvagesABoatForWood()
	{
		NewGameAtCamp();
		Give(8, 2);
		Give(7, 1);
		Use("Wreck(Clone)");
		// Repairing the wreck uses the 2 wood and 1 iron ore given above and produces the boat
		// that is then offered for sale.
		Input("click Dialog Yes", "wait 0.1");
		Use("Merchant(Clone)");
		Input("press Boat", "wait 0.5", "click Sailboat");
		var screen = Screen();
		Assert.Contains("gui: Sailboat", screen);
		Assert.Contains("gui: Price Per: 100", screen);
		Input("click Sell 1");
		Assert.True(InfoShows("You manage to salvage some materials"));
		// Salvaging the sailboat adds 3 wood to the wood stack, which was emptied by the repair.
		Assert.Equal(3, Inventory.instance.GetItemWithID(8).stackSize);
		Assert.Equal("Raft", Shown("Boats"));
	}
}

public class PlaceObjectTests : ItemTest
{
	[Fact]
	public void ThePreviewFollowsTheViewFire1PlacesFire2CancelsAndTheShelfTakesALantern()
	{
		NewGameAtCamp();
		Input("press Inventory", "wait 0.5", "click Lantern", "wait 0.1");
		Assert.Contains("Left-click to place, Right-click to cancel, Q and E to rotate", Screen());
		var preview = GameObject.Find("Lantern Preview(Clone)").transform;
		var before = preview.position;
		Input("axis Mouse Y -1", "wait 0.3", "axis Mouse Y 0", "wait 0.1");
		// Only checks that the preview moved when the view tilted, not where it went.
		Assert.NotEqual(before, preview.position);
		Input("press Fire2", "wait 0.1");
		Assert.Null(GameObject.Find("Lantern Preview(Clone)"));

		Input("press Inventory", "wait 0.5", "click Lantern", "wait 0.1");
		var spot = GameObject.Find("Lantern Preview(Clone)").transform.position;
		Input("press Fire1", "wait 0.1");
		// Comparing the printed vectors compares rounded text rather than exact floats.
		Assert.Equal(spot.ToString(), GameObject.Find("Lantern Post(Clone)").transform.position.ToString());
		// Placing the lantern uses it up, so id 12 leaves the inventory.
		Assert.Null(Inventory.instance.GetItemWithID(12));

		Give(12, 1);
		Use("Lantern Shelf(Clone)");
		Assert.NotNull(GameObject.Find("Lantern On Shelf(Clone)"));
		Assert.Null(Inventory.instance.GetItemWithID(12));

		Give(8, 2);
		Give(7, 1);
		Use("Wreck(Clone)");
		Input("click Dialog Yes", "wait 0.1");
		Assert.Null(GameObject.Find("Wreck(Clone)"));
		Assert.NotNull(GameObject.Find("Repaired Boat(Clone)"));
		Assert.Null(Inventory.instance.GetItemWithID(8));

		// The lantern post and the repaired boat come back in the next run, the boat without its gear.
		var placed = GameObject.Find("Lantern Post(Clone)").transform.GetVirtualPosition() + " " + GameObject.Find("Repaired Boat(Clone)").transform.GetVirtualPosition();
		// The boat window count is read before saving so it can be compared after the restart.
		int boats = BoatWindow.instance.itemContainer.items.Count;
		SaveFromThePauseMenu();
		Restart();
		Input("press Space", "wait 0.05", "click Continue", "wait 20");
		Assert.Equal(placed, GameObject.Find("Lantern Post(Clone)").transform.GetVirtualPosition() + " " + GameObject.Find("Repaired Boat(Clone)").transform.GetVirtualPosition());
		Assert.Equal(boats, BoatWindow.instance.itemContainer.items.Count);

		// The crate shows red over the campfire, where it can't go, and white on the ground.
		Give(13, 1);
		Face("Campfire", 2.5f);
		Input("press Inventory", "wait 0.5", "click Wooden Crate", "wait 0.1");
		var crate = GameObject.Find("Placed Crate(Clone)").renderer.material;
		// The crate preview over the campfire is tinted red.
		Assert.Equal(Color.red, crate.color);
		Input("press Inventory", "wait 0.5", "axis Mouse X 1", "wait 0.5", "axis Mouse X 0", "wait 0.1");
		LookDownAt("Terrain");
		// Looking down until the terrain is in view turns the same material white.
		Assert.Equal(Color.white, crate.color);
	}
}
