/*
 * Fights and item effects at the camp, driven through scripted input strings such as "click",
 * "press", "hold" and "wait". Each test first calls NewGameWith, which sets the shared boar, holds
 * it still and gives the items; AtTheBoar and BoarHealth rely on that. Checks then read unit
 * stats, inventory stack sizes, scene objects and the screen text. The boar starts at 40 health,
 * so damage is taken as 40 minus what is left.
 */
using System.Linq;
using BTree;
using UnityEngine;
using Xunit;

// Fighting the boar near the camp, and the effects that food, drink and weapons carry.
public abstract class CombatTest : ItemTest
{
	/// <summary>
	/// Set only by NewGameWith; until then it is null and BoarHealth would throw.
	/// </summary>
	protected GameUnit boar;

	// The herd's boars roam and fight: a fixed seed gives the same roaming in every run, and the tests
	// hold the boar still where it stands.
	protected void NewGameWith(params int[] itemIds)
	{
		Random.seed = 2;
		NewGameAtCamp();
		boar = GameObject.Find("Wild Boar(Clone)").GetComponent<GameUnit>();
		boar.GetComponentInChildren<BehaviorTreeRoot>().Stop();
		boar.GetComponent<NavUnit>().Stop();
		// Five of each id, so the stack checks below count down from 5.
		foreach(var id in itemIds) Give(id, 5);
		// The inventory is left open so the caller can click items at once; AtTheBoar presses
		// Inventory and Resume to return to play.
		Input("wait 0.1", "press Inventory", "wait 0.5");
	}

	// In front of the boar, looking down at it, with the inventory closed.
	protected void AtTheBoar(float distance)
	{
		Input("press Inventory", "wait 0.5", "click Resume");
		Face("Wild Boar(Clone)", distance);
		LookDownAt("Boar Body");
	}

	protected float BoarHealth() { return boar.unitStats.GetStat(UnitStat.Health); }
}

public class MeleeTests : CombatTest
{
	[Fact]
	public void TheSwingSpendsStaminaHitsTheBoarAndItDiesLeavingItsMeat()
	{
		NewGameWith();
		Input("click Sword", "wait 0.6");
		AtTheBoar(1.8f);
		Input("press Fire1", "wait 0.6");
		Assert.Equal(110f, Player.unitStats.GetStat(UnitStat.CombatStamina), 0);
		// One sword hit leaves 28 to 36 of the boar's 40 health, so it did 4 to 12 damage.
		Assert.InRange(BoarHealth(), 28f, 36f);
		// At most 20 further swings, each followed by 1.1 s, stopping as soon as isDead is set.
		for(int i = 0; i < 20 && !boar.isDead; i++) Input("press Fire1", "wait 0.6", "wait 0.5");
		Assert.True(boar.isDead);
		Input("press Interact", "wait 0.1");
		Assert.Equal("Raw Meat x2", Shown("Boar Remains"));
		Input("click Raw Meat", "wait 5.5");
		// The equality uses Unity's overloaded operator, which is true for a destroyed object, so
		// this checks the boar is gone after its meat is taken.
		Assert.True(boar == null);
	}
}

public class BowAndThrowingTests : CombatTest
{
	[Fact]
	public void AnArrowFliesHitsAndSticksWithItsVenomAndAStoneIsThrownFromTheStack()
	{
		// Ids 32 and 33 are the arrows and the throwing stones, as their stack checks below show.
		NewGameWith(31, 32, 33);
		Input("click Bow", "click Arrow", "wait 0.8");
		AtTheBoar(4f);
		// Quick taps only raise and lower the bow.
		Input("press Fire1", "wait 0.5", "press Fire1", "wait 0.5");
		Assert.Equal(5, Inventory.instance.GetItemWithID(32).stackSize);
		// Only a hold of 1.2 s looses an arrow, taking the stack from 5 to 4.
		Input("hold Fire1 1.2", "wait 0.5");
		Assert.Equal(4, Inventory.instance.GetItemWithID(32).stackSize);
		float hit = BoarHealth();
		// Health of 20 to 36 means the arrow did 4 to 20 damage.
		Assert.InRange(hit, 20f, 36f);
		var arrow = GameObject.Find("Arrow Shaft(Clone)");
		Assert.Equal("Boar Body", arrow.transform.parent.name);
		Assert.NotNull(boar.GetComponentInChildren<DamageOverTimeEffect>());
		Input("wait 6");
		Assert.Equal(hit, BoarHealth());

		// Equips the stone through the inventory, returns to play and throws it with a 0.5 s hold.
		Input("press Inventory", "wait 0.5", "click Throwing Stone", "wait 0.8", "press Inventory", "wait 0.5", "click Resume", "hold Fire1 0.5", "wait 0.1");
		Assert.Equal(4, Inventory.instance.GetItemWithID(33).stackSize);
		// The stone must already be moving 0.1 s after the throw.
		Assert.NotEqual(Vector3.zero, GameObject.Find("Thrown Stone(Clone)").rigidbody.velocity);
	}
}

