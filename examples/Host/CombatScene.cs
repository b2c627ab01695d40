using System.Collections.Generic;
using UnityEngine;

// Combat: the weapons' swings and cast colliders, the creatures that take the hits and leave loot,
// and the HUD's bars for the player's health and stamina and for the target.
public static partial class Scenes
{
	// A melee weapon's model: a blade tip that sweeps while the hand swings, a slash on Fire1 and a
	// thrust on Fire2. The swing's clip turns the hand and marks its damage period with events.
	static void Weapon(HandheldActionController model, float power)
	{
		model.handheldItem.localHandRotation = new Vector3(15, 0, 0);
		var tip = model.gameObject.AddComponent<CastCollider>();
		tip.radius = 0.4f;
		tip.offset = new Vector3(0, 0, 1.5f);
		tip.layerMaskType = LayerMaskType.PhysicalMinusPlayer;
		model.action1Swing = Swing("Slash", model.transform, power, 10f, "localEulerAngles.y", -70f, 70f);
		model.action2Swing = Swing("Thrust", model.transform, power * 1.5f, 20f, "localPosition.z", -0.6f, 0.6f);
	}

	static HandheldSwingAnimation Swing(string name, Transform model, float power, float staminaCost, string curve, float from, float to)
	{
		var swing = Prefab<HandheldSwingAnimation>(name, model);
		swing.gameObject.AddComponent<AudioSource>();
		swing.audioClip = Silence(name + " Whoosh");
		swing.staminaCost = staminaCost;
		swing.hitMessage.AddPower(HitMessageTag.Slash, power);
		swing.descriptionPrefix = name;
		swing.GetComponent<SurfaceHitSound>().sounds = new[] { new SurfaceHitSound.SurfaceSound { type = SurfaceType.Default, clip = Silence("Hit") } };
		swing.clip = new AnimationClip { name = name, length = 0.5f };
		swing.clip.SetCurve("", typeof(Transform), curve, new AnimationCurve(new Keyframe(0.05f, from), new Keyframe(0.4f, to), new Keyframe(0.5f, 0f)));
		swing.clip.AddEvent(new AnimationEvent { time = 0.1f, functionName = "BeginDamagePeriod" });
		swing.clip.AddEvent(new AnimationEvent { time = 0.35f, functionName = "EndDamagePeriod" });
		return swing;
	}

