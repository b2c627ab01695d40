using System.Linq;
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
		var gore = Creature<SpiderAIAttack>(boar, BuildBoarMind());
		gore.attackSound = Silence("Boar Squeal");
		gore.attackReach = 2f;
		gore.poisonChance = 0f;
		gore.hitMessage.AddPower(HitMessageTag.Pierce, 5f);
	}

	// A creature's legs, senses and attack, with the mind it copies and runs.
	static T Creature<T>(GameUnit boar, GameObject mind) where T : AIAttack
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
		go.AddComponent<AIBehaviorTreePrefab>().behaviorTree = mind;
		return go.AddComponent<T>();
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
	// after a kill; when the last one falls, crows gather there, once, unless the player stands by.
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
		crows.prefab.AddComponent<DespawnIfNearTagged>().compareTag = "Player";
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

	// The wild island's lairs, one creature kind to each, built as the boar is with other values: an ancient
	// guardian that wakes slowly and throws rocks in volleys (and strikes within two units), a troll whose stomp
	// hits all round it and that may flinch when hurt, two pirates that take turns with their swaying cutlasses,
	// and a spider queen whose bites bring spiderlings that hunt the player from birth, bite once and are spent.
	static void BuildLairs(AsyncTree decoration, LocationChooserAddon clearings)
	{
		var guardian = Beast<AncientGuardianAIAttack>("Ancient Guardian", "Guardian", 120, 8f, Volley);
		guardian.sqrMeleeDistance = 4f;
		guardian.hitMessage.AddPower(HitMessageTag.Blunt, 10f);
		guardian.rockSpawnPos = Prefab("Rock Hand", guardian.transform).transform;
		guardian.rockSpawnPos.localPosition = new Vector3(0, 2, 1);
		var rock = Prefab<ThrowTowardsPlayer>("Rockball");
		rock.velocity = 20f;
		rock.gameObject.AddComponent<Rigidbody>();
		rock.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		rock.gameObject.AddComponent<UnitEffectOnCollision>();
		var bruise = Prefab<DamageOverTimeEffect>("Bruise", rock.transform);
		bruise.duration = 2f;
		bruise.damagePerTick.AddPower(HitMessageTag.Blunt, 4f);
		guardian.rockballPrefab = rock.gameObject;
		Compare(Marker<DamageTakenConditionalSparker>("Wrath", guardian.transform, "The guardian's eyes blaze.").AddComponent<UnitStatCondition>(), UnitStat.Health, CompareType.Less, 60);
		var mind = guardian.GetComponent<AIBehaviorTreePrefab>().behaviorTree.GetComponent<BehaviorTreeRoot>();
		var waking = Prefab<Counter>("Waking", mind.transform);
		waking.maxCount = 30;
		waking.child = mind.child;
		mind.child = Prefab<Selector>("Mind", mind.transform);
		((Selector)mind.child).children.AddRange(new Behavior[] { waking, Prefab<BoolLeaf>("Stand Guard", mind.transform) });

		var troll = Beast<MonsterAIAttack>("Troll", "Troll", 80, 2.5f, inReach => Both("Stomp", inReach, Node<TurnTowardsTargetLeaf>("Face Target"), Node<SkeletonAttackLeaf>("Strike")));
		troll.damageSphereCenter = Prefab("Stomp Point", troll.transform).transform;
		troll.damageSphereCenter.localPosition = new Vector3(0, 0.5f, 3.5f);
		troll.hitMessage.AddPower(HitMessageTag.Blunt, 8f);
		troll.aoeSound = Silence("Stomp");
		mind = troll.GetComponent<AIBehaviorTreePrefab>().behaviorTree.GetComponent<BehaviorTreeRoot>();
		var hurt = Prefab<RecentlyDamagedDecorator>("Hurt", mind.transform);
		var flinch = Prefab<ChanceDecorator>("Flinch", hurt.transform);
		var stagger = Prefab<Sequence>("Stagger", flinch.transform);
		var pause = Prefab<Timer>("Pause", stagger.transform);
		pause.minSeconds = pause.maxSeconds = 1f;
		stagger.children.AddRange(new Behavior[] { Prefab<StopMovementLeaf>("Stop", stagger.transform), pause });
		var trollMind = Prefab<Selector>("Mind", mind.transform);
		trollMind.children.AddRange(new Behavior[] { hurt, mind.child });
		mind.child = trollMind;

		var pirate = Beast<PirateAIAttack>("Pirate", "Pirate", 50, 1.6f, inReach =>
		{
			var turn = Prefab<ResourceControl>("Crew Turn", inReach);
			turn.resourceKey = "Pirate Crew";
			return Strike(turn.transform);
		});
		pirate.colliderDuration = 0.6f;
		pirate.hitMessage.AddPower(HitMessageTag.Slash, 6f);
		var cutlass = Prefab<CastCollider>("Cutlass", pirate.transform);
		cutlass.radius = 0.3f;
		cutlass.offset = new Vector3(0, 1f, 1.5f);
		cutlass.layerMaskType = LayerMaskType.Physical;
		var sway = cutlass.gameObject.AddComponent<Animation>();
		sway.clip = new AnimationClip { name = "Sway", length = 1f, wrapMode = WrapMode.Loop };
		sway.clip.SetCurve("", typeof(Transform), "localEulerAngles.y", new AnimationCurve(new Keyframe(0, -60f), new Keyframe(0.5f, 60f), new Keyframe(1f, -60f)));

		var spiderling = Beast<SpiderAIAttack>("Spiderling", "Spiderling", 10, 1.2f, inReach => Strike(inReach, Node<StopTreeLeaf>("Spent")));
		spiderling.gameObject.AddComponent<TargetPlayerOnStart>();
		spiderling.poisonChance = 0f;
		spiderling.hitMessage.AddPower(HitMessageTag.Pierce, 2f);
		var queen = Beast<SpiderQueenAIAttack>("Spider Queen", "Queen", 90, 2f, Strike);
		queen.spiderPrefab = spiderling.gameObject;
		queen.spawnSpiderChance = 0.5f;
		queen.attackReach = 2.5f;
		queen.hitMessage.AddPower(HitMessageTag.Pierce, 6f);
		var brood = queen.GetComponent<GameUnit>().model;
		var stir = brood.AddComponent<SetAnimatorFloat>();
		stir.animator = brood.AddComponent<Animator>();
		stir.variable = "Brood";
		stir.val = 1f;
		brood.AddComponent<BehaviorTreeEngine>();

		var lairs = new Component[] { guardian, troll, pirate, queen }.Select((beast, i) => Lair(beast, i == 2 ? 2 : 1, clearings));
		decoration.children = decoration.children.Concat(lairs).ToArray();
	}

	// A kind of creature: its body, loot and senses as the boar's, and a mind that sees, chases and, within its
	// reach, does what the strike builds.
	static T Beast<T>(string name, string part, float health, float reach, System.Func<Transform, Behavior> strike) where T : AIAttack
	{
		var unit = LootUnit<LootableGameUnit>(name, part, health, SurfaceType.Meat, "Raw Meat");
		var root = Prefab<BehaviorTreeRoot>(part + " Mind");
		var fight = Prefab<Sequence>("Fight", root.transform);
		root.child = fight;
		var ifClose = Prefab<IgnoreFailure>("If Close", fight.transform);
		strike(Prefab<WithinStopDistanceDecorator>("In Reach", ifClose.transform).transform);
		fight.children.AddRange(new Behavior[] { Prefab<AIVisionLeaf>("Look", fight.transform), Prefab<FollowTargetLeaf>("Chase", fight.transform), ifClose });
		var attack = Creature<T>(unit, root.gameObject);
		attack.attackSound = Silence(part + " Attack");
		unit.GetComponent<NavUnit>().stopShortDistance = reach;
		return attack;
	}

	// Face the target and attack, then whatever follows.
	static Behavior Strike(Transform parent) { return Strike(parent, new Behavior[0]); }

	static Behavior Strike(Transform parent, params Behavior[] then)
	{
		return Both(null, parent, new Behavior[] { Node<TurnTowardsTargetLeaf>("Face Target"), Node<SkeletonAttackLeaf>("Strike") }.Concat(then).ToArray());
	}

	// Nodes in a sequence, or with a name at once in parallel.
	static Behavior Both(string parallel, Transform parent, params Behavior[] nodes)
	{
		Composite all = parallel == null ? (Composite)Prefab<Sequence>("Attack", parent) : Prefab<Parallel>(parallel, parent);
		foreach(var node in nodes) node.transform.parent = all.transform;
		all.children.AddRange(nodes);
		return all;
	}

	static Behavior Node<T>(string name) where T : Behavior { return Prefab<T>(name); }

	// The guardian throws three rocks, a second or so apart.
	static Behavior Volley(Transform parent)
	{
		var volley = Prefab<Loop>("Volley", parent);
		volley.iterations = 3;
		var reload = Prefab<Timer>("Reload", volley.transform);
		reload.minSeconds = 1f;
		reload.maxSeconds = 1.5f;
		Strike(volley.transform, reload);
		return volley;
	}

	// A spawn group of one kind around the wild island's clearings.
	static SpawnGroupAddon Lair(Component beast, int count, LocationChooserAddon clearings)
	{
		var group = Prefab<SpawnGroup>(beast.name + " Lair");
		group.prefabs.Add(new SpawnGroupPrefab { prefab = beast.gameObject });
		var lair = Prefab<SpawnGroupAddon>(beast.name + " Lair", clearings.transform);
		lair.spawnGroupPrefab = group.gameObject;
		lair.centerLocs = clearings;
		lair.radiusFromCenter = 100f;
		lair.minSpawnPointCount = lair.maxSpawnPointCount = lair.minSpawnCount = lair.maxSpawnCount = count;
		lair.exclusiveRadius = 20f;
		lair.chooseLocationAttempts = 100;
		lair.maxSlope = 20f;
		return lair;
	}
}
