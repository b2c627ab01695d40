using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// What the player's things, the camp and the HUD carry besides their jobs' parts: the sword's draw
// sound, a torch that burns down while held, a raft placed on the water, and an event of boarding; at
// the camp a teleporter that asks first and switches the player to the nearest other island, a
// signpost that turns with the mouse, a rune pillar and a moon rock; the boar's sounds and tallies,
// the crows' calls, the repaired boat's flag, the pause banner, the help button's hover, and the
// menu's load panel.
public static partial class Scenes
{
	// Before the reference table is made, so that the torch and the raft save and load like the others.
	static void BuildTorchAndRaft()
	{
		var sword = _items["Sword"].gameObject.AddComponent<SoundOnItemActivate>();
		sword.activateClip = Silence("Sword Draw", 1f);
		sword.deactivateClip = Silence("Sword Sheathe");

		var torch = Handheld<HandheldModel>(NewItem("Torch", 70, 0, 2, ItemTag.MainHand));
		var flame = torch.gameObject.AddComponent<Torch>();
		flame.hoursDuration = 0.25f;
		flame.torchLight = torch.gameObject.AddComponent<Light>();
		torch.gameObject.AddComponent<SoundOnItemActivated>();
		torch.audio.clip = Silence("Torch Crackle", 2f);
		torch.audio.loop = true;
		torch.audio.playOnAwake = false;

		var raft = NewItem("Raft", 71, 0, 30, ItemTag.Boat);
		var place = raft.gameObject.AddComponent<PlayerPlaceBoat>();
		ClickEffect<PlaceObjectOnClick>(raft).consumeOnEffect = false;
		place.prefab = Prefab("Raft Deck");
		place.prefab.tag = "Boat";
		var deck = place.prefab.AddComponent<BoxCollider>();
		deck.center = new Vector3(0, 0.2f, 0);
		deck.size = new Vector3(2f, 0.4f, 3f);
		place.referenceModel = Prefab("Raft Preview");
		place.referenceModel.AddComponent<MeshRenderer>();
	}

	static void BuildExtras(Player player)
	{
		player.gameObject.AddComponent<TeleportPlayerToNearbyIsland>().north = -2;
		var aboard = Event<LogMessageEvent>("At Sea", _made.Find(g => g.name == "Events").transform, 0, 0);
		aboard.timeDependent = false;
		aboard.gameObject.AddComponent<PlayerOnBoatEventStarter>();

		var far = Interactable<SparkActionOnInteract>("Far Teleporter", null, Vector3.zero);
		far.gameObject.AddComponent<RunChildActionOnDialog>().dialogText = "Travel to the far island?";
		var travel = Prefab<SendMessageToGameObject>("Travel", far.transform);
		travel.targetGameObject = player.gameObject;
		travel.message = "OnButtonPressed";
		var hum = travel.gameObject.AddComponent<PlaySound>();
		hum.clip = Silence("Teleport Hum");
		hum.playQuickFromSoundMaster = true;
		var signpost = Interactable<RotateWithMouse>("Signpost", null, Vector3.zero);
		signpost.rotationSpeed = 2f;

		// The pillar's touch asks, chimes, glows and starts its event.
		var pillar = Interactable<RunePillar>("Rune Pillar", null, Vector3.zero, "OnConditionsMet");
		pillar.gameObject.AddComponent<MeshRenderer>();
		pillar.gameObject.AddComponent<AudioSource>();
		pillar.dialogText = "Touch the rune?";
		pillar.succeedSound = Silence("Rune Chime");
		pillar.activatedColor = Color.cyan;
		var awakened = pillar.gameObject.AddComponent<LogMessageEvent>();
		awakened.name = "Rune Awakened";
		awakened.timeDependent = false;
		var rock = Prefab<MeshRenderer>("Moon Rock");
		rock.gameObject.AddComponent<MoonRockBoulder>().glow = 2f;
		// Placed round the camp after the herd, so that they take no place the others had.
		var decoration = _prefabs.Find("Home Island/Decoration Addons").GetComponent<AsyncTree>();
		var camp = decoration.transform.Find("Camp").GetComponent<SpawnPrefabAddon>();
		decoration.children = decoration.children.Concat(new Component[] { far, signpost, pillar, rock }.Select(thing => CampSpawner(thing.gameObject, camp))).ToArray();

		var boar = _prefabs.Find("Wild Boar").gameObject;
		boar.AddComponent<TurnOffCharacterControllerCollisions>();
		boar.AddComponent<SoundOnDeath>().deathSounds = new[] { Silence("Boar Death", 2f) };
		boar.transform.Find("Boar Body").gameObject.AddComponent<SoundOnHit>().sound = Silence("Boar Grunt");
		var kills = boar.AddComponent<SetIntFlagOnDeath>();
		kills.key = "Boars Killed";
		kills.val = 1;
		kills.add = true;
		var tally = boar.AddComponent<AddSavedIntOnDeath>();
		tally.key = "Creatures Killed";
		tally.val = 1;
		var crows = _prefabs.Find("Carrion Crows").gameObject.AddComponent<FadeSoundInThenOut>();
		crows.audio.clip = Silence("Crow Calls", 10f);
		crows.fadeOutTime = crows.fadeInTime = 4f;

		var repaired = _prefabs.Find("Repaired Boat");
		ItemCopy("Raft", repaired, 1);
		ItemCopy("Torch", repaired, 1);
		var flag = repaired.gameObject.AddComponent<SetSaveFlagInt>();
		flag.saveFlagKey = "Boat Repaired";
		flag.val = 1;

		// The pause menu brings a banner that slides down with a sound; in hardcore its backdrop is black.
		var pause = _made.Find(g => g.name == "Pause Menu");
		pause.AddComponent<GUIColorOnHardcore>();
		var banner = OldText("Pause Banner", null, "Paused", new Rect(540, 80, 200, 40));
		banner.gameObject.AddComponent<GUIAnimation>().yMovement = 40f;
		banner.gameObject.AddComponent<AudioSource>().clip = Silence("Banner Slide");
		banner.audio.playOnAwake = false;
		banner.gameObject.AddComponent<Messenger>().message = "Play";
		_made.Remove(banner.gameObject);
		pause.AddComponent<TieNewGUIToWindow>().newGUIGO = banner.gameObject;

		var help = _made.Find(g => g.name == "Help Book");
		help.AddComponent<AudioSource>().clip = Silence("Tick");
		help.audio.playOnAwake = false;
		help.AddComponent<SoundOnGUIMouseover>();
		help.AddComponent<ChangeGUITextColorOnMouseover>();
	}

	// The menu's load panel takes no clicks until its button shows it.
	static void BuildMenuExtras()
	{
		var panel = _made.Find(g => g.name == "Load Panel");
		var group = panel.AddComponent<CanvasGroupController>();
		group.cGroup = panel.AddComponent<CanvasGroup>();
		panel.AddComponent<Messenger>().message = "Hide";
		_made.Find(g => g.name == "Load Game").GetComponent<Button>().onClick.AddListener(group.Show);
	}
}
