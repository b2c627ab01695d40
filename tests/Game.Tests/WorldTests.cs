using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene as a new game from the menu makes it, with the island distance at its smallest.
public abstract class GameSceneTest : HostTest
{
	// "isle53" puts islands at (0,-1) and (0,0), one x column; "isle34" at (0,0) and (1,0), whose
	// own ring holds one more island.
	protected void NewGame(string seedText, params string[] moreOptions)
	{
		Input("press Space", "wait 0.05", "click Options", "type Island Distance 1");
		Input(moreOptions);
		Input("click Apply", "click Custom Seed", "type Seed " + seedText, "click Create", "wait 0.1");
	}

	protected void WaitForIslands()
	{
		for(int i = 0; i < 200 && IslandPlacement.instance.areIslandsCurrentlySpawning; i++) Input("wait 1");
	}

	protected static IslandGenerator Island(int x, int y)
	{
		return IslandPlacement.instance.GetGeneratorAtVirtual(new Vector3(x * 1024 + 1, 0, y * 1024 + 1));
	}

	protected static void MovePlayerTo(float x, float y, float z)
	{
		Player.instance.transform.SetVirtualPosition(new Vector3(x, y, z));
	}

	protected string[] IslandLines()
	{
		return Screen().Split('\n').Where(l => l.StartsWith("island ")).OrderBy(l => l).ToArray();
	}
}

public class WorldStreamingTests : GameSceneTest
{
	[Fact]
	public void IslandsSpawnAroundThePlayersCellFromTheSeedAndFarOnesGo()
	{
		NewGame("isle53");
		var first = IslandLines();
		Assert.Equal(new[] { "island Home Island(Clone)(0,0): spawning", "island Wild Island(Clone)(0,-1): spawning" }, first);
		Assert.Equal(Vector3.zero, Island(0, 0).transform.GetVirtualPosition());
		Assert.Contains("bar Loading Bar: 10%", Screen());
		WaitForIslands();
		// Once the batch is in, the filled bar goes with its loading text.
		Assert.Equal(1f, GameObject.Find("Loading Bar").GetComponent<GUIProgressBar>().percent);
		Assert.DoesNotContain("Loading islands", Screen());

		var homeData = Island(0, 0).terrainData;
		MovePlayerTo(256, 300, -3 * 1024 + 256);
		Input("wait 5");
		var far = Screen();
		Assert.Contains("player grid cell: (0,-3)", far);
		Assert.Contains("island Home Island(Clone)(0,0): despawned", far);
		Assert.True(homeData == null);
		Assert.Contains("island Wild Island(Clone)(0,-1): spawned", far);

		Restart();
		NewGame("isle53");
		Assert.Equal(first, IslandLines());

		// With one island in range the bar hears its count too and fills.
		Restart();
		NewGame("kestrel");
		Assert.Single(IslandLines());
		WaitForIslands();
		Assert.Equal(1f, GameObject.Find("Loading Bar").GetComponent<GUIProgressBar>().percent);
	}

	[Fact]
	public void InFastLoadTheRingSpawnsAlsoWhenThePlayersIslandIsAlreadyThere()
	{
		NewGame("isle34", "click Fast Load");
		WaitForIslands();
		Assert.Equal(2, IslandLines().Length);
		MovePlayerTo(1024 + 256, 300, 256);
		// The loading text comes back, its bar afresh, while the new cell's ring spawns.
		for(int i = 0; i < 25 && !IslandPlacement.instance.areIslandsCurrentlySpawning; i++) Input("wait 0.25");
		var loading = Screen();
		Assert.Contains("gui: Loading islands", loading);
		Assert.Contains("bar Loading Bar: 10%", loading);
		Assert.Equal(3, IslandLines().Length);

		// Also when the player comes into that cell while its island, from the home island's ring,
		// still spawns (the option is kept from the first run).
		Restart();
		NewGame("isle34");
		for(int i = 0; i < 100 && Island(1, 0) == null; i++) Input("wait 0.25");
		MovePlayerTo(1024 + 256, 300, 256);
		Input("wait 5");
		Assert.True(Island(1, 0).isSpawning);
		WaitForIslands();
		Assert.Equal(3, IslandLines().Length);
	}
}