	// The hunter's items: meat, a bow with its arrows, and stones to throw.
	static void BuildCombatItems()
	{
		ClickEffect<StaminaOnClick>(NewItem("Raw Meat", 30, 20, 2)).normalStamina = 10f;
		var bow = Handheld<HandheldBow>(NewItem("Bow", 31, 0, 25, ItemTag.MainHand, ItemTag.Bow));
		bow.gameObject.AddComponent<Animator>();
		bow.gameObject.AddComponent<AudioSource>();
		bow.aimingPosition = new Vector3(0, -0.1f, 0.4f);
		bow.aimSpeed = 0.5f;
		bow.baseArrowSpeed = 2500f;
		bow.arrowNotchPoint = Prefab("Notch", bow.transform).transform;
		bow.arrowNotchPoint.localPosition = new Vector3(0, 0, -0.3f);
		bow.arrowRestPoint = Prefab("Rest", bow.transform).transform;
		bow.arrowRestPoint.localPosition = new Vector3(0, 0, 0.3f);
		bow.stringDrawSound = Silence("String Draw");
		bow.stringReleaseSound = Silence("String Release");

		var arrow = NewItem("Arrow", 32, 50, 1, ItemTag.Arrow);
		arrow.canActivate = true;
		var shaft = Prefab<Arrow>("Arrow Shaft");
		shaft.hitMessage.AddPower(HitMessageTag.Pierce, 15f);
		shaft.itemPrefab = arrow.gameObject;
		shaft.retrievableChance = 1f;
		shaft.GetComponent<CastCollider>().layerMaskType = LayerMaskType.PhysicalMinusPlayer;
		shaft.GetComponent<CastCollider>().disableOnHit = true;
		arrow.gameObject.AddComponent<PrefabReference>().prefab = shaft.gameObject;
		var venom = Prefab<DamageOverTimeEffect>("Arrow Venom", arrow.transform);
		venom.tags = new List<string> { "Poison" };
		venom.duration = 5f;
		venom.damagePerTick.AddPower(HitMessageTag.Poison, 1f);

		var stone = NewItem("Throwing Stone", 33, 20, 1, ItemTag.MainHand);
		var throwable = Handheld<HandheldThrowable>(stone);
		throwable.throwPos = new Vector3(0.2f, 0.1f, -0.3f);
		throwable.prefab = Prefab("Thrown Stone");
		throwable.prefab.AddComponent<Rigidbody>();
		throwable.prefab.AddComponent<SphereCollider>().radius = 0.1f;
		throwable.prefab.AddComponent<DestroyInWater>();

		// Effects: a berry that poisons, stuns and later mends, its antidote, and a tonic that makes the player
		// strong for a while and slows time.
		var berry = NewItem("Swamp Berry", 34, 20, 1);
		ClickEffect<StaminaOnClick>(berry).normalStamina = 5f;
		berry.gameObject.AddComponent<ApplyEffectsOnEat>();
		var poison = Prefab<DamageOverTimeEffect>("Berry Poison", berry.transform);
		poison.tags = new List<string> { "Poison" };
		poison.duration = 6f;
		poison.damagePerTick.AddPower(HitMessageTag.Poison, 2f);
		Prefab<StunPlayerEffect>("Berry Daze", berry.transform).duration = 2f;
		var mend = Prefab<HealAfterTime>("Berry Mend", berry.transform);
		mend.duration = 8f;
		mend.amount = 10f;
		ClickEffect<ApplyEffectOnClick>(NewItem("Antidote", 35, 5, 6));
		Prefab<CurePoisonEffect>("Cure", _items["Antidote"].transform);
		var tonic = NewItem("Strength Tonic", 36, 5, 10);
		ClickEffect<ApplyEffectOnClick>(tonic);
		var strength = Prefab<BuffStats>("Strength", tonic.transform);
		strength.duration = 10f;
		strength.statBuffs = new[] { new UnitStatValue(UnitStat.Strength, 50) };
		Prefab<DurationEffectModifier>("Lasting", strength.transform).durationScalar = 2f;
		Prefab<SlowTimeEffect>("Focus", tonic.transform).duration = 5f;
		// The berry's mending is doubled, and each berry toughens the eater for good.
		Prefab<ScalableEffectModifier>("Ripe", mend.transform).scalar = 2f;
		var vigor = Prefab<ModiftyStatPermanantlyEffect>("Berry Vigor", berry.transform);
		vigor.duration = 1f;
		vigor.statBuffs = new[] { new UnitStatValue(UnitStat.MaxHealth, 2) };
		BuildEffectItems();
	}

	static ApplyEffectsOnEventEffect _shanty;

	// Items of effects: a bomb that blasts all around and leaves its smoke, a home stone that takes the player
	// home and down to the ground, a ghost tonic that hides, lightens the step and wards off blows, a buckler
	// that rings when struck and spends stamina on the blows, and a grog that sings its verse and chorus through the
	// night watch.
	static void BuildEffectItems()
	{
		var bomb = ClickEffect<ApplyEffectOnClick>(NewItem("Powder Bomb", 46, 10, 3)).transform;
		var blast = Prefab<AOEDamageEffect>("Blast", bomb);
		blast.damage.AddPower(HitMessageTag.Explosion, 20f);
		blast.damageRadius = 4f;
		blast.linearDropoff = true;
		var bang = Prefab<AudioEffect>("Bang", bomb);
		bang.clip = Silence("Blast");
		bang.quick2D = true;
		Prefab<DetachFromParentEffect>("Smoke", bomb);

		var stone = ClickEffect<ApplyEffectOnClick>(NewItem("Home Stone", 47, 0, 30));
		stone.consumeOnEffect = false;
		Prefab<TeleportHomeEffect>("Recall", stone.transform);
		Prefab<GroundPlayerEffect>("Landing", stone.transform);

		var ghost = ClickEffect<ApplyEffectOnClick>(NewItem("Ghost Tonic", 48, 5, 3)).transform;
		var shade = Prefab<VisibilityEffect>("Shade", ghost);
		shade.duration = 30f;
		shade.concealmentChange = 50f;
		shade.camoChange = 1f;
		Prefab<PlayerSprintCostEffect>("Light Step", ghost).duration = 30f;
		var ward = Prefab<InvulnerabilityHitMessageFilter>("Ward", ghost);
		ward.audioClip = Silence("Ward");
		ward.gameObject.AddComponent<AddHitFilterEffect>().duration = 10f;

		var buckler = NewItem("Iron Buckler", 49, 0, 18);
		buckler.canActivate = true;
		buckler.gameObject.AddComponent<ApplyEffectAffix>();
		Prefab<ChangePlayerHitSoundEffect>("Clang", buckler.transform).newHitSound = Silence("Clang");
		Prefab<StaminaConsumedOnPlayerDamaged>("Brace", buckler.transform).applyEffectsOnNoStamina = false;

		var grog = ClickEffect<ApplyEffectOnClick>(NewItem("Captain's Grog", 50, 10, 2)).transform;
		// The verse is hidden, so that only the shanty, not the click, applies it; the song shows while it is.
		_shanty = Prefab<ApplyEffectsOnEventEffect>("Shanty", grog);
		var verse = Prefab<ActivateGameObjectEffect>("Verse", _shanty.transform);
		verse.gameObject.SetActive(false);
		// The verse's chorus is its child, sung with it.
		verse.gameObject.AddComponent<ApplyChildEffectsEffect>();
		var chorus = Prefab<AudioEffect>("Chorus", verse.transform);
		chorus.clip = Silence("Chorus");
		chorus.quick2D = true;
		_shanty.effectsTransform = verse.transform;
		var song = Prefab<GUIObject>("Song", _shanty.transform);
		song.text.text = "Yo ho, through the watch we sail";
		song.position.pixelInset = new Rect(440, 620, 400, 30);
		song.position.ignoreTransformPosition = true;
		song.gameObject.SetActive(false);
		verse.targetGO = song.gameObject;
	}