public class EffectTests : CombatTest
{
	[Fact]
	public void PoisonTicksUntilCuredTheDazeEndsTheTonicLastsItsScaledTimeAndHealthRegrowsForFood()
	{
		NewGameWith(34, 35, 36);
		// Food starts at 50 so its drop can be measured at the end.
		Player.unitStats.SetStat(UnitStat.Food, 50);
		Input("click Swamp Berry", "wait 0.1");
		// The berry's daze shows as the input controller being turned off.
		Assert.False(Player.instance.GetComponent<FPSInputController>().enabled);
		Input("wait 3");
		Assert.True(Player.instance.GetComponent<FPSInputController>().enabled);
		float poisoned = Player.unitStats.GetStat(UnitStat.Health);
		// From 100, the poison has taken 3 to 10 health within about 3 s.
		Assert.InRange(poisoned, 90f, 97f);
		Input("click Antidote", "wait 0.1");
		Assert.Null(Player.instance.GetComponentInChildren<DamageOverTimeEffect>());
		Input("wait 6");
		// With the poison gone, health must climb more than 5 above its poisoned value in 6 s.
		Assert.True(Player.unitStats.GetStat(UnitStat.Health) > poisoned + 5);

		Input("click Strength Tonic", "wait 0.1");
		Assert.Equal(50f, Player.unitStats.GetStat(UnitStat.Strength));
		Assert.Equal(0.9f, Time.timeScale, 3);
		// The slowed fixed step follows the time scale: 0.02 × 0.9 = 0.018.
		Assert.Equal(0.018f, Time.fixedDeltaTime, 4);
		Input("wait 6");
		Assert.Equal(1f, Time.timeScale, 3);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 4);
		Input("wait 10");
		// Strength outlasts the slowed time: still 50 after 16 s in all, and 0 by 21 s.
		Assert.Equal(50f, Player.unitStats.GetStat(UnitStat.Strength));
		Input("wait 5");
		Assert.Equal(0f, Player.unitStats.GetStat(UnitStat.Strength));

		float food = Player.unitStats.GetStat(UnitStat.Food);
		Player.unitStats.SetStat(UnitStat.Health, 50);
		Input("wait 10");
		Assert.True(Player.unitStats.GetStat(UnitStat.Health) > 50);
		// Health regrows from 50 while food goes down, so the regrowth is paid for in food.
		Assert.True(Player.unitStats.GetStat(UnitStat.Food) < food);
	}
}

public class TargetHudTests : CombatTest
{
	[Fact]
	public void AHitShowsTheTargetsBarAndDamageWhichGoAfterTheirTime()
	{
		NewGameWith();
		Input("click Sword", "wait 0.6");
		AtTheBoar(1.8f);
		Input("press Fire1", "wait 0.6");
		var screen = Screen();
		Assert.Contains("gui: Wild Boar", screen);
		// The target bar shows health over the boar's 40 as a rounded percent; 32 health gives
		// 80%.
		Assert.Contains("bar Target Health: " + Mathf.RoundToInt(BoarHealth() / 40f * 100) + "%", screen);
		// The damage number is 40 minus the health left; 32 health shows 8.
		Assert.Contains("gui: " + Mathf.RoundToInt(40 - BoarHealth()), screen);
		Assert.Contains("bar Combat Stamina Bar: 92%", screen);
		// After 3.5 s the target's name and bar are gone from the screen.
		Input("wait 3.5");
		screen = Screen();
		Assert.DoesNotContain("Target Health", screen);
		Assert.DoesNotContain("gui: Wild Boar", screen);

		Player.unitStats.SetStat(UnitStat.Health, 50);
		Input("wait 0.1");
		// The player's bar is out of 100, so 50 health reads 50%.
		Assert.Contains("bar Health Bar: 50%", Screen());
	}
}

