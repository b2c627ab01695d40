using System.Globalization;
using System.IO;
using UnityEngine;

// The boats: the boat item and the boat window that holds it, and the boat it places on the water as
// its prefab holds it: the hull to board or push, float points, the sail, the wheel with its rudder,
// the ladder, and the wind vane and compass.
public static partial class Scenes
{
	// The boat item goes into the reference table with the other items.
	static void BuildBoatItem()
	{
		var boat = Prefab<BoatItem>("Sailboat");
		boat.id = 16;
		boat.title = "Sailboat";
		boat.icon = Blank();
		boat.price = 100;
		boat.tags.Add(ItemTag.Boat);
		boat.minPlacementDistance = 6f;
		boat.boatPrefab = BuildBoatPrefab();
		_items[boat.title] = boat;
	}

	// The boat window (Boat key) with its boat container. The camp's wreck, once repaired, gives the boat
	// with a fishing rod and bait.
	static void BuildBoatWindow()
	{
		var window = Make<BoatWindowGUI>("Boat Window");
		window.appearance.draw = false;
		window.openButton = InputActionType.Boat;
		var boats = Container<BoatItemContainer>("Boats", window.transform);
		window.gameObject.AddComponent<BoatWindow>().itemContainer = boats;
		Slots("Boat Slots", window.transform, boats, new Rect(20, 60, 380, 84));

		var repaired = _prefabs.Find("Repaired Boat");
		var gear = repaired.gameObject.AddComponent<AddChildrenToInventory>();
		gear.waitForLoadComplete = false;
		gear.stackSize = 5;
		// At the merchant, the boat's sell dialog breaks it up for wood.
		_items["Sailboat"].gameObject.AddComponent<SalvageableItem>().GetComponent<Lootable>().lootGroups.Add(Loot(1f, 1, new LootItem { prefab = _items["Wood"].gameObject, minStackSize = 3, maxStackSize = 3 }));
		foreach(var title in new[] { "Sailboat", "Fishing Rod", "Bait Worms" }) ItemCopy(title, repaired, 1);
	}

	static GameObject BuildBoatPrefab()
	{
		var boat = Prefab("Boat");
		boat.tag = "Boat";
		var body = boat.AddComponent<Rigidbody>();
		body.mass = 10f;
		body.drag = 0.4f;
		body.angularDrag = 5f;
		var floats = boat.AddComponent<FloatPointMaster>();
		floats.upwardForce = 50f;
		floats.fpMaxDepth = 1f;
		boat.AddComponent<WaterDrag>();
		boat.AddComponent<VirtualPositionRigidbody>();
		boat.AddComponent<MoveVessel>();
		boat.AddComponent<DragByRotation>();
		foreach(var corner in new[] { new Vector3(-1, -0.2f, -2), new Vector3(1, -0.2f, -2), new Vector3(-1, -0.2f, 2), new Vector3(1, -0.2f, 2) })
		{
			var point = Prefab<FloatPoint>("Float Point", boat.transform);
			point.transform.localPosition = corner;
			point.gameObject.AddComponent<FloatPoint2>();
		}

		// The hull: from the water the player boards it, from land pushes it.
		var hull = Prefab<BoatInteractionModel>("Hull", boat.transform);
		hull.gameObject.tag = "Boat";
		var box = hull.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.5f, 0);
		box.size = new Vector3(2.4f, 1.4f, 6f);
		hull.gameObject.AddComponent<WorldInteractable>();
		// Boarding drops the player onto the deck from above it, however the hull pitches.
		hull.teleportLoc = Prefab("Deck", boat.transform).transform;
		hull.teleportLoc.localPosition = new Vector3(0, 4f, -2.6f);
		var ladder = Prefab<BoatLadder>("Ladder", boat.transform);
		ladder.gameObject.layer = 2;
		ladder.transform.localPosition = new Vector3(0, -0.2f, -3.3f);
		var step = ladder.gameObject.AddComponent<BoxCollider>();
		step.isTrigger = true;
		step.size = new Vector3(1f, 2f, 0.6f);

		var sail = Interactable<Sail>("Sail", boat.transform, new Vector3(0, 1.2f, 1f));
		sail.GetComponent<BoxCollider>().center = new Vector3(0, 2.5f, 0);
		sail.GetComponent<BoxCollider>().size = new Vector3(2f, 4f, 0.3f);
		sail.sailRenderer = sail.gameObject.AddComponent<MeshRenderer>();
		sail.toggleSound = Silence("Sail Rustle");
		sail.openSound = Silence("Sail Open");
		sail.firstSailMusic = Silence("Open Sea", 60f);
		sail.sailPower = 10f;
		sail.windPower = 60f;
		Prefab<PointAlongWind>("Wind Vane", sail.transform).transform.localPosition = new Vector3(0, 4.7f, 0);

		var rudder = Prefab<TurnRudder>("Rudder", boat.transform);
		rudder.transform.localPosition = new Vector3(0, 0, -3.1f);
		rudder.targetRigidbody = body;
		rudder.turnForce = 0.3f;
		var wheel = Interactable<TurnWheel>("Wheel", boat.transform, new Vector3(0, 1.2f, -1f));
		wheel.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		wheel.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 0.3f);
		wheel.targetRigidbody = body;
		wheel.rudder = rudder;
		wheel.rotationSpeed = 10f;
		wheel.returnSpeed = 0.1f;
		Prefab<PointNorth>("Compass", wheel.transform).transform.localPosition = new Vector3(0.6f, 1f, 0);
		return boat;
	}

	// What the player would check at sea: the boat, the fishing line, the cursor and the pause.
	public static void DescribeSea(TextWriter output)
	{
		var boat = BoatMaster.currentBoat;
		if(boat)
		{
			var sail = boat.GetComponentInChildren<Sail>();
			output.WriteLine("boat at " + boat.transform.position + ", heading " + Mathf.RoundToInt(boat.transform.eulerAngles.y) + "°, speed "
				+ boat.rigidbody.velocity.magnitude.ToString("0.0", CultureInfo.InvariantCulture) + (BoatMaster.speedBonus != 0 ? " (speed bonus " + BoatMaster.speedBonus + ")" : "") + ", sail " + (sail.isActive ? "up" : "down") + ", rudder "
				+ Mathf.RoundToInt(boat.GetComponentInChildren<TurnRudder>().currentDegrees) + "°, wind vane " + Mathf.RoundToInt(boat.GetComponentInChildren<PointAlongWind>().transform.eulerAngles.y) + "°"
				+ (Framework.playerMovement.floorTransform == boat.transform ? ", player aboard" : ""));
		}
		var catcher = FishingMaster.instance ? FishingMaster.instance.currentFishCatcher : null;
		if(catcher)
			output.WriteLine("bobber at " + catcher.transform.position + (OceanMaster.IsLocUnderwater(catcher.transform.position) ? " in the water" : "") + ", line tightness "
				+ catcher.GetComponent<LineRendererUpdater>().secondTightness.ToString("0.##", CultureInfo.InvariantCulture) + (catcher.isBiting ? ", a fish bites" : ""));
		if(GUIMaster.instance) output.WriteLine("mouse " + (MouseMaster.isLocked ? "locked" : "free") + (Time.timeScale == 0f ? ", game paused" : ""));
	}
}