public class IslandGenerationTests : GameSceneTest
{
	[Fact]
	public void AnIslandGetsHeightsPaintFoliagePrefabsAndANavGridWithAPathRoundWhatBlocks()
	{
		NewGame("isle53");
		WaitForIslands();
		var island = Island(0, -1);
		var data = island.terrainData;
		int res = data.heightmapResolution, mid = res / 2;
		var heights = data.GetHeights(0, 0, res, res);
		Assert.True(heights[mid, mid] > 0.1f);
		Assert.Equal(0f, heights[0, mid]);
		var paint = data.GetAlphamaps(0, 0, data.alphamapWidth, data.alphamapHeight);
		Assert.Equal(3, data.alphamapLayers);
		Assert.Equal(1f, paint[mid / 2, mid / 2, 0] + paint[mid / 2, mid / 2, 1] + paint[mid / 2, mid / 2, 2]);
		Assert.Contains(data.GetDetailLayer(0, 0, data.detailWidth, data.detailHeight, 0).Cast<int>(), n => n > 0);
		var trees = island.transform.Find("Decoration Addons/Trees/PrefabFolder");
		Assert.True(trees.childCount > 0);
		Assert.True(island.transform.Find("Decoration Addons/Clearings/Stones/PrefabFolder").childCount > 0);

		// The trees block the nav grid where they stand, on this island away from the origin too.
		var nav = island.terrainTransform.GetComponent<NavGrid>();
		Assert.True(nav.isGridBuilt);
		foreach(Transform tree in trees) Assert.False(nav.IsVirtualPositionWalkable(tree.GetVirtualPosition()));

		// Two cells 12 apart on open walkable ground, with a wall put between them: the path goes round it.
		var origin = island.terrainTransform.GetVirtualPosition();
		var start = nav.walkableGridPositions.First(p => Enumerable.Range(-3, 19).All(dx => Enumerable.Range(-6, 13).All(dy => nav.GetCell(new GridPosition(p.x + dx, p.y + dy)) is NavGrid.NavGridCell c && c.walkable)));
		Vector3 from = nav.GridToVirtual(start, origin), to = nav.GridToVirtual(new GridPosition(start.x + 12, start.y), origin);
		nav.MarkArea((from + to) / 2, 2.5f, false);
		System.Collections.Generic.List<Vector3> path = null;
		nav.SeekPath(from, to, p => path = p?.ToList());
		Input("wait 0.1");
		Assert.NotNull(path);
		Assert.Equal(to, path.Last());
		Assert.All(path, p => Assert.True(nav.IsVirtualPositionWalkable(p)));
		Assert.Contains(path, p => Mathf.Abs(p.z - from.z) > 2f);

		// The same ground on a grid of 2-unit cells: a cell in its upper rows keeps its height, and a
		// wall of radius 3 blocks the cells within 3 units of its centre.
		var coarse = new GameObject("Coarse Grid").AddComponent<NavGrid>();
		coarse.transform.position = nav.transform.position;
		nav.Clone(coarse);
		coarse.cellSize = 2;
		coarse.BuildGrid(island.heightmapCalculator, () => { });
		for(int i = 0; i < 30 && !coarse.isGridBuilt; i++) Input("wait 1");
		var cells = Enumerable.Range(0, coarse.width / 2).SelectMany(x => Enumerable.Range(coarse.height / 4, coarse.height / 4).Select(y => new GridPosition(x, y)));
		var open = cells.First(p => Enumerable.Range(-3, 7).All(dx => Enumerable.Range(-3, 7).All(dy => coarse.GetCell(new GridPosition(p.x + dx, p.y + dy)) is NavGrid.NavGridCell c && c.walkable)));
		Assert.Equal(coarse.GetCell(open).height, coarse.GridToLocal(open).y);
		var blocked = coarse.MarkArea(coarse.GridToVirtual(open, origin), 3f, false);
		Assert.Equal(9, blocked.Length);
		Assert.All(blocked, p => Assert.True(p.Distance(open) <= 1));
	}

