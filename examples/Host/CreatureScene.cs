using BTree;
using UnityEngine;

// Creatures: the boar's legs, senses and tusks with the mind it copies and runs, and the herd that the
// home island keeps round the camp, which refills some hours after a kill and brings crows to the kill.
public static partial class Scenes
{
	// The boar walks the nav grid, sees the player within 20 units ahead, hears sounds and gores within reach.
	// Its walking capsule is on the layer that rays ignore, so hits and looks reach the body.
	static void Creature(GameUnit boar)
	{
		var go = boar.gameObject;
		go.layer = 2;
		var body = go.AddComponent<CharacterController>();
		body.center = new Vector3(0, 0.5f, 0);
		body.radius = 0.4f;
		body.height = 1f;
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		go.AddComponent<NavUnit>().stopShortDistance = 1.6f;
		go.AddComponent<AIVision>().acuity = 20f;
		Prefab<AIVisionEyeTransform>("Boar Eye", boar.transform).transform.localPosition = new Vector3(0, 0.8f, 1f);
		go.AddComponent<AIHearing>();
		go.AddComponent<AITarget>().gainTargetSound = Silence("Boar Snort");
		var gore = go.AddComponent<SpiderAIAttack>();
		gore.attackSound = Silence("Boar Squeal");
		gore.attackReach = 2f;
		gore.poisonChance = 0f;
		gore.hitMessage.AddPower(HitMessageTag.Pierce, 5f);
		go.AddComponent<AIBehaviorTreePrefab>().behaviorTree = BuildBoarMind();
	}

	// The boar's mind: it charges what it sees and gores it within reach, else stops to face a sound,
	// else walks home if it can, wanders a little and rests.
	static GameObject BuildBoarMind()
	{
		var root = Prefab<BehaviorTreeRoot>("Boar Mind");
		var mind = Prefab<Selector>("Mind", root.transform);
		root.child = mind;

		var fight = Prefab<Sequence>("Fight", mind.transform);
		var look = Prefab<AIVisionLeaf>("Look", fight.transform);
		var chase = Prefab<FollowTargetLeaf>("Chase", fight.transform);
		var ifClose = Prefab<IgnoreFailure>("If Close", fight.transform);
		var inReach = Prefab<WithinStopDistanceDecorator>("In Reach", ifClose.transform);
		var gore = Prefab<Sequence>("Gore", inReach.transform);
		gore.children.AddRange(new Behavior[] { Prefab<TurnTowardsTargetLeaf>("Face Target", gore.transform), Prefab<SkeletonAttackLeaf>("Bite", gore.transform) });
		fight.children.AddRange(new Behavior[] { look, chase, ifClose });

		var listen = Prefab<Sequence>("Listen", mind.transform);
		var heard = Prefab<TurnTowardsSoundLeaf>("Heard", listen.transform);
		var hear = Prefab<AIHearingLeaf>("Hear", listen.transform);
		var faceSound = Prefab<TurnTowardsPositionLeaf>("Face Sound", listen.transform);
		faceSound.targetLeaf = hear;
		var pause = Prefab<Timer>("Pause", listen.transform);
		pause.minSeconds = 2f;
		pause.maxSeconds = 3f;
		listen.children.AddRange(new Behavior[] { heard, hear, faceSound, Prefab<StopMovementLeaf>("Stop", listen.transform), pause });

		var roam = Prefab<Sequence>("Roam", mind.transform);
		var home = Prefab<HomePositionLeaf>("Home", roam.transform);
		var spot = Prefab<RandomWalkableLocationLeaf>("Spot", roam.transform);
		spot.radius = 10f;
		var rest = Prefab<Timer>("Rest", roam.transform);
		rest.minSeconds = 3f;
		rest.maxSeconds = 6f;
		var back = Prefab<IgnoreFailure>("Back", roam.transform);
		Walk("Go Home", back.transform, home);
		roam.children.AddRange(new Behavior[] { home, back, spot, Walk("Wander", roam.transform, spot), rest });
		mind.children.AddRange(new Behavior[] { fight, listen, roam });
		return root.gameObject;
	}

	static MoveToPositionLeaf Walk(string name, Transform parent, GetPositionLeaf to)
	{
		var walk = Prefab<MoveToPositionLeaf>(name, parent);
		walk.positionLeaf = to;
		walk.moveType = MovementType.Walk;
		return walk;
	}

	// The herd: two boars at spots well away from the camp's things, each back one to four game hours
	// after a kill; when the last one falls, crows gather there, once.
	static SpawnGroupAddon BuildHerd(LocationChooserAddon camp)
	{
		var group = Prefab<SpawnGroup>("Boar Herd");
		group.prefabs.Add(new SpawnGroupPrefab { prefab = BuildBoar().gameObject });
		var wipedOut = group.gameObject.AddComponent<SpawnGroupCountEventStarter>();
		wipedOut.compareType = CompareType.Less;
		wipedOut.threshold = 1;
		var crows = group.gameObject.AddComponent<SpawnAtSpawnGroupLastKillPos>();
		crows.name = "Crows";
		crows.timeDependent = false;
		crows.prefab = Prefab("Carrion Crows");
		crows.delay = 2f;
		crows.spawnMessage = "Crows gather where the boar fell.";
		crows.spawnSound = Silence("Caw");

		var herd = Prefab<SpawnGroupAddon>("Herd", camp.transform);
		herd.spawnGroupPrefab = group.gameObject;
		herd.centerLocs = camp;
		herd.radiusFromCenter = 90f;
		herd.minSpawnPointCount = herd.maxSpawnPointCount = 3;
		herd.exclusiveRadius = 25f;
		herd.chooseLocationAttempts = 100;
		herd.maxSlope = 10f;
		herd.minSpawnCount = herd.maxSpawnCount = 2;
		herd.respawnEnabled = true;
		herd.minRespawnHours = 2f;
		herd.maxRespawnHours = 3f;
		herd.respawnVariance = 1f;
		return herd;
	}
}
