using UnityEngine;

// The timed events and the camp's things that act on conditions: the EventMaster with a night watch
// that spans midnight, the noon heat, the evening upkeep of a coin and the shrine's blessing, which a
// starter begins; a moon shrine that takes a ginger root at night, once, and a bramble a sword clears.
public static partial class Scenes
{
	static GameObject _blessing;

	static void BuildEvents()
	{
		var master = Make<EventMaster>("Events").transform;
		_shanty.gameEvent = Event<LogMessageEvent>("Night Watch", master, 21, 3);
		Event<ModifyPlayerStatEvent>("Noon Heat", master, 12, 15).statMods = new[] { new UnitStatValue(UnitStat.MaxCombatStamina, -30) };
		Event<RemoveInventoryItemEvent>("Camp Upkeep", master, 18, 19).itemID = 58;
		var blessing = Event<ModifyPlayerStatEvent>("Moon Blessing", master, 0, 0);
		blessing.timeDependent = false;
		blessing.statMods = new[] { new UnitStatValue(UnitStat.MaxHealth, 20), new UnitStatValue(UnitStat.Health, 20) };
		_blessing = blessing.gameObject;
		_blessing.AddComponent<EventStarter>();
	}

	// An event of every day, from one hour to another.
	static T Event<T>(string name, Transform master, int start, int end) where T : GameEvent
	{
		var gameEvent = Make<T>(name, master);
		gameEvent.name = name;
		gameEvent.recurrence = GameEvent.enRecurrence.daily;
		gameEvent.startTime = new TimeObject(0, 0, start, 0, 0);
		gameEvent.endTime = new TimeObject(0, 0, end, 0, 0);
		return gameEvent;
	}

	// The shrine's offering, when its conditions hold, gives a draught, marks the offering, starts the
	// blessing and lights a glow; else the shrine is silent.
	static Component[] BuildEventThings()
	{
		var shrine = Interactable<SparkActionOnInteract>("Moon Shrine", null, Vector3.zero);
		shrine.gameObject.AddComponent<ConditionalSelector>();
		var offering = Prefab<ConditionalActions>("Offering", shrine.transform).gameObject;
		var night = offering.AddComponent<TimeOfDayCondition>();
		night.startTime = 20;
		night.endTime = 4;
		var once = offering.AddComponent<SavedIntFromListCondition>();
		once.key = "Moon Shrine";
		once.val = 1;
		once.not = true;
		var ginger = offering.AddComponent<RemovePlayerItemsAction>();
		ginger.isCondition = true;
		ginger.items = new[] { Count("Ginger Root", 1) };
		offering.AddComponent<GivePlayerItemsAction>().items = new[] { Count("Healing Draught", 1) };
		var mark = offering.AddComponent<AddIntFlagAction>();
		mark.key = "Moon Shrine";
		mark.val = 1;
		var bless = offering.AddComponent<SendMessageToGameObject>();
		bless.targetGameObject = _blessing;
		bless.message = "StartEvents";
		var glow = offering.AddComponent<SpawnPrefabAction>();
		glow.prefab = Prefab<Light>("Moon Glow").gameObject;
		glow.offset = new Vector3(0, 2, 0);
		ItemCopy("Moon Oil", glow.prefab.transform, 1).gameObject.AddComponent<AddToInventory>().waitForLoadComplete = false;
		Prefab<ConditionalActions>("Silence", shrine.transform).gameObject.AddComponent<InfoTextAction>().infoText = "The shrine is silent.";

		var bramble = Interactable<SparkActionOnInteract>("Bramble", null, Vector3.zero);
		bramble.gameObject.AddComponent<HaveItemCondition>().itemPrefab = _items["Sword"].gameObject;
		bramble.gameObject.AddComponent<GivePlayerItemsAction>().items = new[] { Count("Wood", 2) };
		bramble.gameObject.AddComponent<DestroyGameObjectAction>();
		return new Component[] { shrine, bramble };
	}
}
