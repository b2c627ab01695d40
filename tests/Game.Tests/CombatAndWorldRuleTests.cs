using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatAndWorldRuleTests : EngineTest
{
	// A creature as a scene holds it: a GameUnit with its UnitStats and a model with a hitable surface.
	static GameUnit Unit(float health, params UnitStatValue[] extraStats)
	{
		var go = new GameObject("Crab");
		go.SetActive(false);
		var model = new GameObject("Model");
		model.transform.parent = go.transform;
		model.AddComponent<HitableSurface>();
		var unit = go.AddComponent<GameUnit>();
		unit.model = model;
		var stats = new List<UnitStatValue> { new UnitStatValue(UnitStat.MaxHealth, 100), new UnitStatValue(UnitStat.Health, health) };
		stats.AddRange(extraStats);
		go.GetComponent<UnitStats>().initialStats = stats.ToArray();
		go.SetActive(true);
		Engine.RunFrame();
		return unit;
	}

	static float Health(GameUnit unit) { return unit.unitStats.GetStat(UnitStat.Health); }

	// A weapon's swing reaches the unit through the surface it hits.
	static void Slash(GameUnit unit, float power)
	{
		var hit = new HitMessage();
		hit.AddPower(HitMessageTag.Slash, power);
		unit.model.GetComponent<HitableSurface>().OnHit(hit);
	}

	[Fact]
	public void HitMessageFiltersLetHitsThroughOrBlockThemWhileTheirEffectLasts()
	{
		var unit = Unit(100);
		Slash(unit, 10);
		Assert.Equal(90, Health(unit), 3);

		// A filter that passes, added by an effect as AddHitFilterEffect does.
		var pass = new GameObject("Watchful").AddComponent<AddHitFilterEffect>();
		Assert.NotNull(pass.Transfer(unit.transform));
		Slash(unit, 10);
		Assert.Equal(80, Health(unit), 3);

		// An invulnerability filter for one second, as a dodge gives.
		var dodge = new GameObject("Dodge");
		dodge.AddComponent<InvulnerabilityHitMessageFilter>();
		var shield = dodge.AddComponent<AddHitFilterEffect>();
		shield.duration = 1f;
		Assert.NotNull(shield.Transfer(unit.transform));
		Assert.Equal(2, unit.hitMessageFilters.Count);
		Slash(unit, 10);
		Assert.Equal(80, Health(unit), 3);

		Engine.Run(1.5f);
		Assert.Single(unit.hitMessageFilters);
		Slash(unit, 10);
		Assert.Equal(70, Health(unit), 3);
	}

	// The hand goes to the mouth and, from the end of that move, back again, as a drink does; its turn too.
	[Fact]
	public void AMoveOrTurnChainedFromTheEndOfAnotherRunsEachCallbackOnce()
	{
		var hand = new GameObject("Hand").AddComponent<GhettoAnimator>();
		int there = 0, back = 0, turned = 0, turnedBack = 0;
		hand.Move(Vector3.up, 0.2f, () => { if(there++ == 0) hand.Move(Vector3.zero, 0.2f, () => back++); });
		hand.Rotate(new Vector3(0, 90, 0), 0.2f, () => { if(turned++ == 0) hand.Rotate(Vector3.zero, 0.2f, () => turnedBack++); });
		Engine.Run(1f);
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { there, back, turned, turnedBack });
	}

	[Fact]
	public void ResistanceAndArmourLowerEachHitButNeverHealAndASourceHitsOncePerFrame()
	{
		var unit = Unit(100, new UnitStatValue(UnitStat.Armor, 2), new UnitStatValue(UnitStat.HeatResist, 10));
		var torch = new GameObject("Torch").transform;
		var burn = new HitMessage { transform = torch };
		burn.AddPower(HitMessageTag.Heat, 10);
		unit.model.GetComponent<HitableSurface>().OnHit(burn.Copy());
		Assert.Equal(100 - (10 / 1.5f - 2), Health(unit), 3);
		float burnt = Health(unit);
		unit.model.GetComponent<HitableSurface>().OnHit(burn.Copy());
		Assert.Equal(burnt, Health(unit), 3);
		Slash(unit, 1.5f);
		Assert.Equal(burnt, Health(unit), 3);
		Engine.RunFrame();
		unit.model.GetComponent<HitableSurface>().OnHit(burn.Copy());
		Assert.True(Health(unit) < burnt);
	}

	// Physical armour lowers an explosion as it lowers a slash, and a unit without a model takes hits
	// on the surfaces it is given.
	[Fact]
	public void PhysicalArmourLowersAnExplosionLikeASlashAndAUnitWithoutAModelIsHitOnItsOwnSurfaces()
	{
		var unit = Unit(100, new UnitStatValue(UnitStat.PhysicalArmor, 10));
		Slash(unit, 10);
		Assert.Equal(100 - 10 / 1.5f, Health(unit), 3);
		var blast = new HitMessage();
		blast.AddPower(HitMessageTag.Explosion, 10);
		unit.model.GetComponent<HitableSurface>().OnHit(blast);
		Assert.Equal(100 - 2 * 10 / 1.5f, Health(unit), 3);

		var go = new GameObject("Barrel");
		go.SetActive(false);
		var shell = go.AddComponent<HitableSurface>();
		var barrel = go.AddComponent<GameUnit>();
		barrel.hitableSurfaces = new[] { shell };
		go.GetComponent<UnitStats>().initialStats = new[] { new UnitStatValue(UnitStat.MaxHealth, 100), new UnitStatValue(UnitStat.Health, 100) };
		go.SetActive(true);
		Engine.RunFrame();
		var hit = new HitMessage();
		hit.AddPower(HitMessageTag.Blunt, 10);
		shell.OnHit(hit);
		Assert.Equal(90, Health(barrel), 3);
	}

	// A weapon's cast collider enabled again before its window ends stays live for the new window.
	[Fact]
	public void ACastColliderEnabledAgainStaysLiveForItsNewWindow()
	{
		new GameObject("Post").AddComponent<SphereCollider>().transform.position = new Vector3(0, 0, 2);
		var blade = new GameObject("Blade").AddComponent<CastCollider>();
		blade.duration = 0.5f;
		Engine.RunFrame();
		blade.EnableCollider();
		Engine.Run(0.3f);
		Transform struck = null;
		blade.EnableCollider(hit => struck = hit.transform);
		Engine.Run(0.3f);
		blade.transform.position = new Vector3(0, 0, 4);
		Engine.RunFrame();
		Assert.Equal("Post", struck?.name);
	}

	[Fact]
	public void DurationEffectsTickOverTheirDurationAndEndOrLastUntilRemoved()
	{
		// Healing of 10 over 5 seconds in 2 second ticks: 4, 4, then 2 for the last second.
		var unit = Unit(50);
		var potion = new GameObject("Potion");
		var heal = new GameObject("Heal").AddComponent<HealOverTime>();
		heal.transform.parent = potion.transform;
		heal.duration = 5f;
		heal.tickLength = 2f;
		Effect.Transfer(potion.transform, unit.transform);
		var applied = unit.GetComponentsInChildren<HealOverTime>().Single();
		Engine.Run(1f);
		Assert.Equal(50, Health(unit), 3);
		Engine.Run(2f);
		Assert.Equal(54, Health(unit), 3);
		Engine.Run(3f);
		Assert.Equal(60, Health(unit), 3);
		Assert.True(applied == null);
		Engine.Run(2f);
		Assert.Equal(60, Health(unit), 3);

		// Poison with no duration ticks each second until it is removed; armour 2 takes 2 off each tick.
		var victim = Unit(100, new UnitStatValue(UnitStat.Armor, 2));
		var fang = new GameObject("Fang");
		var poison = new GameObject("Poison").AddComponent<DamageOverTimeEffect>();
		poison.transform.parent = fang.transform;
		poison.damagePerTick.AddPower(HitMessageTag.Poison, 10);
		Effect.Transfer(fang.transform, victim.transform);
		Engine.Run(3.5f);
		Assert.Equal(100 - 3 * 8, Health(victim), 3);
		Assert.NotNull(victim.GetComponentInChildren<DamageOverTimeEffect>());

		Effect.RemoveChildEffects(victim.transform);
		Engine.Run(2f);
		Assert.Equal(76, Health(victim), 3);
		Assert.Null(victim.GetComponentInChildren<DamageOverTimeEffect>());
	}

	// The game scene's world pieces: the save's seed, the options, the world root, the player and
	// the island placement with two kinds of island.
	static IslandPlacement World(int seed)
	{
		var root = new GameObject("Systems");
		root.SetActive(false);
		root.AddComponent<SaveMaster>();
		root.AddComponent<GameOptionsMaster>();
		new GameObject("World").AddComponent<VirtualPosition>();
		var player = new GameObject("Player");
		player.SetActive(false);
		var hands = player.AddComponent<Player>();
		hands.hand = hands.handPosition = hands.offhandPosition = new GameObject("Hand").transform;
		var placement = new GameObject("IslandPlacement");
		placement.SetActive(false);
		var islands = placement.AddComponent<IslandPlacement>();
		islands.inverseIslandChance = 0f;
		islands.dropoffFactor = 0f;
		foreach(var kind in new[] { "Rocky", "Sandy" })
		{
			var prefab = new GameObject(kind);
			prefab.SetActive(false);
			var generator = prefab.AddComponent<IslandGenerator>();
			generator.terrainGenStartAddon = prefab.AddComponent<AsyncTree>();
			generator.normalGenTree = prefab.AddComponent<AsyncTree>();
			generator.terrainDimensions = new Vector3(32, 50, 32);
			generator.heightmapResolution = 33;
			var constraint = new GameObject(kind + " Constraint").AddComponent<IslandSpawnConstraints>();
			constraint.transform.parent = placement.transform;
			constraint.islandGenPrefab = prefab;
		}
		root.SetActive(true);
		SaveMaster.instance.gameSeed = seed;
		player.SetActive(true);
		placement.SetActive(true);
		return islands;
	}

	static string[] SpawnedIslands(IslandPlacement islands)
	{
		var folder = islands.transform.Find("IslandFolder");
		return Enumerable.Range(0, folder.childCount).Select(i => folder.GetChild(i).name).OrderBy(n => n).ToArray();
	}

	// Each world starts from an empty engine, as a new run of the game scene does.
	static string[] LayoutOfSeed(int seed)
	{
		var islands = World(seed);
		Engine.RunFrame();
		var layout = SpawnedIslands(islands);
		Engine.Reset();
		return layout;
	}

	// Each cell's island and its height, the world root shifted as a save leaves it.
	static string[] HeightsWithTheWorldAt(Vector3 shift)
	{
		var islands = World(7);
		foreach(var constraint in islands.GetComponentsInChildren<IslandSpawnConstraints>())
			constraint.islandGenPrefab.GetComponent<IslandGenerator>().randomize = true;
		VirtualPosition.instance.transform.position = Player.instance.transform.position = shift;
		Engine.RunFrame();
		var heights = islands.GetComponentsInChildren<IslandGenerator>(true).Select(g => g.name + " " + g.terrainData.size.y).OrderBy(n => n).ToArray();
		Engine.Reset();
		return heights;
	}

	// The islands' places come back from the shifted root a hair off whole units.
	[Fact]
	public void EachIslandKeepsItsHeightWhenTheWorldIsShifted()
	{
		Assert.Equal(HeightsWithTheWorldAt(Vector3.zero), HeightsWithTheWorldAt(new Vector3(-1234.567f, 0, 3210.89f)));
	}

	[Fact]
	public void TheWorldSeedDecidesTheIslandLayoutAndEachCellSpawnsOnce()
	{
		var first = LayoutOfSeed(7);
		Assert.Equal(first, LayoutOfSeed(7));
		Assert.NotEqual(first, LayoutOfSeed(8));
		// Both kinds of island appear, each cell's name marking the kind chosen for it.
		Assert.Contains(first, n => n.StartsWith("Rocky(Clone)("));
		Assert.Contains(first, n => n.StartsWith("Sandy(Clone)("));

		// The player moves one cell east: the cells already spawned are not spawned again.
		var islands = World(7);
		Engine.RunFrame();
		Player.instance.transform.position = new Vector3(islands.gridSquareSize * 1.5f, 0, islands.gridSquareSize * 0.5f);
		Engine.Run(5.5f);
		var after = SpawnedIslands(islands);
		Assert.True(after.Length > first.Length);
		Assert.Subset(after.ToHashSet(), first.ToHashSet());
		Assert.Equal(after.Length, after.Select(n => n.Substring(n.LastIndexOf('('))).Distinct().Count());
	}

	// A scene whose barrel wakes before its world root: the barrel still moves with the world.
	[Fact]
	public void AThingKeptWithTheWorldMovesWithItWhicheverWakesFirst()
	{
		var scene = new GameObject("Scene");
		scene.SetActive(false);
		var barrel = new GameObject("Barrel");
		barrel.transform.parent = scene.transform;
		barrel.transform.position = new Vector3(10, 0, 10);
		barrel.AddComponent<VirtualPositionGameObject>();
		var world = new GameObject("World");
		world.transform.parent = scene.transform;
		var root = world.AddComponent<VirtualPosition>();
		root.characterTransform = new GameObject("Player").transform;
		root.characterTransform.position = new Vector3(4, 0, 4);
		scene.SetActive(true);
		Engine.RunFrame();
		root.Reposition();
		Assert.Equal(new Vector3(6, 0, 6), barrel.transform.position);
	}

	// An addon with a condition beside its child: once the child has run, the addon finalizes.
	[Fact]
	public void AnAddonWithAConditionFinalizesOnceItsChildHasRun()
	{
		var starter = new GameObject("Legacy Addons");
		starter.SetActive(false);
		starter.AddComponent<TestAddonStarter>();
		var check = new GameObject("Check");
		var dummy = new GameObject("Dummy");
		check.transform.parent = dummy.transform.parent = starter.transform;
		var condition = check.AddComponent<TestAddon>();
		condition.type = AddonType.IndependentCondition;
		condition.conditionCheckReturn = true;
		dummy.AddComponent<EmptyAddon>();
		starter.SetActive(true);
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Finalized dummy", "Finalizing starter" }, Debug.Lines().Where(l => l.StartsWith("Finaliz")));
	}

	// A pile drawn as one mesh, the pile moved and turned: the mesh stands where its pieces stood.
	[Fact]
	public void APileOfPiecesIsDrawnAsOneMeshWhereThePiecesStood()
	{
		var quad = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.forward } };
		quad.triangles = new[] { 0, 1, 2 };
		var pile = new GameObject("Rock");
		pile.SetActive(false);
		pile.transform.position = new Vector3(10, 2, 0);
		pile.transform.eulerAngles = new Vector3(0, 90, 0);
		var piece = new GameObject("Piece");
		piece.transform.parent = pile.transform;
		piece.transform.localPosition = new Vector3(3, 0, 0);
		foreach(var part in new[] { pile, piece }) part.AddComponent<MeshFilter>().sharedMesh = quad;
		var stood = new[] { pile, piece }.SelectMany(p => quad.vertices.Select(p.transform.TransformPoint)).ToArray();
		pile.AddComponent<MeshCombine>();
		pile.SetActive(true);
		Engine.RunFrame();
		var drawn = pile.GetComponent<MeshFilter>().sharedMesh.vertices.Select(pile.transform.TransformPoint);
		Assert.All(stood.Zip(drawn), p => Assert.True(p.First == p.Second, p.First + " drawn at " + p.Second));
	}

	// Spawns queued under a turned and scaled folder, new or from the pool, take the rotation and
	// scale asked of them within it.
	[Fact]
	public void QueuedSpawnsTakeTheirRotationAndScaleWithinATurnedFolder()
	{
		new GameObject("Bins").AddComponent<RecycleBinManager>();
		var folder = new GameObject("Folder").transform;
		folder.eulerAngles = new Vector3(0, 90, 0);
		folder.localScale = Vector3.one * 2;
		var bin = RecycleBinManager.GetRecycleBin(new GameObject("Pebble"));
		bin.AddToQueue(new Vector3(1, 0, 0), new Vector3(0, 30, 0), folder);
		Engine.RunFrame();
		var pebble = folder.GetChild(0);
		Assert.Equal(30f, pebble.localEulerAngles.y, 3);
		Assert.Equal(Vector3.one, pebble.localScale);
		bin.Remove(pebble.gameObject);
		bin.AddToQueue(new Vector3(2, 0, 0), new Vector3(0, 60, 0), folder);
		Assert.Equal(60f, pebble.localEulerAngles.y, 3);
	}

	// A mesh with a face whose texture is squeezed to a line: the corners that it shares with a
	// good face keep that face's tangent, along its texture.
	[Fact]
	public void TangentsStayWholeBesideAFaceWithNoTextureArea()
	{
		var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.forward, new Vector3(1, 0, 1) } };
		mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
		mesh.uv = new[] { Vector2.zero, Vector2.right, Vector2.up, new Vector2(0.5f, 0.5f) };
		mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };
		CalculateTangents.calculateMeshTangents(mesh);
		Assert.Equal(1f, mesh.tangents[1].x, 3);
		Assert.Equal(1f, mesh.tangents[2].x, 3);
	}

	// Island kinds kept off the home cell and within two cells of it, one kind big: the home cell,
	// the cells beside it, and the big islands that look past the edge spawn without a fault.
	[Fact]
	public void CellsBesideOnesThatNoIslandKindFitsStillSpawn()
	{
		foreach(var big in new[] { "Rocky", "Sandy" })
		{
			var islands = World(7);
			foreach(var constraint in islands.GetComponentsInChildren<IslandSpawnConstraints>())
			{
				constraint.minDistanceFromOrigin = 1f;
				constraint.maxDistanceFromOrigin = 2f;
				constraint.size = constraint.name.StartsWith(big) ? 2 : 1;
				islands.homeIsland = constraint.islandGenPrefab;
			}
			Engine.RunFrame();
			Assert.DoesNotContain(Debug.Lines(), l => l.Contains("Exception"));
			Assert.NotNull(islands.GetGeneratorAtVirtual(Vector3.one));
			Engine.Reset();
		}
	}

	// An island whose terrain has no nav grid still gets every spawn of its blankets, of one prefab
	// or of several.
	[Fact]
	public void BlanketsSpawnAllTheirPrefabsOnAnIslandWithoutANavGrid()
	{
		new GameObject("Bins").AddComponent<RecycleBinManager>();
		var islands = World(7);
		var pebble = new GameObject("Pebble");
		// Held under an inactive folder, as the Host holds its prefabs, so that the copies wake.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		foreach(var constraint in islands.GetComponentsInChildren<IslandSpawnConstraints>())
		{
			constraint.islandGenPrefab.transform.parent = prefabs.transform;
			constraint.islandGenPrefab.SetActive(true);
			var node = new GameObject("Blanket");
			node.transform.parent = constraint.islandGenPrefab.transform;
			var blanket = constraint.name.StartsWith("Rocky") ? node.AddComponent<BlanketPrefabsAddon>() : node.AddComponent<BlanketPrefabMultiAddon>();
			if(blanket is BlanketPrefabMultiAddon multi) multi.prefabs = new[] { pebble };
			blanket.prefab = pebble;
			blanket.minAltitude = -1f;
			blanket.steepnessThreshold = 90f;
			blanket.spread = 8f;
			blanket.scatter = 0f;
			blanket.yOffset = 1f;
			var generator = constraint.islandGenPrefab.GetComponent<IslandGenerator>();
			generator.terrainGenStartAddon.children = new AsyncTreeNode[] { constraint.islandGenPrefab.AddComponent<PinEdgesAddon>() };
			generator.normalGenTree.children = new AsyncTreeNode[] { blanket };
		}
		Engine.Run(2f);
		Assert.False(islands.areIslandsCurrentlySpawning);
		foreach(Transform island in islands.transform.Find("IslandFolder"))
			Assert.Equal(16, island.Find("Blanket/PrefabFolder").childCount);
	}
}
