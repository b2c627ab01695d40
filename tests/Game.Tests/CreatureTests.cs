/*
 * Creature behaviour, in two kinds of tests. Full games at the camp and on the wild island place
 * the player against a creature, advance time with input waits and read the screen's "creature ...
 * after Player" lines to learn whom a creature is after. Engine-level tests build the pieces by
 * hand (behavior tree nodes, hearing, an attack, a spawn group under a paused clock) and step
 * single frames. Tests that rely on chance set Random.seed before the game starts.
 */
using System.Linq;
using BTree;
using UnityEngine;
using Xunit;

// The herd's boars on the home island: their minds, and the herd that keeps them.
public class CreatureTests : CampTest
{
	// Sight is a roll of chance: a fixed seed gives the same roaming and looks in every run.
	[Fact]
	public void TheBoarHearsThePlayerTurnsChargesAndGoresItToDeathThenGoesHome()
	{
		Random.seed = 1;
		NewGameAtCamp();
		// Saved first, so the death below respawns the player from this point.
		SaveFromThePauseMenu();
		var boar = GameObject.Find("Wild Boar(Clone)").transform;
		var player = Player.instance.transform;
		// The player stands 8 m behind the boar, raised 1.05 as Face does, looking the way the
		// boar looks, so it starts out of the boar's sight.
		player.position = boar.position - boar.forward * 8f + new Vector3(0, 1.05f, 0);
		player.rotation = Quaternion.LookRotation(boar.forward);
		Input("wait 0.5");
		// Without noise the boar has not yet taken the player as its target.
		Assert.DoesNotContain("after Player", Screen());

		Input("press Debg");
		// Waits up to 10 s, in 0.5 s steps, until the boar is within 1.6 m as measured on
		// ToVector2 of the offset.
		for(int i = 0; i < 20 && (boar.position - player.position).ToVector2().magnitude >= 1.6f; i++) Input("wait 0.5");
		Input("wait 1");
		var seen = Screen();
		// The whole screen is the failure message, so a mismatch shows what the boar was doing.
		Assert.True(seen.Contains("creature Wild Boar(Clone) at " + boar.position + ", facing " + Mathf.RoundToInt(boar.eulerAngles.y) + "°, standing, after Player"), seen);
		Assert.True((boar.position - player.position).ToVector2().magnitude < 1.6f);
		Assert.True(Health() < 100f);

		// Health 8 lets the boar's next gores kill the player.
		Player.unitStats.SetStat(UnitStat.Health, 8);
		Input("wait 3");
		Assert.Contains("gui: You have died", Screen());
		Input("wait 3");
		// Back at full health after the respawn.
		Assert.Equal(100f, Health());
		var home = boar.GetComponentInChildren<HomePositionLeaf>().position;
		float nearest = float.MaxValue;
		// Tracks the nearest approach over 15 s, since the boar need only reach home once, not
		// stay there.
		for(int i = 0; i < 30; i++)
		{
			Input("wait 0.5");
			nearest = Mathf.Min(nearest, (boar.GetVirtualPosition() - home).ToVector2().magnitude);
		}
		Assert.DoesNotContain("after Player", Screen());
		Assert.True(nearest < 1.5f);
	}

