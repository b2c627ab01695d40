using System.Linq;
using UnityEngine;
using Xunit;

// Job 31 from the game scene: the camp's shrine and bramble act when their conditions hold, and the
// day's events start and end with the clock.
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