	// A creature of the herd near the camp: a body to hit, health and armour, and meat on its remains.
	static GameUnit BuildBoar()
	{
		var boar = LootUnit<LootableGameUnit>("Wild Boar", "Boar", 40, SurfaceType.Meat, "Raw Meat");
		Creature(boar);
		return boar;
	}

	// A vein of iron by the camp: hits break it, now and then on a weak spot that doubles a pick's
	// power, and it leaves ore.
	static GameUnit BuildOreVein()
	{
		var vein = LootUnit<Ore>("Iron Vein", "Vein", 30, SurfaceType.Hard, "Iron Ore");
		var mesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 1, 0), new Vector3(0.5f, 1, 0), new Vector3(0, 1.2f, 0.5f) } };
		vein.model.AddComponent<MeshFilter>().mesh = mesh;
		vein.eventPrefab = Prefab("Glint");
		vein.eventChance = 0.5f;
		return vein;
	}

	// By the camp: a wasp nest that a hit knocks loose and that falls whole when its health is gone, each hit
	// sending out a wasp whose sting hurts and slows the player; a sundial by which the noon heat drags on while
	// its breeze fills the sails; and a moon pool whose glow goes out with a splash as the player steps in.
	static void BuildCampHazards(Transform camp)
	{
		var nest = Prefab<NonPlayerGameUnit>("Wasp Nest", camp);
		nest.transform.localPosition = new Vector3(-4, 0, 4);
		nest.unitName = "Wasp Nest";
		nest.GetComponent<UnitStats>().initialStats = new[] { new UnitStatValue(UnitStat.MaxHealth, 5), new UnitStatValue(UnitStat.Health, 5) };
		nest.gameObject.AddComponent<RigidOnDeath>();
		nest.model = Prefab("Nest Body", nest.transform);
		var body = nest.model.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 2, 0);
		body.size = new Vector3(1f, 8f, 1f);
		nest.model.AddComponent<AddRigidbodyOnHit>();
		var swarm = Prefab<SparkActionOnHit>("Swarm", camp);
		swarm.transform.localPosition = nest.transform.localPosition;
		swarm.hitableSurfaceScript = nest.model.AddComponent<HitableSurface>();
		var spawn = swarm.gameObject.AddComponent<SpawnPrefabAction>();
		spawn.offset = new Vector3(0, 1.5f, 0);
		spawn.prefab = Prefab("Wasp");
		spawn.prefab.AddComponent<Rigidbody>().useGravity = false;
		var wasp = spawn.prefab.AddComponent<SphereCollider>();
		wasp.isTrigger = true;
		wasp.radius = 0.3f;
		spawn.prefab.AddComponent<ThrowTowardsPlayer>().velocity = 15f;
		spawn.prefab.AddComponent<UnitEffectOnCollision>();
		var swelling = Prefab<ReduceSpeedUnitEffect>("Swelling", spawn.prefab.transform);
		swelling.duration = 5f;
		swelling.reductionPercent = 0.3f;
		var sting = Prefab<DamageOverTimeEffect>("Sting", spawn.prefab.transform);
		sting.tags = new List<string> { "Poison" };
		sting.duration = 3f;
		sting.damagePerTick.AddPower(HitMessageTag.Poison, 1f);

		var sundial = Prefab<ApplyEffectsOnEvent>("Sundial", camp);
		sundial.eventName = "Noon Heat";
		var cool = sundial.gameObject.AddComponent<ApplyEffectsOnEvent>();
		cool.eventName = "Noon Heat";
		cool.onEventEnd = cool.unApplyEffects = true;
		Prefab<BoatBonusSpeedEffect>("Sea Breeze", sundial.transform).amount = 5f;
		Prefab<DayLengthEffect>("Long Noon", sundial.transform).minPerDayMod = 12f;

		var pool = Prefab<ApplyEffectsOnPlayerTriggerEnter>("Moon Pool", camp);
		pool.transform.localPosition = new Vector3(4, 0, -4);
		var water = pool.gameObject.AddComponent<BoxCollider>();
		water.isTrigger = true;
		water.size = new Vector3(2, 10, 2);
		pool.gameObject.AddComponent<AudioSource>();
		pool.gameObject.AddComponent<AudioEffect>().clip = Silence("Splash");
		pool.gameObject.AddComponent<DisableRendererEffect>();
		Prefab("Pool Glow", pool.transform).AddComponent<MeshRenderer>();
	}

	// A unit that leaves loot: its stats, a model with a hitable box, its loot and the container for it.
	static T LootUnit<T>(string name, string part, float health, SurfaceType surface, string loot) where T : LootableGameUnit
	{
		var unit = Prefab<T>(name);
		unit.unitName = name;
		unit.containerEmptyDestroyDelay = 5f;
		unit.GetComponent<UnitStats>().initialStats = new[]
		{
			new UnitStatValue(UnitStat.MaxHealth, health), new UnitStatValue(UnitStat.Health, health), new UnitStatValue(UnitStat.Armor, 2),
		};
		unit.model = Prefab(part + " Body", unit.transform);
		var body = unit.model.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 0.6f, 0);
		body.size = new Vector3(1f, 1.2f, 1.6f);
		unit.model.AddComponent<HitableSurface>().type = surface;
		var lootable = Prefab<Lootable>(part + " Loot", unit.transform);
		lootable.lootGroups.Add(Loot(1f, 1, new LootItem { prefab = _items[loot].gameObject, minStackSize = 2, maxStackSize = 2 }));
		lootable.itemContainer = Prefab<ItemContainer>(part + " Remains", unit.transform);
		return unit;
	}

	// The bars: the player's health and combat stamina, the food, and the target's health.
	static void BuildHud(UnitStats playerStats)
	{
		var health = Make<PlayerHealthGUI>("Health");
		health.fader = Make<GUIFader>("Health Fader", health.transform);
		health.progressBar = Bar("Health Bar", health.fader.transform, new Rect(20, 680, 200, 10));
		var combat = Make<CombatStaminaGUI>("Combat Stamina");
		combat.fader = Make<GUIFader>("Combat Stamina Fader", combat.transform);
		combat.bar = Bar("Combat Stamina Bar", combat.fader.transform, new Rect(20, 695, 200, 10));
		var food = Make<StaminaGUI>("Food");
		food.playerStats = playerStats;
		food.rootGUI = Make<GUIFader>("Food Fader", food.transform);
		food.glowGUI = Make<GUIColorAlternator>("Food Glow", food.rootGUI.transform);
		food.fullBarWidth = 200f;
		food.normalBar = OldText("Food Bar", food.rootGUI.transform, "", new Rect(20, 710, 200, 10));
		food.specialBar = OldText("Special Food Bar", food.rootGUI.transform, "", new Rect(20, 710, 0, 10));
		food.normalBar.appearance.texture = food.specialBar.appearance.texture = Blank();

		var target = Make<PlayerTarget>("Target");
		target.loseTargetSeconds = 3f;
		target.mainGUI = OldText("Target Frame", target.transform, "", new Rect(540, 20, 200, 40));
		target.nameLabel = OldText("Target Name", target.mainGUI.transform, "", new Rect(540, 20, 200, 20));
		target.progressBar = Bar("Target Health", target.mainGUI.transform, new Rect(540, 44, 200, 10));
		target.mainGUI.appearance.draw = target.nameLabel.appearance.draw = target.progressBar.appearance.draw = false;
	}

	static GUIProgressBar Bar(string name, Transform parent, Rect rect)
	{
		var bar = Make<GUIProgressBar>(name, parent);
		bar.position.pixelInset = rect;
		bar.position.ignoreTransformPosition = true;
		bar.appearance.texture = Blank();
		return bar;
	}
}