	[Fact]
	public void TheHerdSpawnsAwayFromThePlayerAKillQueuesARespawnInGameHoursTheCountIsSavedAndCrowsComeToTheLastKill()
	{
		NewGameAtCamp();
		var herd = GameObject.Find("Boar Herd(Clone)").GetComponent<SpawnGroup>();
		// Only spawn positions that hold a unit are checked, and each must be more than 30 m from
		// the player.
		System.Action awayFromThePlayer = () => Assert.All(herd.spawnPositions.Where(p => p.relatedUnit), p => Assert.True(Vector3.Distance(p.transform.position, Player.instance.transform.position) > 30f));
		Assert.Equal(2, herd.currentSpawnedCount);
		awayFromThePlayer();
		var boars = herd.GetComponentsInChildren<GameUnit>();
		boars[0].unitStats.SetStat(UnitStat.Health, 0);
		Input("wait 0.1");
		Assert.Equal(1, herd.currentSpawnedCount);
		// The kill lowers the count and queues one respawn instead of replacing the boar at once.
		Assert.Equal(1, herd.spawnsQueued);
		SaveFromThePauseMenu();
		// The saved count sits under the current save's prefix, then the herd's object name and
		// "SGCount".
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefs.GetString(SaveMaster.currentSaveID + "Prefix") + "Boar Herd(Clone)SGCount"));

		Restart();
		// Restart then Continue loads the save; the 20 s wait is not enough for the queued
		// respawn.
		Input("press Space", "wait 0.05", "click Continue", "wait 20");
		herd = GameObject.Find("Boar Herd(Clone)").GetComponent<SpawnGroup>();
		Assert.Equal(1, herd.currentSpawnedCount);
		Assert.Equal(1, herd.spawnsQueued);
		var boar = herd.GetComponentInChildren<GameUnit>();
		var last = boar.transform.position;
		boar.unitStats.SetStat(UnitStat.Health, 0);
		Input("wait 2.5");
		Assert.Contains("gui: Crows gather where the boar fell.", Screen());
		// The crows appear where the last boar died.
		Assert.Equal(last, GameObject.Find("Carrion Crows(Clone)").transform.position);

		Face("Campfire", 2.5f);
		// Resting five hours at the fire lets the queued respawn come due.
		Input("press Interact", "type Options Number 5", "click Options Button 2", "wait 2");
		Assert.Equal(2, herd.currentSpawnedCount);
		Assert.Equal(0, herd.spawnsQueued);
		awayFromThePlayer();
	}

	// The boar's legs, led by hand: a second walk to where it stands is answered too, and an arrival's
	// call is not made again on a later move.
	[Fact]
	public void TheBoarAnswersEachWalkEvenToWhereItStandsAndCallsAnArrivalOnce()
	{
		Random.seed = 2;
		NewGameAtCamp();
		var boar = GameObject.Find("Wild Boar(Clone)");
		boar.GetComponentInChildren<BehaviorTreeRoot>().Stop();
		var nav = boar.GetComponent<NavUnit>();
		var legs = boar.GetComponent<AIMovement>();
		nav.Stop();
		var origin = nav.navGrid.transform.GetVirtualPosition();
		var from = boar.transform.GetVirtualPosition();
		// The boar's grid cell, used to pick a target 5 cells away.
		var cell = nav.navGrid.VirtualToGrid(from);
		// Takes the first walkable cell whose Distance from the boar's cell is 5 and turns it back
		// into a virtual position with the grid's origin.
		var to = nav.navGrid.GridToVirtual(nav.navGrid.walkableGridPositions.First(p => p.Distance(cell) == 5), origin);
		// Null means no callback has come yet.
		bool? reached = null;
		nav.GoTo(to, ok => reached = ok);
		for(int i = 0; i < 20 && reached == null; i++) Input("wait 0.5");
		Assert.True(reached);

		reached = null;
		// The boar now stands on the target, and the callback must still come within 0.5 s.
		nav.GoTo(to, ok => reached = ok);
		Input("wait 0.5");
		Assert.True(reached);

		int calls = 0;
		// Only this move gets a callback; the next move must not call it again.
		legs.MoveTo(from, () => calls++);
		for(int i = 0; i < 20 && legs.isMoving; i++) Input("wait 0.5");
		legs.MoveTo(to);
		for(int i = 0; i < 20 && legs.isMoving; i++) Input("wait 0.5");
		// One call in all: the arrival back at the start, and nothing from the later move.
		Assert.Equal(1, calls);
	}
}

// The wild island's creatures, each met face to face: they see the player, close in and hurt it their own way.
public class WildCreatureTests : CampTest
{
	// The player stands before the creature, looking at it; it acts until the player is hurt.
	// Hours skipped first bring the tide down from the first night's high.
	Transform Meet(string name, float distance, int hours = 0)
	{
		Random.seed = 2;
		NewGameAtCamp();
		TimeMaster.instance.waitForTime(new TimeObject(0, 0, hours, 0, 0));
		var creature = GameObject.Find(name + "(Clone)").transform;
		var player = Player.instance.transform;
		// The player stands distance metres in front of the creature, raised 1.05, facing it.
		player.position = creature.position + creature.forward * distance + new Vector3(0, 1.05f, 0);
		player.rotation = Quaternion.LookRotation(-creature.forward);
		// Waits up to 10 s for the first damage; Meet fails with the screen text if none comes.
		for(int i = 0; i < 20 && Health() == 100f; i++) Input("wait 0.5");
		Assert.True(Health() < 100f, Screen());
		return creature;
	}

