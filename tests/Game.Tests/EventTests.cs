using System.Linq;
using UnityEngine;
using Xunit;

// Job 31 from the game scene: the camp's shrine and bramble act when their conditions hold, the
// day's events start and end with the clock, and the markers speak when their sparkers fire.
public class EventTests : ItemTest
{
	[Fact]
	public void TheShrineTakesAnOfferingOnceAtNightTheBrambleGoesAndTheDaysEventsFollowTheClock()
	{
		NewGameAtCamp();
		Assert.Contains("EVENT: Night Watch Started", Debug.Lines());
		Use("Moon Shrine(Clone)");
		Assert.Contains("gui: The shrine is silent.", Screen());
		Use("Ginger Plant(Clone)");
		Use("Moon Shrine(Clone)");
		Use("Moon Shrine(Clone)");
		Assert.Equal(120, Health());
		Assert.Contains("Flag: Moon Shrine 1", Debug.Lines());
		Assert.NotNull(GameObject.Find("Moon Glow(Clone)"));
		Use("Bramble(Clone)");
		Assert.Null(GameObject.Find("Bramble(Clone)"));

		TimeMaster.instance.time = new TimeObject(0, 0, 12, 0, 0);
		Input("wait 0.1");
		Assert.Contains("player CombatStamina: 70", Screen());
		TimeMaster.instance.time = new TimeObject(0, 0, 18, 0, 0);
		Input("wait 0.1", "press Inventory", "wait 0.5");
		Assert.Equal("Sword, Leather Boots, Healing Draught", Shown("Equipment"));
		Assert.Equal("Wood x2", Shown("Materials"));
		Assert.Equal("Gold Coin x9", Shown("Bag"));
		Assert.EndsWith("Moon Oil x1", Shown("Consumables"));
	}

	// Info texts queue: one shows within a few seconds of the last.
	void Said(string text, bool expected = true) { Assert.True(InfoShows(text) == expected, text); }

	// The sparkers and their conditions: what the player carries, the camp's marks and the things it uses
	// each speak when what their names say happens and their conditions hold.
	[Fact]
	public void TheMarkersSpeakWhenTheirSparkersFireAndTheirConditionsHold()
	{
		Random.seed = 9;
		NewGameAtCamp();
		var player = Player.instance.transform;
		Give(36, 1);
		Input("press Inventory", "wait 0.5", "click Sword", "wait 0.6", "click Strength Tonic", "wait 0.1", "press Inventory", "wait 0.5", "click Resume");
		var boar = GameObject.Find("Wild Boar(Clone)").GetComponent<GameUnit>();
		boar.GetComponentInChildren<BTree.BehaviorTreeRoot>().Stop();
		boar.GetComponent<NavUnit>().Stop();
		Face("Wild Boar(Clone)", 1.8f);
		LookDownAt("Boar Body");
		for(int i = 0; i < 10 && boar.unitStats.GetStat(UnitStat.Health) == 40f; i++) Input("press Fire1", "wait 1.1");
		Said("A mighty blow!");
		Input("press Crouch", "wait 0.1");
		Said("You move like a hunter.");
		Input("press Crouch", "wait 0.1");
		Give(6, 1);
		Input("press Inventory", "wait 0.5", "click Iron Helmet", "wait 0.1", "press Inventory", "wait 0.5", "click Resume");
		Said("The helmet fits snugly.");

		Player.unitStats.SetStat(UnitStat.Health, 40);
		Input("wait 0.1");
		Said("You are badly hurt.");
		// Healed a little and hurt again after the cooldown, not as low as before.
		Player.unitStats.SetStat(UnitStat.Health, 45);
		Input("wait 10");
		Player.unitStats.SetStat(UnitStat.Health, 42);
		Said("You are badly hurt.");
		var wrath = GameObject.Find("Ancient Guardian(Clone)").GetComponent<UnitStats>();
		wrath.SetStat(UnitStat.Health, 70);
		Input("wait 0.1");
		Said("The guardian's eyes blaze.", false);
		wrath.SetStat(UnitStat.Health, 50);
		Input("wait 0.1");
		Said("The guardian's eyes blaze.");

		player.position = new Vector3(-345, 50, -199);
		for(int i = 0; i < 10 && !Screen().Contains("swimming"); i++) Input("wait 0.5");
		Face("Shore Stone", 3f);
		Input("wait 0.5");
		Said("You wade ashore.");
		Assert.NotNull(GameObject.Find("Shore Crab(Clone)"));

		Face("Thicket", 0f);
		Input("axis Vertical 1", "wait 0.2", "axis Vertical 0");
		Assert.Equal(0.5f, player.GetComponent<AIVisible>().concealment);
		var guardian = GameObject.Find("Ancient Guardian(Clone)").transform;
		player.position = guardian.position + guardian.forward * 6f + new Vector3(0, 1.05f, 0);
		Said("You have left home waters.");
		for(int i = 0; i < 10 && !Debug.Lines().Contains("EVENT: Hunted Started"); i++) Input("wait 0.5");
		Assert.Contains("EVENT: Hunted Started", Debug.Lines());
	}
}

