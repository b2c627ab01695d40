using UnityEngine;

// Fishing: a rod that casts a bobber on a line, bait, the fish, and FishingMaster's tree of the fish
// that bite: by day mackerel and cod, by night eels, and at any hour an old boot.
public static partial class Scenes
{
	static void BuildFishingItems()
	{
		var rod = NewItem("Fishing Rod", 17, 0, 15, ItemTag.MainHand);
		var pole = Handheld<HandheldFishingPole>(rod);
		pole.tip = Prefab("Rod Tip", pole.transform).transform;
		pole.tip.localPosition = new Vector3(0, 0.5f, 1.5f);
		pole.baitID = 18;
		pole.castForce = 40f;
		pole.bobberPrefab = BuildBobberPrefab();
		NewItem("Bait Worms", 18, 20, 1).canActivate = true;
		NewItem("Mackerel", 19, 10, 3);
		NewItem("Cod", 20, 10, 4);
		NewItem("Eel", 21, 10, 5);
		NewItem("Old Boot", 22, 0, 0);
	}

	// The bobber floats; its line runs to the rod's tip, tightens and pulls it back past 25 metres.
	static GameObject BuildBobberPrefab()
	{
		var bobber = Prefab("Bobber");
		var body = bobber.AddComponent<Rigidbody>();
		body.mass = 0.1f;
		body.drag = 1f;
		var floats = bobber.AddComponent<FloatPointMaster>();
		floats.upwardForce = 2f;
		floats.fpMaxDepth = 0.5f;
		bobber.AddComponent<WaterDrag>();
		Prefab<FloatPoint>("Float Point", bobber.transform).gameObject.AddComponent<FloatPoint2>();
		bobber.AddComponent<TetherToTransform>().forcePerMeter = 0.002f;
		bobber.AddComponent<TightenLineWhenFarAway>();
		var catcher = bobber.AddComponent<FishCatcher>();
		catcher.minBiteWait = 3f;
		catcher.maxBiteWait = 8f;
		catcher.biteTug = 0.1f;
		catcher.biteSound = Silence("Fish Bite", 2f);
		return bobber;
	}

	static void BuildFishing()
	{
		var master = Make<FishingMaster>("Fishing");
		master.fishTree = Make<ConditionTree>("Fish Tree", master.transform);
		var day = Make<TimeOfDayCondition>("Day Waters", master.fishTree.transform);
		day.startTime = 6f;
		day.endTime = 20f;
		Fish("Mackerel", 200f, day.transform);
		Fish("Cod", 100f, day.transform);
		var night = Make<TimeOfDayCondition>("Night Waters", master.fishTree.transform);
		night.startTime = 20f;
		night.endTime = 6f;
		Fish("Eel", 100f, night.transform);
		Fish("Old Boot", 20f, master.fishTree.transform);
	}

	static void Fish(string title, float weight, Transform parent)
	{
		var fish = Make<CatchableFishNode>(title, parent);
		fish.baseWeight = weight;
		fish.itemPrefab = _items[title].gameObject;
	}
}