	[Fact]
	public void TheGuardianThrowsRocksFromAfar()
	{
		var guardian = Meet("Ancient Guardian", 6f);
		// A ranged attacker: it hurt the player while staying more than 4 m away.
		Assert.True(Vector3.Distance(guardian.position, Player.instance.transform.position) > 4f);
		Assert.Contains("creature Ancient Guardian(Clone) at " + guardian.position + ", facing " + Mathf.RoundToInt(guardian.eulerAngles.y) + "°, standing, after Player", Screen());
	}

	[Fact]
	public void TheTrollsStompHitsThePlayerAndNotItself()
	{
		var troll = Meet("Troll", 4f, 6);
		// The troll's health still reads 80 after its stomp has hurt the player.
		Assert.Equal(80f, troll.GetComponent<UnitStats>().GetStat(UnitStat.Health));
	}

	[Fact]
	public void APirateCutsThePlayerWithItsSwayingCutlass()
	{
		var pirate = Meet("Pirate", 1.5f);
		Assert.True(Vector3.Distance(pirate.position, Player.instance.transform.position) < 3f);
	}

	[Fact]
	public void TheSpiderQueensBitesBringSpiderlingsThatHuntThePlayerAndBiteOnce()
	{
		// She runs over the wild island's ground to the player before she bites.
		var queen = Meet("Spider Queen", 8f, 6);
		Assert.True(Vector3.Distance(queen.position, Player.instance.transform.position) < 4f);
		// The queen's animator float "Brood" reads 1 once she has bitten.
		Assert.Equal(1f, queen.GetComponent<GameUnit>().model.GetComponent<Animator>().GetFloat("Brood"));
		// The negation uses Unity's bool conversion, which is false for a null or destroyed
		// object, so this waits up to 10 s for a spiderling.
		for(int i = 0; i < 20 && !GameObject.Find("Spiderling(Clone)"); i++) Input("wait 0.5");
		Assert.Contains("creature Spiderling(Clone)", Screen());
		// The first spiderling line on the screen must end with it being after the player.
		Assert.Contains(", after Player", Screen().Split('\n').First(l => l.StartsWith("creature Spiderling")));
	}
}

// The rules the boar and the herd rest on: a selector's priority, a sequence's resume, how far a
// sound carries, how long an attack lasts, and when a queued respawn comes.
public class CreatureRuleTests : EngineTest
{
	static T Node<T>(string name, Transform parent) where T : Behavior
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// runOnStart lets the root start the tree by itself on the first frames.
	/// </summary>
	static BehaviorTreeRoot Root(out Transform ai)
	{
		ai = new GameObject("AI").transform;
		var root = ai.gameObject.AddComponent<BehaviorTreeRoot>();
		root.aiTransform = ai;
		root.runOnStart = true;
		return root;
	}

	[Fact]
	public void ASelectorTriesItsFirstChildEveryTickAndOneThatRunsStopsTheLowerOneRunning()
	{
		Transform ai;
		Root(out ai);
		var selector = Node<Selector>("selector", ai);
		var gate = Node<Counter>("gate", selector.transform);
		// The counter gate does not let its child run until three ticks have passed.
		gate.maxCount = 3;
		gate.child = Node<TestLeaf>("high", gate.transform);
		var low = Node<TestLeaf>("low", selector.transform);
		selector.children.AddRange(new Behavior[] { gate, low });

		Engine.Run(0.1f);
		Assert.Equal(BTStatus.Running, gate.child.status);
		Assert.Equal(BTStatus.Invalid, low.status);
		// The log gives the order: low runs for three ticks while the gate holds, then high runs,
		// and low is left Invalid instead of Running.
		Assert.Equal(new[] { "low", "low", "low", "high", "high" }, Debug.Lines().Select(l => l.Split(':')[0]).Take(5));
	}

