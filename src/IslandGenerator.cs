/*
 * Builds and tears down one island's terrain. Run seeds the random iterator from the rounded
 * position, may pick a height, creates or reuses terrain data, copies its heights into heightMap
 * and starts terrainGenStartAddon. When that tree completes, heightMap is written back, the height
 * calculator is built and normalGenTree starts; its completion ends spawning and raises
 * OnSpawnCompleteObserver. A despawn asked for mid-spawn waits until then, and save calls go to
 * savable components collected at Awake.
 */
using System;
using UnityEngine;

public class IslandGenerator : MonoBehaviour, ISavable {
	public event Action<IslandGenerator> OnSpawnCompleteObserver;

	public Terrain premadeTerrain;
	public AsyncTree terrainGenStartAddon;
	public AsyncTree normalGenTree;

	/// <summary>
	/// World size of a created terrain; RandomizeIsland replaces only y, the height.
	/// </summary>
	public Vector3 terrainDimensions = new Vector3(128,512,128);
	public int heightmapResolution = 513;
	/// <summary>
	/// Maps a random 0..1 value to island height, 0 giving 300 and 1 giving 600, with values
	/// between interpolated along the curve.
	/// </summary>
	public AnimationCurve heightChance = new AnimationCurve(new Keyframe(0,300),new Keyframe(0.8f,400),new Keyframe(1,600));
	public float detailDistance = 100f;

	public bool randomize;
	public bool spawned;
	[HideInInspector]
	public RandomLibraryIterator randomIterator;
	[HideInInspector]
	public bool destroyOnDespawn;
	[NonSerialized]
	public TerrainData terrainData;
	public Transform terrainTransform;
	public TerrainDataWrapper terrainDataWrapper;
	/// <summary>
	/// Working copy of the heights, filled in Run and written back to terrainData only in
	/// OnTerrainAddonsComplete, so edits before then do not show on the terrain.
	/// </summary>
	public float[,] heightMap;
	public HeightmapCalculator2 heightmapCalculator;

	public Observer islandDespawnObserver = new Observer();

	/// <summary>
	/// Set when DespawnIsland is called mid-spawn; OnNormalAddonsComplete then despawns.
	/// </summary>
	bool _markedForDespawn;
	/// <summary>
	/// True from Run until normalGenTree completes; together with spawned it blocks a second Run.
	/// </summary>
	bool _spawning;
	ISavable[] _savableAddons;

	public void Run() {
		// Cleared before the guard, so calling Run during a spawn cancels a deferred despawn even
		// though it returns early.
		_markedForDespawn = false;
		if (spawned || _spawning) {
			print("island already spawned or spawning");
			return;
		}
		_spawning = true;
		spawned = true;

		var virtualPos = transform.GetVirtualPosition();
		// Rounding keys the seed to whole units: virtual x of 10.4 and 9.6 both seed with 10.
		virtualPos = new Vector3(Mathf.Round(virtualPos.x),Mathf.Round(virtualPos.y),Mathf.Round(virtualPos.z));

		randomIterator = new RandomLibraryIterator(virtualPos.x,virtualPos.z);

		if (randomize) {
			RandomizeIsland();
		}

		if (premadeTerrain) {
			terrainData = premadeTerrain.terrainData;
			terrainDataWrapper = new TerrainDataWrapper(terrainData);

			terrainTransform = premadeTerrain.transform;
		}
		else {
			terrainData = CreateTerrainData(terrainDimensions,heightmapResolution,null);
			terrainDataWrapper = new TerrainDataWrapper(terrainData);
			terrainTransform = CreateTerrain(terrainData);
			terrainTransform.tag = "Terrain";
		}

		// Read before the generators start, so they work from the terrain's current heights,
		// premade or flat.
		heightMap = terrainData.GetHeights(0,0,heightmapResolution,heightmapResolution);
		RunTerrainGenerators();

		// Moves the terrain onto the island and parents it so it follows the island.
		terrainTransform.position = transform.position;
		terrainTransform.parent = transform;
	}

	public void DespawnIsland() {
		// Never spawned: nothing to tear down, but destroyOnDespawn still removes the whole
		// object.
		if (!spawned) {
			if (destroyOnDespawn) {
				Destroy(gameObject);
			}
			return;
		}

		// Teardown is deferred; OnNormalAddonsComplete calls back here once spawning ends.
		if (_spawning) {
			_markedForDespawn = true;
			return;
		}

		var ep = GetComponent<ExclusivePositions>();
		if (ep) {
			ep.Clear();
		}

		spawned = false;
		terrainGenStartAddon.UnRun();
		normalGenTree.UnRun();

		Destroy(terrainTransform.gameObject);
		// Terrain data made in Run goes with its terrain; a premade terrain's data is kept.
		if (!premadeTerrain) {
			Destroy(terrainData);
		}
		// Nulling these, with spawned already false, lets a later Run rebuild everything from
		// scratch.
		terrainTransform = null;
		terrainData = null;
		terrainDataWrapper = null;
	}

