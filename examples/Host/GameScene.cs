using System.Linq;
using UnityEngine;

// The game scene: the systems, the world root, the sky, the ocean, the player, the island placement
// with its island prefab, and the HUD.
public static partial class Scenes
{
	static Transform _prefabs;

	// A prefab: an active object under an inactive holder, so that only its copies wake.
	static GameObject Prefab(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent ? parent : _prefabs;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static T Prefab<T>(string name, Transform parent = null) where T : Component
	{
		return Prefab(name, parent).AddComponent<T>();
	}

	// Missing art: a silent clip that has a length, and a blank texture.
	public static AudioClip Silence(string name, float seconds = 0.5f) { return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false, false); }
	public static Texture2D Blank() { return new Texture2D(4, 4); }
	// A flat square of missing art, facing up, with its texture coordinates.
	static Mesh Quad()
	{
		return new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 0, 0) }, uv = new[] { Vector2.zero, Vector2.up, Vector2.one, Vector2.right },
			normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up }, triangles = new[] { 0, 1, 2, 0, 2, 3 } };
	}

	static void BuildGame()
	{
		_prefabs = new GameObject("Prefabs").transform;
		_prefabs.gameObject.SetActive(false);
		var mouse = BuildSystems();
		var world = Make<VirtualPosition>("World");
		var masters = Make("Masters");
		masters.AddComponent<RecycleBinManager>();
		masters.AddComponent<StatisticsMaster>();
		masters.AddComponent<WindMaster>();
		masters.AddComponent<SaveFlags>();
		masters.AddComponent<StaticPositionalSaveMaster>();
		masters.AddComponent<PrefabMaster>();
		masters.AddComponent<ParticleMaster>();
		masters.AddComponent<SetTargetVsyncFramerate>();
		masters.AddComponent<FoliageWindMaster>();
		var sound = Make<SoundMaster>("Sound");
		sound.gameObject.AddComponent<AudioSource>();
		sound.quickSoundSource = Make<AudioSource>("Quick Sound", sound.transform);
		sound.pickupSound = Silence("Pickup");
		sound.moneySound = Silence("Coins");
		sound.questCompleteSound = Silence("Quest Complete");
		var help = Make<HelpText>("Help Text");
		help.position.pixelInset = new Rect(10, 500, 600, 200);
		help.position.ignoreTransformPosition = true;
		mouse.interactCursor = OldText("Interact Cursor", null, "+", new Rect(630, 350, 20, 20));
		mouse.interactCursor.appearance.draw = false;
		Make<TrialBoundsNotice>("Trial Bounds Notice");
		var player = BuildPlayer();
		BuildBoatItem();
		BuildFishingItems();
		BuildItemPrefabs(_made.Find(g => g.name == "SaveMaster").GetComponent<SaveMaster>());
		BuildItemMarkers();
		BuildInventory();
		BuildQuests();
		BuildHud(player.GetComponent<UnitStats>());
		BuildEvents();
		world.characterTransform = world.target = player.transform;
		BuildSky(player.transform);
		BuildOcean(player.transform);
		var placement = BuildIslandPlacement(world.transform);
		BuildBarrel(world.transform, new Vector3(600, 80, 256));
		BuildMapViews(placement);
		BuildGameWindows();

		var seed = OldText("Seed", null, "", new Rect(10, 10, 300, 24));
		seed.gameObject.AddComponent<PopluateGameSeedText>();
		BuildBoatWindow();
		BuildFishing();
		BuildCursorWindowAndHUD();
		BuildExtras(player);
	}

	// The pause menu (Escape) with save, load and quit; the number window that resting uses.
	static void BuildGameWindows()
	{
		var pause = Make<PauseMenuGUI>("Pause Menu");
		pause.appearance.draw = false;
		pause.openButton = InputActionType.Escape;
		pause.gameObject.AddComponent<PauseOnWindowSlideOpen>();
		var pauseSound = pause.gameObject.AddComponent<SoundOnGUIOpenClose>();
		pauseSound.openSound = Silence("Open");
		pauseSound.closeSound = Silence("Close");
		OldButton<GUIButton>("Save", pause.transform, "Save", new Rect(540, 180, 200, 40)).gameObject.AddComponent<SaveButtonAction>();
		OldButton<GUIButton>("Load", pause.transform, "Load", new Rect(540, 240, 200, 40)).gameObject.AddComponent<LoadButtonAction>();
		OldButton<GUIButton>("Credits", pause.transform, "Credits", new Rect(760, 240, 200, 40))
			.gameObject.AddComponent<ToggleBookButtonAction>().creditText = new TextAsset("Made by a small team.\n\n\nThank you for playing.");
		OldText("Tip", pause.transform, "", new Rect(540, 480, 200, 60)).gameObject.AddComponent<SetTextFromFile>().textfile =
			new TextAsset("Tips<endpage>Rest at the campfire to save.<endpage>Sell what you find to the merchant.");
		OldButton<GUIButton>("Quit To Menu", pause.transform, "Quit to menu", new Rect(540, 300, 200, 40))
			.gameObject.AddComponent<QuitButtonAction>().quitToDesktop = false;
		OldButton<GUIButton>("Quit Game", pause.transform, "Quit game", new Rect(540, 360, 200, 40))
			.gameObject.AddComponent<QuitButtonAction>();

		var options = Make<OptionsWindow>("Options Window");
		options.appearance.draw = false;
		options.labelText = OldText("Options Label", options.transform, "", new Rect(540, 300, 200, 30));
		options.numberText = OldText("Options Number", options.transform, "", new Rect(540, 340, 200, 30));
		options.button1 = OldButton<GUIButton>("Options Button 1", options.transform, "", new Rect(540, 380, 95, 40));
		options.button2 = OldButton<GUIButton>("Options Button 2", options.transform, "", new Rect(645, 380, 95, 40));
	}

	// The clock with resting, the sun and the moon with their discs, and the sky sphere; the moon's
	// angle drives the tides.
	static void BuildSky(Transform player)
	{
		var time = Make("Time");
		time.AddComponent<TimeMaster>().realMinutesPerDay = 24f;
		time.AddComponent<WaitMaster>();
		time.AddComponent<Wait>();
		var environment = time.AddComponent<EnvironmentControl>();
		// Noon at 12:00 and the moon opposite; the moon's light and ambient are dim.
		environment.sun = Body<Sun>("Sun", 270f);
		environment.moon = Body<Sun>("Moon", 90f);
		environment.moon.maxLightBrightness = 0.2f;
		environment.moon.ambientLightColor = new Color(0.1f, 0.1f, 0.2f);
		environment.moonPower = 0.5f;
		var sky = Make<Skysphere>("Sky");
		sky.gameObject.AddComponent<MeshRenderer>();
		sky.dayColor = new Color(0.4f, 0.6f, 1f);
		sky.nightColor = new Color(0.02f, 0.02f, 0.08f);
		var sunDisc = Disc<UpdateSunlight>("Sun Disc", player, environment.sun);
		sunDisc.sun = environment.sun.transform;
		var moonDisc = Disc<UpdateMoonlight>("Moon Disc", player, environment.moon);
		moonDisc.sun = environment.moon.transform;
		moonDisc.moon = environment.moon;
		// The sun casts soft shadows by day and hands them to the moon by night; the camera's sun shafts
		// follow the sun disc.
		environment.sun.light.shadows = LightShadows.Soft;
		environment.moon.light.shadows = LightShadows.Hard;
		var shadows = time.AddComponent<SunShadowController>();
		shadows.sun = environment.sun;
		shadows.moon = environment.moon;
		player.Find("Main Camera").GetComponent<SunShafts>().sunTransform = sunDisc.transform;
		time.AddComponent<UpdateSunshafts>();
	}

	static T Disc<T>(string name, Transform anchor, Sun body) where T : Component
	{
		var disc = Make<T>(name);
		disc.gameObject.AddComponent<MeshRenderer>();
		var follow = disc.gameObject.AddComponent<StayTowardsSun>();
		follow.anchor = anchor;
		follow.sun = body.transform;
		return disc;
	}

	static T Body<T>(string name, float rotationOffset) where T : CelestialBody
	{
		var body = Make<T>(name);
		body.gameObject.AddComponent<Light>();
		body.gameObject.AddComponent<LensFlare>();
		body.rotationOffset = rotationOffset;
		return body;
	}

	// The ocean plane follows the player; its height is the sea level.
	static void BuildOcean(Transform player)
	{
		var ocean = Make("Ocean");
		ocean.AddComponent<XZLock>().target = player;
		ocean.transform.position = new Vector3(0, 55, 0);
		ocean.AddComponent<MeshRenderer>();
		ocean.AddComponent<SetRenderQueue>();
		ocean.AddComponent<MeshFilter>().sharedMesh = Quad();
		ocean.AddComponent<CalculateTangents>().mesh = ocean.GetComponent<MeshFilter>();
		var oceanOption = ocean.AddComponent<OceanShaderOption>();
		oceanOption.oldOceanMat = new Material(Shader.Find("Diffuse")) { name = "Simple Ocean" };
		oceanOption.newOceanMat = new Material(Shader.Find("Ocean")) { name = "Ocean" };
		ocean.AddComponent<OceanMaster>().waves = new[]
		{
			new OceanWave { speed = 2f, frequency = 0.3f, scale = 0.6f, direction = new Vector4(1, 0, 0, 0) },
			new OceanWave { speed = 1.5f, frequency = 0.5f, scale = 0.3f, direction = new Vector4(0.6f, 0, 0.8f, 0) },
		};
		ocean.AddComponent<Tides>();
	}

	// The map, the night sky's stars and the developers' views of the island grid: each fills its
	// renderer's texture from the world.
	static void BuildMapViews(IslandPlacement placement)
	{
		Make("Map").AddComponent<MeshRenderer>().gameObject.AddComponent<MapTextureGenerator>();
		var stars = Make("Stars").AddComponent<MeshRenderer>().gameObject.AddComponent<StarfieldTexture>();
		stars.perlin = new PerlinNoiseParameters { octaves = 3, zoom = 40 };
		stars.minBrightness = 0.3f;
		stars.colorVariance = 0.2f;
		var count = Make("Star Count View").AddComponent<MeshRenderer>().gameObject.AddComponent<CountVisualizationTexture>();
		count.perlin = stars.perlin;
		var grid = Make("Island Grid View").AddComponent<MeshRenderer>().gameObject.AddComponent<IslandGridVisualizationTexture>();
		grid.width = grid.height = 64;
		var cube = Prefab("Grid Cube");
		cube.AddComponent<MeshRenderer>();
		cube.AddComponent<IslandInfoOnClick>();
		var cubes = placement.gameObject.AddComponent<IslandGridVisualization>();
		cubes.prefab = cube;
		cubes.length = 4;
		var placementView = Make("Island Placement View").AddComponent<MeshRenderer>().gameObject.AddComponent<IslandPlacementVisualization>();
		placementView.size = 64;
		placementView.ipScript = placement;
		placementView.smallIslandColor = Color.green;
		placementView.largeIslandColor = Color.yellow;
		placementView.oceanColor = Color.blue;
		placementView.errorColor = Color.red;
	}

	// The camp near the home island's centre: a campfire to rest and save at, a teleporter to the
	// lookout across the camp, a door that opens as the player comes near, and the camp's music.
	static GameObject BuildCampPrefab()
	{
		var camp = Prefab("Camp");
		var fire = Interactable<Campfire>("Campfire", camp.transform, new Vector3(0, 0, 5));
		fire.fireLight = fire.gameObject.AddComponent<Light>();
		fire.fireLight.range = 10f;
		fire.fire = fire.gameObject.AddComponent<ParticleEmitter>();
		fire.gameObject.AddComponent<CampfirePeriodicUpdater>().campfire = fire;
		fire.gameObject.AddComponent<SoundOnInteract>().clip = Silence("Fire Crackle");
		var teleporter = Interactable<Teleporter>("Teleporter", camp.transform, new Vector3(5, 0, 0));
		teleporter.target = Prefab("Lookout", camp.transform).transform;
		teleporter.target.localPosition = new Vector3(0, 0, -40);
		var door = Prefab<ScifiDoor>("Door", camp.transform);
		door.transform.localPosition = new Vector3(-5, 0, 0);
		var doorway = door.gameObject.AddComponent<BoxCollider>();
		doorway.isTrigger = true;
		doorway.center = new Vector3(0, 2, 0);
		doorway.size = new Vector3(4, 8, 4);
		door.doorTransform = Prefab("Door Panel", door.transform).transform;
		var music = Prefab<MusicArea>("Camp Music", camp.transform);
		music.music = Silence("Camp Theme", 60f);
		music.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		music.GetComponent<BoxCollider>().size = new Vector3(40, 40, 40);
		BuildCampHazards(camp.transform);
		return camp;
	}

	// Something to interact with: the ray finds its collider, and it shows the interact cursor.
	// A message, when given, is sent to the thing's own components on interaction.
	static T Interactable<T>(string name, Transform parent, Vector3 position, string message = null) where T : Component
	{
		return Interactable(name, parent, position, message).AddComponent<T>();
	}

	static GameObject Interactable(string name, Transform parent, Vector3 position, string message = null)
	{
		var thing = Prefab(name, parent);
		thing.transform.localPosition = position;
		var box = thing.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1f, 0);
		box.size = new Vector3(1.5f, 6f, 1.5f);
		var interactable = thing.AddComponent<WorldInteractable>();
		if(message != null)
		{
			interactable.sendMessage = true;
			interactable.message = message;
		}
		return thing;
	}

	// A floating body: its float points push it up where they are under the ocean's surface.
	static GameObject BuildBarrel(Transform parent, Vector3 position)
	{
		var barrel = Make("Barrel", parent);
		barrel.transform.localPosition = position;
		barrel.AddComponent<Rigidbody>().drag = 1f;
		barrel.AddComponent<FloatPointMaster>().fpMaxDepth = 1f;
		barrel.AddComponent<WaterDrag>().waterDragScalar = 2f;
		barrel.AddComponent<VirtualPositionRigidbody>();
		bool first = true;
		foreach(var corner in new[] { new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, -0.5f, -0.5f), new Vector3(-0.5f, -0.5f, 0.5f), new Vector3(0.5f, -0.5f, 0.5f) })
		{
			var point = Make<FloatPoint>("Float Point", barrel.transform);
			point.transform.localPosition = corner;
			point.gameObject.AddComponent<FloatPoint2>();
			if(first)
			{
				var sound = point.gameObject.AddComponent<SoundOnFloatpointUnderwater>().audio;
				sound.clip = Silence("Splash");
				sound.playOnAwake = false;
			}
			first = false;
		}
		// The first float point splashes as it comes down into the water; the barrel is hidden beyond
		// the camp's view.
		var splash = barrel.transform.GetChild(0).gameObject.AddComponent<ParticleSystem>();
		splash.playOnAwake = splash.loop = false;
		splash.gameObject.AddComponent<SplashPoint>();
		splash.gameObject.AddComponent<ScaleParticleWithAmbientLight>();
		barrel.AddComponent<MeshRenderer>();
		barrel.AddComponent<HideAtDistance>().hideDistance = 300f;
		return barrel;
	}

	static Player BuildPlayer()
	{
		var go = Make("Player");
		go.layer = 8;
		go.tag = "Player";
		go.transform.position = new Vector3(256, 300, 256);
		go.AddComponent<VirtualPositionGameObject>();
		go.AddComponent<CharacterController>();
		go.AddComponent<FPSInputController>();
		go.AddComponent<AudioSource>();
		var stats = go.AddComponent<UnitStats>();
		stats.initialStats = new[]
		{
			new UnitStatValue(UnitStat.MaxHealth, 100), new UnitStatValue(UnitStat.Health, 100),
			new UnitStatValue(UnitStat.MaxFood, 100), new UnitStatValue(UnitStat.Food, 100),
			new UnitStatValue(UnitStat.MaxCombatStamina, 100), new UnitStatValue(UnitStat.CombatStamina, 100),
			new UnitStatValue(UnitStat.CombatStaminaRegenRate, 20), new UnitStatValue(UnitStat.CombatStaminaRecoveryDuration, 1),
			new UnitStatValue(UnitStat.CombatStaminaExhaustionDuration, 2), new UnitStatValue(UnitStat.HealthRegeneration, 20),
		};
		go.AddComponent<PlayerCombatStaminaController>();
		go.AddComponent<PlayerStamina>().playerStats = stats;
		go.AddComponent<PassiveHealthRegen>();
		go.AddComponent<PassiveStaminaConsumption>();
		go.AddComponent<AIVisible>();
		go.AddComponent<TestAISoundMaker>().volume = 20f;
		go.AddComponent<PlayerSwim>();
		var footsteps = go.AddComponent<PlayerFootsteps>();
		footsteps.footstepSounds = new[] { Silence("Step") };
		var unit = go.AddComponent<PlayerUnit>();
		// Hits that creatures send to the player's own object reach its unit.
		unit.model = go;
		go.AddComponent<HitableSurface>().type = SurfaceType.Meat;
		unit.hitSound = Silence("Hurt");
		unit.deathGUI = OldText("Death Text", null, "You have died", new Rect(540, 300, 200, 40));
		unit.deathGUI.appearance.draw = false;
		var bodyLook = go.AddComponent<MouseLook>();
		bodyLook.axes = MouseLook.RotationAxes.MouseX;
		go.AddComponent<LoadMouseSensitivity>();

		var camera = BuildCamera(go.transform).gameObject;
		camera.transform.localPosition = new Vector3(0, 0.8f, 0);
		var cameraLook = camera.AddComponent<MouseLook>();
		cameraLook.axes = MouseLook.RotationAxes.MouseY;
		camera.AddComponent<LoadMouseSensitivity>();
		camera.AddComponent<LoadYInversionOption>();
		camera.AddComponent<Animator>();
		camera.AddComponent<TakeScreenshot>();
		var culling = camera.AddComponent<CameraCullingDistances>();
		culling.distances[0] = 600f;
		// Below the surface the underwater camera, kept at the main camera's place, takes over.
		var underwater = camera.AddComponent<UnderwaterCamera>();
		underwater.mainCam = camera.GetComponent<Camera>();
		underwater.waterCam = Make<Camera>("Underwater Camera", go.transform);
		underwater.waterCam.enabled = false;
		underwater.waterCam.tag = "MainCamera";
		underwater.waterCam.gameObject.AddComponent<SyncLocalPosition>().target = camera.transform;
		var underwaterSound = camera.AddComponent<AudioSource>();
		underwaterSound.clip = Silence("Underwater", 10f);
		underwaterSound.loop = true;
		underwaterSound.playOnAwake = false;
		var handPosition = Make<GhettoAnimator>("Hand Position", camera.transform);
		var offhandPosition = Make<GhettoAnimator>("Offhand Position", camera.transform);

		var player = go.AddComponent<Player>();
		player.cameraAnimator = camera.GetComponent<Animator>();
		player.mouselookScripts = new[] { bodyLook, cameraLook };
		player.handPosition = handPosition.transform;
		player.hand = Make<HandheldAnimationEventCatcher>("Hand", handPosition.transform).transform;
		player.hand.gameObject.AddComponent<Animation>();
		player.offhandPosition = offhandPosition.transform;
		player.offhand = Make("Offhand", offhandPosition.transform).transform;
		var movement = go.AddComponent<PlayerMovement>();
		movement.footsteps = footsteps;
		movement.crouchCamAnim = camera.AddComponent<GhettoAnimator>();
		movement.dodgeSound = Silence("Dodge");
		var interaction = go.AddComponent<PlayerWorldInteraction>();
		interaction.reach = 4f;
		interaction.targetDistance = 20f;
		return player;
	}

	static IslandPlacement BuildIslandPlacement(Transform world)
	{
		// The bar wakes before the placement, under the same root, so that it hears the first count.
		var loading = OldText("Loading", world, "Loading islands", new Rect(440, 680, 400, 20));
		var bar = Make<GUIProgressBar>("Loading Bar", loading.transform);
		bar.position.pixelInset = new Rect(440, 700, 400, 10);
		bar.position.ignoreTransformPosition = true;
		bar.appearance.texture = Blank();
		bar.gameObject.AddComponent<UpdateProgressBarOnIslandSpawn>().drawTarget = loading;

		var placement = Make<IslandPlacement>("IslandPlacement", world);
		// The text and its bar go once a batch's last island is spawned, and come back, afresh, when another batch starts.
		placement.onAllIslandsSpawnedObserver.Register(loading.Hide);
		placement.spawningIslandsCountChangeEvent += count => { if(count > 0 && !loading.appearance.draw) loading.Show(); };
		placement.homeIsland = BuildIslandPrefab("Home Island", BuildCampPrefab());
		Make<IslandSpawnConstraints>("Wild Island", placement.transform).islandGenPrefab = BuildIslandPrefab("Wild Island", null);
		return placement;
	}

	// An island type as its prefab holds it: the generator, the terrain addons that make the heights,
	// and the decoration addons that paint, plant, build the nav grid and place prefabs.
	static GameObject BuildIslandPrefab(string name, GameObject camp)
	{
		var island = Prefab(name);
		var generator = island.AddComponent<IslandGenerator>();
		island.AddComponent<ExclusivePositions>();
		generator.randomize = true;
		generator.terrainDimensions = new Vector3(512, 400, 512);
		generator.heightmapResolution = 257;

		var terrainTree = Prefab<AsyncTree>("Terrain Addons", island.transform);
		var bump = Prefab<PerlinBumpAddon>("Perlin Bump", terrainTree.transform);
		// Bumps of one octave at the broad end of the code's zooms, so that the ground is walkable for the
		// nav grid: the random ones made much of it too steep. The world seed still shapes it.
		bump.perlin1 = new PerlinNoiseParameters { octaves = 1, zoom = 40 };
		bump.perlin2 = new PerlinNoiseParameters { octaves = 1, zoom = 30 };
		bump.mixMask = new PerlinNoiseParameters { zoom = 55 };
		var mask = Prefab<CircularGradientMaskAddon>("Gradient Mask", terrainTree.transform);
		var pin = Prefab<PinEdgesAddon>("Pin Edges", terrainTree.transform);
		terrainTree.children = new AsyncTreeNode[] { bump, mask, pin };
		generator.terrainGenStartAddon = terrainTree;

		var decoration = Prefab<AsyncTree>("Decoration Addons", island.transform);
		var paint = Prefab<PaintTerrainAddon>("Paint", decoration.transform);
		paint.landTextures = new[] { Blank(), Blank(), Blank() };
		paint.grassLevel = 70f;
		var foliage = Prefab<FoliageAddon>("Foliage", decoration.transform);
		foliage.detailPrototypes = new[] { new IslandGenDetail { maxPerBlock = 4, prototypeTexture = Blank(), minWidth = 1, maxWidth = 2, minHeight = 1, maxHeight = 2 } };
		var nav = Prefab<NavGridAddon>("Nav Grid", decoration.transform);
		nav.gameObject.AddComponent<NavGrid>();
		var trees = Prefab<BlanketPrefabMultiAddon>("Trees", decoration.transform);
		trees.prefabs = new[] { Prefab("Palm Tree"), Prefab("Pine Tree") };
		// A palm bears a coconut in its crown, which drops when the trunk is hit.
		var palm = trees.prefabs[0].AddComponent<FruitBearer>();
		var trunk = palm.gameObject.AddComponent<BoxCollider>();
		trunk.size = new Vector3(1, 8, 1);
		trunk.center = new Vector3(0, 4, 0);
		palm.treeHitCollider = trunk;
		palm.spawnOnStart = palm.canSpawnNearPlayer = true;
		palm.maxCount = 1;
		palm.AddSpawnPosition(Prefab("Crown", palm.transform).transform);
		palm.spawnPositions[0].transform.localPosition = new Vector3(0, 7, 0);
		var coconut = Prefab<TreeFruit>("Coconut");
		coconut.landSound = Silence("Thud");
		coconut.gameObject.AddComponent<AudioSource>();
		coconut.gameObject.AddComponent<SphereCollider>().radius = 0.2f;
		palm.prefabs.Add(new SpawnGroupPrefab { prefab = coconut.gameObject });
		trees.radius = 2f;
		trees.minAltitude = 65f;
		trees.steepnessThreshold = 35f;
		trees.spread = 16f;
		trees.scatter = 4f;
		trees.usePerlinMask = true;
		trees.perlinParams = new PerlinNoiseParameters { zoom = 60, threshold = 0.55f };
		var rocks = Prefab<BlanketPrefabsAddon>("Rocks", trees.transform);
		rocks.prefab = Prefab("Rock");
		// Each rock is a pile of pieces, drawn as one mesh.
		foreach(var piece in new[] { rocks.prefab, Prefab("Piece", rocks.prefab.transform), Prefab("Piece", rocks.prefab.transform) })
			piece.AddComponent<MeshFilter>().sharedMesh = Quad();
		rocks.prefab.AddComponent<MeshCombine>();
		rocks.radius = 1.5f;
		rocks.minAltitude = 56f;
		rocks.steepnessThreshold = 60f;
		rocks.spread = 32f;
		rocks.scatter = 8f;
		trees.children = new AsyncTreeNode[] { rocks };
		var clearings = Prefab<LocationChooserAddon>("Clearings", decoration.transform);
		clearings.minSpawnPointCount = 1;
		clearings.maxSpawnPointCount = 3;
		clearings.maxSlope = 20f;
		clearings.exclusiveRadius = 10f;
		var stones = Prefab<SpawnPrefabAddon>("Stones", clearings.transform);
		stones.prefab = Prefab("Stone");
		stones.centerLocs = clearings;
		stones.radiusFromCenter = 8f;
		stones.minSpawnPointCount = 2;
		stones.maxSpawnPointCount = 4;
		stones.scaleNormalDistScalar = 0.1f;
		clearings.children = new AsyncTreeNode[] { stones };
		decoration.children = new AsyncTreeNode[] { paint, foliage, nav, trees, clearings };
		if(camp)
		{
			// The home island is of fixed height, so that the camp, leant with the ground, stands on it.
			generator.randomize = false;
			generator.terrainDimensions.y = 350f;
			var spawnCamp = Prefab<SpawnPrefabAddon>("Camp", decoration.transform);
			spawnCamp.prefab = camp;
			spawnCamp.minSpawnPointCount = spawnCamp.maxSpawnPointCount = 1;
			spawnCamp.radiusFromCenter = 20f;
			spawnCamp.chooseLocationAttempts = 100;
			spawnCamp.exclusiveRadius = 12f;
			spawnCamp.maxSlope = 25f;
			spawnCamp.orientToSlope = true;
			spawnCamp.children = BuildCampThings(spawnCamp);
			decoration.children = new AsyncTreeNode[] { paint, spawnCamp, foliage, nav, trees, clearings, BuildHerd(spawnCamp) };
		}
		else
		{
			// The wild island: driftwood out in deep water, the older addon graph with its forest and
			// a dummy addon that reports each step, and the developers' toggle, which reports the spawn.
			var driftwood = Prefab<SpawnPrefabInWaterAddon>("Driftwood", decoration.transform);
			driftwood.prefab = Prefab("Floating Log");
			driftwood.minSpawnPointCount = 2;
			driftwood.maxSpawnPointCount = 4;
			BuildLairs(decoration, clearings);
			decoration.children = decoration.children.Concat(new[] { driftwood }).ToArray();
			var legacy = Prefab<TestAddonStarter>("Legacy Addons", island.transform);
			Prefab<EmptyAddon>("Empty Addon", legacy.transform);
			var forest = Prefab<AddTreesAddon>("Forest", legacy.transform);
			forest.treePrefab = trees.prefabs[1];
			forest.lowerTreeLine = 65f;
			forest.steepnessThreshold = 35f;
			forest.treeSpread = 32f;
			forest.perlinParams = new PerlinNoiseParameters { zoom = 60, threshold = 0.5f };
			island.AddComponent<IslandGenToggle>().iGenScript = generator;
		}
		generator.normalGenTree = decoration;
		return island;
	}
}