	[Fact]
	public void ASequenceResumesAtItsRunningChildAndGoesOnWhenItSucceeds()
	{
		Transform ai;
		Root(out ai);
		var sequence = Node<Sequence>("sequence", ai);
		var first = Node<DebugLeaf>("first", sequence.transform);
		first.debugString = "first";
		var wait = Node<TestLeaf>("wait", sequence.transform);
		wait.timer = 0.1f;
		var last = Node<DebugLeaf>("last", sequence.transform);
		last.debugString = "last";
		sequence.children.AddRange(new Behavior[] { first, wait, last });

		Engine.Run(0.2f);
		// The wait leaf's timed lines are shortened to "wait" so they can be compared.
		var lines = Debug.Lines().Select(l => l.Split(':')[0] == "wait" ? "wait" : l).ToList();
		int end = lines.IndexOf("DEBUG LEAF: last");
		Assert.Equal("DEBUG LEAF: first", lines[0]);
		// More than one wait line means the sequence came back to the running wait instead of
		// starting over.
		Assert.True(end > 2);
		// Between first and last only the wait leaf runs: first is not repeated while wait is
		// running.
		Assert.All(lines.Skip(1).Take(end - 1), l => Assert.Equal("wait", l));
		// After last succeeds, the sequence begins again with first.
		Assert.Equal("DEBUG LEAF: first", lines[end + 1]);
	}

	[Fact]
	public void AListenerHearsASoundWithinItsVolumeTimesTheRootOfItsAcuityUntilTheNextFrameButOne()
	{
		var ear = new GameObject("Ear").AddComponent<AIHearing>();
		// Range is volume times the root of acutiy: 10 × √4 = 20 m, so 19.9 m is heard and 20.1 m
		// is not.
		ear.acutiy = 4f;
		var near = new GameObject("Near").transform;
		near.position = new Vector3(0, 0, 19.9f);
		var far = new GameObject("Far").transform;
		far.position = new Vector3(0, 0, 20.1f);
		Engine.RunFrame();

		AIHearing.MakeSound(far, 10f);
		Assert.False(ear.heardSound);
		AIHearing.MakeSound(near, 10f);
		// The heard sound is stored at once, but heardSound is only true on the next frame.
		Assert.Equal(near, ear.lastHeardSound.transform);
		Engine.RunFrame();
		Assert.True(ear.heardSound);
		Engine.RunFrame();
		// A frame later, with no new sound, heardSound is false again.
		Assert.False(ear.heardSound);
	}

	[Fact]
	public void AnAttackOnATargetLastsItsDrawnDuration()
	{
		var go = new GameObject("Pirate");
		go.AddComponent<Animator>();
		var attack = go.AddComponent<PirateAIAttack>();
		// With no variance the attack's length is fixed, here between 0.9 and 1.1 s.
		attack.attackVariance = 0f;
		// The test reads AITarget without adding it, so the pirate already has one once
		// PirateAIAttack is added.
		go.GetComponent<AITarget>().target = new GameObject("Foe").transform;
		Engine.RunFrame();
		attack.Attack();
		Assert.True(attack.isAttacking);
		Engine.Run(0.9f);
		Assert.True(attack.isAttacking);
		Engine.Run(0.2f);
		Assert.False(attack.isAttacking);
	}

	[Fact]
	public void AKillQueuesARespawnForTheGroupsHoursOfGameTime()
	{
		var time = new GameObject("Time").AddComponent<TimeMaster>();
		// With the clock paused, only the times set below move it.
		time.pauseTime = true;
		var group = new GameObject("Group").AddComponent<SpawnGroup>();
		group.canSpawnNearPlayer = true;
		group.respawnEnabled = true;
		group.maxCount = 1;
		group.respawnHours = 2f;
		// No variance: the respawn comes exactly 2 game hours after the kill.
		group.respawnVariance = 0f;
		group.prefabs.Add(new SpawnGroupPrefab { prefab = new GameObject("Unit") });
		group.AddSpawnPosition(new GameObject("Spot").transform);
		Engine.RunFrame();
		group.InitialSpawn();
		Engine.RunFrame();

		// Destroying the spawned unit counts as a kill for the group.
		Object.Destroy(group.GetComponentInChildren<SpawnGroupUnit>().gameObject);
		Engine.RunFrame();
		Assert.Equal(0, group.currentSpawnedCount);
		Assert.Equal(1, group.spawnsQueued);
		// One second short of 2 hours, so nothing spawns yet; each 1.1 s run gives the group time
		// to act on the new clock.
		time.time = new TimeObject(0, 0, 1, 59, 59);
		Engine.Run(1.1f);
		Assert.Equal(0, group.currentSpawnedCount);
		// One second past 2 hours the queued respawn comes and the queue empties.
		time.time = new TimeObject(0, 0, 2, 0, 1);
		Engine.Run(1.1f);
		Assert.Equal(1, group.currentSpawnedCount);
		Assert.Equal(0, group.spawnsQueued);
	}
}