	// On any seed the camp and each of its things stand on the ground near where the player lands,
	// and each boar of the herd stands where it can walk (the boars wander by Random, so its seed is fixed).
	[Fact]
	public void TheCampAndItsThingsStandOnTheGroundNearTheLandingPointAndTheHerdCanWalk()
	{
		foreach(var seed in new[] { "otter42", "gullrock", "ferncliff", "ochre77" })
		{
			Restart();
			Random.seed = 5;
			NewGame(seed);
			Input("wait 20");
			var island = Island(0, 0);
			var terrain = island.terrainTransform.GetComponent<Terrain>();
			var camp = island.transform.Find("Decoration Addons/Camp");
			foreach(var spawner in camp.GetComponentsInChildren<SpawnPrefabAddon>()) Assert.True(spawner.transform.Find("PrefabFolder").childCount == 1, seed + ": no " + spawner.name);
			var things = camp.GetComponentsInChildren<Transform>().Where(t => t.parent.name == "PrefabFolder" || t.parent.name == "Camp(Clone)").ToArray();
			Assert.Equal(camp.GetComponentsInChildren<SpawnPrefabAddon>().Length + 12, things.Length);
			// The teleporter's lookout lies out of the camp's music, over land that the player comes down on.
			var lookout = things.Single(t => t.name == "Lookout").position;
			Assert.True(terrain.transform.position.y + terrain.SampleHeight(lookout) > 65f, seed + ": the lookout is over the sea");
			foreach(var thing in things.Where(t => t.name != "Lookout"))
			{
				Assert.True(Mathf.Abs(thing.position.y - terrain.transform.position.y - terrain.SampleHeight(thing.position)) < 1.5f, seed + ": " + thing.name + " off the ground");
				Assert.True((thing.position - Player.instance.transform.position).ToVector2().magnitude < 50f, seed + ": " + thing.name + " far away");
			}
			var nav = island.terrainTransform.GetComponent<NavGrid>();
			foreach(var boar in camp.GetComponentsInChildren<GameUnit>()) Assert.True(nav.IsVirtualPositionWalkable(boar.transform.GetVirtualPosition()), seed + ": a boar cannot walk");
		}
	}

	[Fact]
	public void TheSamePlaceGivesTheSameIslandWhateverSpawnedBeforeAndOneColumnDiffers()
	{
		NewGame("isle53");
		Input("wait 1");
		var home = Island(0, 0).terrainData;
		var wild = Island(0, -1).terrainData;
		int res = home.heightmapResolution;
		var heights = wild.GetHeights(0, 0, res, res);
		Assert.NotEqual(home.size.y, wild.size.y);
		Assert.NotEqual(home.GetHeights(0, 0, res, res)[100, 120], heights[100, 120]);

		// The next run comes to the same place after another island has spawned first.
		Restart();
		NewGame("isle53");
		MovePlayerTo(256, 300, -1024 + 256);
		Input("wait 6");
		var again = Island(0, -1).terrainData;
		Assert.Equal(wild.size, again.size);
		Assert.Equal(heights, again.GetHeights(0, 0, res, res));
	}
}