public class CampHazardAndEffectItemTests : CombatTest
{
	[Fact]
	public void TheNestFallsAndItsWaspStingsAndSlowsAndTheMoonrockSwordStrikesHarderFromBehind()
	{
		NewGameWith();
		Give(44, 1);
		// Read before the sting so the slow can be checked as a factor of 0.7.
		float speed = PlayerMovement.maxForwardSpeed;
		Input("click Sword", "wait 0.6", "press Inventory", "wait 0.5", "click Resume");
		Face("Wasp Nest", 1.8f);
		Input("press Fire1", "wait 0.6");
		// The nest body has fallen more than 1 m below the swarm.
		Assert.True(GameObject.Find("Nest Body").transform.position.y < GameObject.Find("Swarm").transform.position.y - 1);
		Assert.NotNull(GameObject.Find("Wasp Nest").rigidbody);
		// No Wasp clone is left, yet its sting has left the speed factor and a damage-over-time
		// effect on the player.
		Assert.Null(GameObject.Find("Wasp(Clone)"));
		Assert.Equal(speed * 0.7f, PlayerMovement.maxForwardSpeed, 2);
		Assert.NotNull(Player.instance.GetComponentInChildren<DamageOverTimeEffect>());

		Input("press Inventory", "wait 0.5", "click Moonrock Sword", "wait 0.6");
		AtTheBoar(1.8f);
		// With its movement off the boar keeps the rotation set below.
		boar.GetComponent<AIMovement>().enabled = false;
		// First the boar faces the player, for the hit from the front.
		boar.transform.rotation = Quaternion.LookRotation(-Player.instance.transform.forward);
		Input("press Fire1", "wait 1.1");
		float front = 40 - BoarHealth();
		// Now it looks the way the player does, so the second hit lands from behind.
		boar.transform.rotation = Player.instance.transform.rotation;
		Input("press Fire1", "wait 1.1");
		// Damage of the second hit: the 40 start less the first hit less what is left; front 6 and
		// 22 left gives 12, which passes as more than 9.
		float behind = 40 - front - BoarHealth();
		Assert.True(behind > front * 1.5f);
	}

	[Fact]
	public void TheEffectItemsBlastWardRingTakeHomeAndActByTheHourAndThePoolGoesDark()
	{
		NewGameWith(34, 46, 48, 50);
		// Ids 47 and 49 come one each, beside five of each id above.
		foreach(var id in new[] { 47, 49 }) Give(id, 1);
		Player.unitStats.SetStat(UnitStat.Food, 50);
		Input("click Swamp Berry", "click Iron Buckler", "click Powder Bomb", "wait 0.1");
		Assert.Contains("sound Quick Sound: Blast", Screen());
		Assert.Equal(102f, Player.unitStats.GetStat(UnitStat.MaxHealth));
		// The smoke is not parented, so it stays where it was made.
		Assert.Null(GameObject.Find("Smoke(Clone)").transform.parent);
		Input("wait 1");
		// The buckler changes the player's hit sound.
		Assert.Equal("Clang", Player.gameUnit.hitSound.name);
		Assert.True(Player.unitStats.GetStat(UnitStat.CombatStamina) < 100);

		float health = Health();
		Input("click Ghost Tonic", "click Captain's Grog");
		Assert.Contains("sound Quick Sound: Chorus", Screen());
		Input("wait 1.8");
		// Health read 1.8 s after the two drinks must not have fallen.
		Assert.True(Health() >= health);
		Assert.Equal(50f, Player.instance.GetComponent<AIVisible>().concealment);
		Assert.Equal(0f, Player.instance.GetComponent<PlayerMovement>().sprintStaminaConsumptionRate);
		var screen = Screen();
		Assert.Contains("sound Quick Sound: Ward", screen);
		Assert.Contains("gui: Yo ho, through the watch we sail", screen);

		Input("click Home Stone", "wait 0.1");
		var home = Player.instance.transform.GetVirtualPosition();
		// The home stone puts the player at virtual x 256, with y under 300.
		Assert.Equal(256f, home.x, 0);
		Assert.True(home.y < 300);
		Input("press Inventory", "wait 0.5", "click Resume");
		Face("Moon Pool", 0.5f);
		Assert.False(GameObject.Find("Pool Glow").renderer.enabled);
		Assert.Contains("sound Moon Pool: Splash", Screen());

		// The hour's effects are read at noon: the clock is set directly and a 0.1 s wait lets
		// them apply.
		TimeMaster.instance.time = new TimeObject(0, 0, 12, 0, 0);
		Input("wait 0.1");
		Assert.Equal(5f, BoatMaster.speedBonus);
		Assert.Equal(36f, TimeMaster.instance.realMinutesPerDay);
	}
}
