/*
 * Fishing on the home island. The first test equips rod and bait, casts from the west shore, waits
 * for a bite, catches the fish into the inventory, then walks away until the line is taut. The
 * second draws ChooseFish thousands of times, at night and then by day, to check which fish are
 * offered and how often.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Fishing from the home island's west shore with the rod and bait held.
public class FishingTests : SeaTest
{
	[Fact]
	public void AFishBitesTheBaitedLineAndIsCaughtIntoTheInventoryAndTheLineTightensAsThePlayerWalksAway()
	{
		NewGameAtCamp();
		Give(17, 1);
		// Three bait; the catch uses one, leaving 2.
		Give(18, 3);
		Input("press Inventory", "wait 0.5", "click Fishing Rod", "wait 0.6", "click Bait Worms", "press Inventory", "wait 0.5", "click Resume");
		AtTheWestShore();
		LookUp(30);
		Input("press Fire1", "wait 2");
		Assert.Equal("Fishing Rod", FishingMaster.instance.currentPole.title);
		Assert.Equal("Bait Worms", FishingMaster.instance.currentBait.title);
		Assert.Contains(" in the water, line tightness 0", Screen());

		// Waits up to 20 s for a bite.
		for(int i = 0; i < 40 && !Screen().Contains("a fish bites"); i++) Input("wait 0.5");
		Input("press Fire1", "wait 0.1");
		// At night an eel bites, or the old boot.
		var caught = Inventory.instance.GetItemWithID(21) ?? Inventory.instance.GetItemWithID(22);
		Assert.Contains("gui: " + caught.title + " caught", Screen());
		Assert.Equal(2, Inventory.instance.GetItemWithID(18).stackSize);

		// Past 25 metres the line is taut and pulls the bobber after the player.
		Input("press Fire1", "wait 3");
		var bobber = FishingMaster.instance.currentFishCatcher.transform;
		float cast = bobber.position.x;
		Input("axis Vertical -1", "wait 3.5", "axis Vertical 0", "wait 2");
		Assert.Contains("line tightness 1", Screen());
		// Walking back pulled the bobber more than 2 m along x from where it landed.
		Assert.True(bobber.position.x > cast + 2f);
	}

	[Fact]
	public void TheTreeOffersTheFishWhoseConditionsHoldInProportionToTheirWeights()
	{
		NewGame("isle53");
		Input("wait 1");
		var night = Catches(3000);
		Assert.Equal(new[] { "Eel", "Old Boot" }, night.Keys.OrderBy(k => k));
		// Of 3000 night draws, 80% to 87% must be eels, the rest old boots.
		Assert.InRange(night["Eel"] / 3000f, 0.80f, 0.87f);

		// Moves the clock on 10 × 3600 seconds, ten hours, into the day.
		TimeMaster.instance.waitForTime(10 * 3600);
		Input("wait 0.1");
		var day = Catches(3200);
		Assert.Equal(new[] { "Cod", "Mackerel", "Old Boot" }, day.Keys.OrderBy(k => k));
		Assert.InRange(day["Mackerel"] / 3200f, 0.59f, 0.66f);
		Assert.InRange(day["Cod"] / 3200f, 0.28f, 0.345f);
	}

	static Dictionary<string, int> Catches(int count)
	{
		// Counts how many of the draws gave each fish name.
		return Enumerable.Range(0, count).Select(i => FishingMaster.instance.ChooseFish().name).GroupBy(n => n).ToDictionary(g => g.Key, g => g.Count());
	}
}