public class TrialBoundsNoticeTests : GameSceneTest
{
	[Fact]
	public void OutsideTheTrialSquareTheNoticeShowsAndGoesWhenThePlayerIsBack()
	{
		NewGame("isle53");
		MovePlayerTo(2 * 1024 + 900, 300, -2 * 1024 + 100);
		Input("wait 6");
		Assert.DoesNotContain("purchasing the full version", Screen());
		MovePlayerTo(3 * 1024 + 10, 300, 256);
		Input("wait 6");
		Assert.Contains("purchasing the full version", Screen());
		Input("press ToggleHUD", "wait 0.1");
		Assert.Contains("purchasing the full version", Screen());
		MovePlayerTo(256, 300, 256);
		Input("wait 11");
		Assert.DoesNotContain("purchasing the full version", Screen());
	}
}

public class OceanTests : GameSceneTest
{
	[Fact]
	public void AFloatingBodyRestsAtTheWaterAndRisesAndFallsWithIt()
	{
		NewGame("isle53");
		Assert.DoesNotContain("Splash", Screen());
		Input("wait 3");
		var barrel = GameObject.Find("Barrel").transform;
		float lowest = float.MaxValue, highest = float.MinValue;
		for(int i = 0; i < 40; i++)
		{
			Input("wait 0.25");
			float water = OceanMaster.HeightAtGlobalLoc(barrel.position);
			Assert.InRange(barrel.position.y - water, -1.5f, 1f);
			lowest = Mathf.Min(lowest, barrel.position.y);
			highest = Mathf.Max(highest, barrel.position.y);
		}
		Assert.True(highest - lowest > 0.5f);

		// The plane follows the player, and its bump map moves back a tile for each 600 units.
		MovePlayerTo(1500, 300, -900);
		Input("wait 0.1");
		var ocean = GameObject.Find("Ocean");
		var at = VirtualPosition.WorldToVirtual(ocean.transform.position);
		Assert.True(new Vector2(-at.x, -at.z) / 600f == ocean.renderer.material.GetTextureOffset("_BumpMap"));

		// The tide follows the moon: lowest when it is at the horizon.
		float moon = EnvironmentControl.instance.moon.angleFromHorizon;
		Assert.Equal(55f + 10f * Mathf.Sin(2f * moon * Mathf.Deg2Rad - Mathf.PI / 2), OceanMaster.seaLevel, 2);
	}
}

public class MapTextureTests : GameSceneTest
{
	static Color[] Pixels(string name) { return ((Texture2D)GameObject.Find(name).renderer.material.mainTexture).GetPixels(); }

	[Fact]
	public void MapsAndSkyFillTheirTexturesFromTheWorldAndAScreenshotIsSaved()
	{
		Application.dataPath = Path.Combine(dataFolder, "Assets");
		NewGame("isle53");
		// The map's 20 squares start at -10: the home island's square (10,10) and the island below it.
		var map = Pixels("Map");
		Assert.Equal(Color.green, map[42 * 80 + 42]);
		Assert.Equal(Color.green, map[38 * 80 + 42]);
		Assert.Equal(Color.blue, map[42 * 80 + 46]);
		Assert.InRange(Pixels("Stars").Count(p => p != Color.black), 4800, 5800);
		Assert.True(Pixels("Star Count View").Count(p => p != Color.black) > 4000);
		var grid = Pixels("Island Grid View");
		Assert.Equal(Color.green, grid[32 * 64 + 32]);
		Assert.Equal(Color.green, grid[31 * 64 + 32]);
		Assert.Equal(Color.blue, grid[32 * 64 + 33]);
		var placementView = Pixels("Island Placement View");
		Assert.Equal(Color.green, placementView[31 * 64 + 32]);
		Assert.Equal(Color.blue, placementView[32 * 64 + 33]);

		Input("press Screenshot", "wait 0.1");
		var shot = Directory.GetFiles(Path.Combine(dataFolder, "Screenshots")).Single();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
	}
}

public class PlayerMovementTests : GameSceneTest
{
	float Stamina() { return Player.unitStats.GetStat(UnitStat.CombatStamina); }
	static Vector3 At() { return Player.instance.transform.position; }