// The rules under job 31: event windows that wrap midnight and that fall in a late year, the time of
// day condition's night, and the counter that calls back at zero.
public class EventRuleTests : EngineTest
{
	readonly TimeMaster clock = new GameObject("Time").AddComponent<TimeMaster>();

	GameEvent Event(GameEvent.enRecurrence recurrence, TimeObject start, TimeObject end)
	{
		new GameObject("Events").AddComponent<EventMaster>();
		var gameEvent = new GameObject("Event").AddComponent<GameEvent>();
		gameEvent.recurrence = recurrence;
		gameEvent.startTime = start;
		gameEvent.endTime = end;
		return gameEvent;
	}

	bool ActiveAt(GameEvent gameEvent, TimeObject time)
	{
		clock.time = time;
		gameEvent.CheckConditions();
		return gameEvent.IsEventActive();
	}

	[Fact]
	public void ADailyWindowPastMidnightStartsAtItsStartAndEndsAtItsEndTheNextDay()
	{
		var night = Event(GameEvent.enRecurrence.daily, new TimeObject(0, 0, 22, 0, 0), new TimeObject(0, 0, 2, 0, 0));
		int starts = 0;
		night.startAction += () => starts++;
		var active = new[] { (0, 21), (0, 22), (0, 23), (1, 1), (1, 2), (1, 12), (1, 22) }.Select(t => ActiveAt(night, new TimeObject(0, t.Item1, t.Item2, 0, 0)));
		Assert.Equal(new[] { false, true, true, true, false, false, true }, active.ToArray());
		Assert.Equal(2, starts);
	}

	[Fact]
	public void AYearlyWindowHoldsInLateYearsToo()
	{
		var summer = Event(GameEvent.enRecurrence.yearly, new TimeObject(0, 150, 0, 0, 0), new TimeObject(0, 250, 0, 0, 0));
		Assert.True(ActiveAt(summer, new TimeObject(70, 200, 0, 0, 0)));
		Assert.False(ActiveAt(summer, new TimeObject(70, 300, 0, 0, 0)));
	}

	[Fact]
	public void TheNightConditionHoldsFromItsStartHourToJustBeforeItsEndHour()
	{
		var night = new GameObject("Shrine").AddComponent<TimeOfDayCondition>();
		night.startTime = 20;
		night.endTime = 4;
		var holds = new[] { 12, 20, 23, 0, 3, 4 }.Select(h => { clock.time = new TimeObject(0, 0, h, 0, 0); return night.CheckCondition(null); });
		Assert.Equal(new[] { false, true, true, true, true, false }, holds.ToArray());
	}

	[Fact]
	public void TheCounterKeepsItsCountAndCallsBackWhenItReachesZero()
	{
		int calls = 0;
		var counter = new ThresholdEvent(() => calls++, 2);
		counter.Decrement();
		Assert.Equal(1, counter.count);
		Assert.Equal(0, calls);
		counter.Decrement();
		counter.Increment();
		Assert.Equal(1, counter.count);
		Assert.Equal(1, calls);
	}
}