	/// <summary>
	/// Walks up from the component's own transform through its parents and returns the first
	/// IslandGenerator, or null past the root.
	/// </summary>
	public static IslandGenerator Get(Component c) {
		for (Transform t = c.transform;t;t = t.parent) {
			var script = t.GetComponent<IslandGenerator>();
			if (script) return script;
		}
		return null;
	}

	/// <summary>
	/// c must sit at or under an IslandGenerator; otherwise Get returns null and reading
	/// terrainDataWrapper throws.
	/// </summary>
	public static TerrainDataWrapper GetTerrainDataWrapper(Component c) {
		IslandGenerator script = Get(c);
		return script.terrainDataWrapper;
	}

	/// <summary>
	/// Commits heightMap before building the height calculator and starting normalGenTree, so both
	/// see the finished heights.
	/// </summary>
	public void OnTerrainAddonsComplete() {
		terrainData.SetHeights(0,0,heightMap);
		var terrain = terrainTransform.GetComponent<Terrain>();
		heightmapCalculator = HeightmapCalculator2.GenerateFromTerrain(terrain);

		RunAddons();
	}
	
	/// <summary>
	/// _spawning is cleared first so the deferred DespawnIsland below tears down instead of marking
	/// again.
	/// </summary>
	public void OnNormalAddonsComplete() {
		_spawning = false;

		// Listeners hear of completion even when the island despawns straight after.
		if (OnSpawnCompleteObserver != null) OnSpawnCompleteObserver(this);

		if (_markedForDespawn) {
			DespawnIsland();
		}
	}

	/// <summary>
	/// Skipping this object keeps OnSave from calling itself forever should the collected array
	/// hold it.
	/// </summary>
	public void OnSave(string prefix) {
		foreach (var savable in _savableAddons) {
			if (savable != this) savable.OnSave(prefix);
		}
	}

	public void OnLoad(string prefix) {
		foreach (var savable in _savableAddons) {
			if (savable != this) savable.OnLoad(prefix);
		}
	}

	public void OnDeleteSave(string prefix) {
		foreach (var savable in _savableAddons) {
			if (savable != this) savable.OnDeleteSave(prefix);
		}
	}

	void InstantRespawn() {
		if (terrainTransform) {
			Destroy(terrainTransform.gameObject);
			DespawnIsland();
		}
		Run();
	}

	/// <summary>
	/// Collected once, so savable components added later are not forwarded to.
	/// </summary>
	protected virtual void Awake() {
		_savableAddons = GameObjectExtensions.GetInterfacesInChildrenRecursively<ISavable>(gameObject);
	}
	
	public void Start() {
		// Seeded here from the position rounded as in Run, so that drift gives the same rolls.
		randomIterator = new RandomLibraryIterator(Mathf.Round(transform.GetVirtualPosition().x),Mathf.Round(transform.GetVirtualPosition().z));
		// These must be registered before Run: they carry the spawn past the terrain stage and are
		// the only place _spawning is cleared.
		terrainGenStartAddon.onRunCompleteObserver.Register(OnTerrainAddonsComplete);
		normalGenTree.onRunCompleteObserver.Register(OnNormalAddonsComplete);
	}

	void RandomizeIsland() {
		var p = transform.GetVirtualPosition();
		// The random value in 0..1 is mapped through heightChance to a height; at 0.8 the curve
		// gives 400. Keyed on x and z, the island's place on the sea, rounded as in Run so that
		// drift in the position gives the same height.
		float chance = RandomLibrary.Range(Mathf.Round(p.x),Mathf.Round(p.z),0,1f);

		chance = heightChance.Evaluate(chance);
		// Only height changes; a premade terrain ignores terrainDimensions altogether.
		terrainDimensions = new Vector3(terrainDimensions.x,chance,terrainDimensions.z);
	}

	Transform CreateTerrain(TerrainData tData) {
		var terObj = Terrain.CreateTerrainGameObject(tData);
		var terrainScript = terObj.GetComponent<Terrain>();
		terObj.layer = 12;
		
		terrainScript.detailObjectDistance = detailDistance;
		return terObj.transform;
	}

	TerrainData CreateTerrainData(Vector3 size, int heightmapRes, GameObject addonsPrefab) {
		TerrainData tData = new TerrainData();
		tData.name = "T";
		tData.size = size;

		tData.heightmapResolution = heightmapRes;
		// One less than the heightmap: 513 gives 512.
		tData.alphamapResolution = heightmapRes - 1;
		// Four detail samples per unit of width, so 128 wide gives 512, with 8 per patch.
		tData.SetDetailResolution((int)size.x * 4,8);

		return tData;
	}
	
	void RunAddons() {
		normalGenTree.Run();
	}
	
	void RunTerrainGenerators() {
		terrainGenStartAddon.Run();
	}

	void PinEdges(float[,] grid,int size) {
		for (int i = 0;i < size;i++) {
			grid[i,0] = 0;
			grid[i,size - 1] = 0;
			grid[0,i] = 0;
			grid[size - 1,i] = 0;
		}
	}

	public bool isSpawning {
		get {
			return _spawning;
		}
	}
}

public class float2DArray {
	public float[,] array;
}
