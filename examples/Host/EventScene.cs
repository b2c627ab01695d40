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

		// The first time a creature's target changes, the hunt begins.
		var hunted = Event<LogMessageEvent>("Hunted", master, 0, 0);
		hunted.timeDependent = false;
		var hunt = hunted.gameObject.AddComponent<ConditionalMessageSender>();
		hunt.metMessage = "StartEvents";
		hunt.notMetMessage = "";
		hunted.gameObject.AddComponent<AnyTargetUpdatedConditionalSparker>();
		hunted.gameObject.AddComponent<EventStarter>();

		// What the player carries: a sense of its wounds, now and then, and a chart that tells when it
		// leaves the home island's cell.
		var player = _made.Find(g => g.name == "Player").transform;
		var wounds = Marker<PlayerDamageTakenConditionalSparker>("Wounds", player, "You are badly hurt.");
		Compare(wounds.AddComponent<UnitStatCondition>(), UnitStat.Health, CompareType.Less, 50);
		Cooldown(wounds, 10f);
		var away = Marker<ChangedGridLocConditionalSparker>("Chart", player, "You have left home waters.").AddComponent<WorldGridDistanceCondition>();
		away.compareType = CompareType.GreaterEqual;
		away.threshold = 1;
		away.direction = WorldDirection.Any;
	}

	// The sword's slash lands a mighty blow while the player is strong; the helmet is strapped on.
	static void BuildItemMarkers()
	{
		var slash = _items["Sword"].GetComponentsInChildren<HandheldSwingAnimation>(true)[0];
		var blow = Marker<HandheldSwingAnimationHitConditionalSparker>("Mighty Blow", slash.transform, "A mighty blow!");
		blow.GetComponent<HandheldSwingAnimationHitConditionalSparker>().swingAnimation = slash;
		var strong = blow.AddComponent<StatBuffedOnPlayerCondition>();
		strong.stat = UnitStat.Strength;
		strong.not = false;
		Marker<ItemActivatedConditionalSparker>("Helmet Strap", _items["Iron Helmet"].transform, "The helmet fits snugly.");
	}

	// A conditional that tells the player something when its sparker fires and its conditions hold.
	static GameObject Marker<T>(string name, Transform parent, string info) where T : ConditionalSparker
	{
		var marker = Prefab<ConditionalActions>(name, parent).gameObject;
		marker.AddComponent<T>();
		marker.AddComponent<InfoTextAction>().infoText = info;
		return marker;
	}

	static void Compare(UnitStatCondition condition, UnitStat stat, CompareType compare, float threshold)
	{
		condition.stat = stat;
		condition.compareType = compare;
		condition.statThreshold = threshold;
	}

	static void Cooldown(GameObject marker, float seconds)
	{
		var cooldown = marker.AddComponent<TimePassedCondition>();
		cooldown.time = seconds;
		cooldown.prewarm = true;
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

		// A stone in the camp: when the player wades out of the sea onto dry land, a crab scuttles out
		// somewhere it can walk.
		var camp = _prefabs.Find("Camp");
		var shore = Marker<PlayerSwimStateChangeConditionalSparker>("Shore Stone", camp, "You wade ashore.");
		shore.transform.localPosition = new Vector3(3, 0, -3);
		shore.GetComponent<PlayerSwimStateChangeConditionalSparker>().onEnter = false;
		var wet = shore.AddComponent<TimeSincePlayerInWaterCondition>();
		wet.compareType = CompareType.Less;
		wet.threshold = 1f;
		shore.AddComponent<FloatPoint2>();
		shore.AddComponent<floatPointUnderwaterCondition>().not = true;
		var crab = shore.AddComponent<SpawnNavgridPrefabAction>();
		crab.prefab = Prefab("Shore Crab");
		crab.placeOnSolidGround = true;
		// A hunter's mark: crouching or sprinting near it, now and then, reminds of the hunt; and a thicket
		// that hides who stands in it.
		var hunter = Marker<PlayerMovementStateChangedConditionalSparker>("Hunter's Mark", camp, "You move like a hunter.");
		hunter.transform.localPosition = new Vector3(-3, 0, -3);
		hunter.GetComponent<PlayerMovementStateChangedConditionalSparker>().crouch = true;
		hunter.GetComponent<PlayerMovementStateChangedConditionalSparker>().sprint = true;
		Cooldown(hunter, 5f);
		var thicket = Prefab<VisionConcealer>("Thicket", camp);
		thicket.transform.localPosition = new Vector3(0, 0, -8);
		var leaves = thicket.gameObject.AddComponent<BoxCollider>();
		leaves.isTrigger = true;
		leaves.center = new Vector3(0, 1, 0);
		leaves.size = new Vector3(6, 6, 6);

		return new Component[] { shrine, bramble };
	}
}