	[Fact]
	public void ThePlayerWalksSprintsCrouchesDodgesJumpsAndSwims()
	{
		NewGame("isle53");
		Input("wait 15");
		Assert.True(Player.playerMovement.motor.grounded);
		var start = At();
		Input("axis Vertical 1", "wait 1");
		float walked = At().z - start.z;
		Assert.InRange(walked, 8f, 10.5f);

		start = At();
		float walkSpeed = PlayerMovement.maxForwardSpeed;
		Input("press Sprint", "wait 1");
		Assert.True(At().z - start.z > walked + 2f);
		Assert.True(Stamina() < 96f);

		// A load picked up while sprinting: the end of the sprint takes off what its start added.
		Player.unitStats.SetStat(UnitStat.Weight, 2);
		Input("press Sprint");
		Assert.Equal(walkSpeed, PlayerMovement.maxForwardSpeed, 3);
		Input("press Sprint", "press Crouch");
		start = At();
		Input("wait 1");
		Assert.True(At().z - start.z < walked * 0.7f);
		Assert.False(Player.playerMovement.isSprinting);
		Input("press Crouch");

		float before = Stamina();
		Input("axis Vertical -1", "press Jump");
		Assert.Equal(before - 30f, Stamina(), 1);
		Assert.Single(Player.gameUnit.hitMessageFilters);
		Input("axis Vertical 0", "wait 0.5");
		Assert.Empty(Player.gameUnit.hitMessageFilters);
		Input("wait 6");
		Assert.Equal(100f, Stamina());

		// A second dodge within the first one's invulnerable time: both end.
		Player.playerMovement.dodgeInvulnerableTime = 1f;
		Input("axis Vertical -1", "press Jump", "wait 0.6");
		before = Stamina();
		Input("press Jump");
		Assert.Equal(before - 30f, Stamina(), 1);
		Input("axis Vertical 0", "wait 1.5");
		Assert.Empty(Player.gameUnit.hitMessageFilters);

		float ground = At().y;
		Input("press Jump", "wait 0.2");
		Assert.True(At().y > ground + 0.5f);

		// Off the island the sea holds the player at its surface.
		MovePlayerTo(700, 80, 256);
		Input("wait 5");
		Assert.Contains(", swimming", Screen());
		Assert.InRange(At().y, OceanMaster.seaLevel - 2f, OceanMaster.seaLevel + 1f);
	}
}

// The world's smaller parts in the Host's scene: the barrel's splash, the wild island's driftwood, a
// palm's coconut and the underwater view.
public class WorldPlacementTests : ItemTest
{
	[Fact]
	public void TheBarrelSplashesDriftwoodFloatsAHitPalmDropsItsCoconutAndACrouchingSwimmerLooksUnderwater()
	{
		NewGame("isle53");
		Input("wait 3");
		Assert.True(GameObject.Find("Barrel").GetComponentInChildren<ParticleSystem>().isPlaying);
		WaitForIslands();
		Assert.True(Island(0, -1).transform.Find("Decoration Addons/Driftwood/PrefabFolder").childCount >= 2);

		Input("press Inventory", "wait 0.5", "click Sword", "wait 0.6", "press Inventory", "wait 0.5", "click Resume");
		Face("Palm Tree(Clone)", 2f);
		LookDownAt("Palm Tree(Clone)");
		var coconut = GameObject.Find("Coconut(Clone)").transform;
		float y = coconut.position.y;
		Input("press Fire1", "wait 0.6");
		Assert.True(coconut.position.y < y - 1f);

		MovePlayerTo(700, 80, 256);
		Input("wait 5", "press Crouch", "wait 1");
		var screen = Screen();
		Assert.Contains("view: Underwater Camera", screen);
		Assert.Contains("sound Main Camera: Underwater", screen);
		Input("press Crouch", "wait 1");
		Assert.Contains("view: Main Camera, shadows from", Screen());
	}
}
