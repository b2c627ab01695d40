/*
 * Tests of the home island's camp. CampTest starts a game on isle53, with or without hardcore,
 * waits 20 s for it to settle, and Face puts the player a given distance from a named object,
 * facing it. The tests drive menus and actions through input strings and read the screen text,
 * player stats and scene objects. They cover interaction, doors, saving and loading, death, the
 * day's clock, sound and the camp's extra objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The camp on the home island: the player is put in front of one of its things, facing it.
public abstract class CampTest : GameSceneTest
{
	protected void NewGameAtCamp(bool hardcore = false)
	{
		// The second input is either the hardcore click or a wait of 0 that does nothing.
		NewGame("isle53", hardcore ? "click Hardcore" : "wait 0");
		Input("wait 20");
	}

	protected void Face(string name, float distance)
	{
		var target = GameObject.Find(name).transform.position;
		var player = Player.instance.transform;
		var direction = target - player.position;
		// Flattened so the player only turns about the vertical axis.
		direction.y = 0;
		player.rotation = Quaternion.LookRotation(direction);
		// Stands the player distance metres back along that line, raised 1.05.
		player.position = target - direction.normalized * distance + new Vector3(0, 1.05f, 0);
		Input("wait 0.1");
	}

	protected static float Health() { return Player.unitStats.GetStat(UnitStat.Health); }

	/// <summary>
	/// Opens the pause menu, saves, confirms and closes the menu again.
	/// </summary>
	protected void SaveFromThePauseMenu() { Input("press Escape", "wait 0.5", "click Save", "click Dialog Yes", "press Escape", "wait 0.5"); }
}

public class WorldInteractionTests : CampTest
{
	[Fact]
	public void WhatThePlayerLooksAtShowsTheCursorAndInteractReachesIt()
	{
		NewGameAtCamp();
		Face("Campfire", 2.5f);
		var screen = Screen();
		Assert.Contains("looking at: Campfire", screen);
		Assert.Contains("gui: +", screen);
		// Its interactable also sends the default message, which the campfire has already.
		GameObject.Find("Campfire").GetComponent<WorldInteractable>().sendMessage = true;
		Input("press Interact", "wait 0.05");
		Assert.Contains("window Options Window open", Screen());
		Input("click Options Button 1");

		Face("Teleporter", 2.5f);
		var lookout = GameObject.Find("Lookout").transform.position;
		Input("press Interact", "wait 0.05");
		Assert.Equal(lookout.x, Player.instance.transform.position.x, 1);
		// The teleporter puts the player at the Lookout's x and z, to one decimal place.
		Assert.Equal(lookout.z, Player.instance.transform.position.z, 1);

		// The save shifts the world round the player, away from the camp; the door opens where it stands.
		SaveFromThePauseMenu();
		var door = GameObject.Find("Door Panel").transform;
		var closed = door.position;
		Face("Door", 3f);
		Input("axis Vertical 1", "wait 0.3", "axis Vertical 0", "wait 1");
		// The door panel has moved 3 m straight up, to within 0.1 m, wherever the shifted world
		// put it.
		Assert.True((closed + Vector3.up * 3f - door.position).magnitude < 0.1f, door.position + " opened from " + closed);
	}

	// A door by the world's origin, as the player's and a crab's bodies go in and out of its doorway.
	[Fact]
	public void TheDoorRisesStraightUpForThePlayerAndStaysOpenUntilThePlayerLeaves()
	{
		// Space passes the title screen before the scene objects are built.
		Input("press Space", "wait 0.05");
		var door = new GameObject("Door").AddComponent<ScifiDoor>();
		door.transform.position = new Vector3(1, 0, 0);
		door.doorTransform = new GameObject("Door Panel").transform;
		door.doorTransform.position = door.transform.position;
		var player = new GameObject("Player").AddComponent<CharacterController>();
		// The tag marks this body as the player's, unlike the crab's below.
		player.gameObject.tag = "Player";
		Input("wait 0.05");
		// Trigger events are sent by message instead of by physics.
		door.SendMessage("OnTriggerEnter", player);
		Input("wait 0.1");
		// The panel rises straight up: x stays at 1.
		Assert.Equal(1f, door.doorTransform.position.x, 3);
		// A crab leaving the doorway does not close the door.
		door.SendMessage("OnTriggerExit", new GameObject("Crab").AddComponent<CharacterController>());
		Input("wait 1");
		// Fully open is 3 m above where the panel started.
		Assert.Equal(new Vector3(1, 3, 0), door.doorTransform.position);
		door.SendMessage("OnTriggerExit", player);
		Input("wait 1");
		Assert.Equal(new Vector3(1, 0, 0), door.doorTransform.position);
	}
}

public class SaveInGameTests : CampTest
{
	/// <summary>
	/// Joins every checked value into one string, so a single Equal compares them all.
	/// </summary>
	static string Saved() { return Player.instance.transform.GetVirtualPosition() + " " + Mathf.Round(Health()) + " " + Mathf.Round(Player.unitStats.GetStat(UnitStat.Food)) + " " + TimeMaster.GetTime().getMinute() + " " + SaveFlags.instance.HasFlag("met") + " " + StatisticsMaster.instance.sailsRaised; }

	[Fact]
	public void ALoadBringsBackEachSavedValueAlsoInTheNextRun()
	{
		NewGameAtCamp();
		Player.unitStats.SetStat(UnitStat.Health, 70);
		PlayerStamina.instance.UseStamina(10, PlayerStamina.StaminaTag.Walk);
		SaveFlags.instance.AddFlag("met");
		StatisticsMaster.instance.sailsRaised = 3;
		// Saved with the pause menu still open, and read there before it closes.
		Input("press Escape", "wait 0.5", "click Save", "click Dialog Yes");
		var saved = Saved();
		Input("press Escape", "wait 0.5");

		Player.unitStats.SetStat(UnitStat.Health, 40);
		PlayerStamina.instance.UseStamina(10, PlayerStamina.StaminaTag.Walk);
		SaveFlags.instance.RemoveFlag("met");
		StatisticsMaster.instance.sailsRaised = 5;
		// Walking for 2 s changes the position and moves the clock before the load.
		Input("axis Vertical 1", "wait 2", "axis Vertical 0", "wait 0.5");
		Input("press Escape", "wait 0.5", "click Load", "click Dialog Yes");
		Assert.Equal(saved, Saved());

		Restart();
		Input("press Space", "wait 0.05", "click Continue", "wait 0.05");
		// Continue in a fresh run must load the same values.
		Assert.Equal(saved, Saved());
	}

	[Fact]
	public void SavingIsRefusedOffTheTerrain()
	{
		NewGameAtCamp();
		// This spot is off the terrain, where saving is refused.
		MovePlayerTo(700, 80, 256);
		Input("wait 3", "press Escape", "wait 0.5", "click Save");
		Assert.Contains("You cannot save here.", Screen());
		// No player position was written for save 0.
		Assert.False(PlayerPrefs.HasKey(PlayerPrefs.GetString("0Prefix") + "PlayerX"));
	}
}

public class DeathTests : CampTest
{
	[Fact]
	public void ThePlayerRespawnsFromTheLastSaveWithInputWorking()
	{
		NewGameAtCamp();
		// A hit that hurts the player reports that it was applied.
		var cut = new HitMessage();
		cut.AddPower(HitMessageTag.Slash, 10);
		Assert.True(Player.gameUnit.OnGameUnitHit(cut));
		// Dead before any save, the player keeps the starting kit that the first load gave.
		Player.unitStats.SetStat(UnitStat.Health, 0);
		Input("wait 3.1", "press Inventory", "wait 0.5");
		// The starting kit is back after a death with no save.
		Assert.Contains("container Equipment: Sword, Leather Boots", Screen());
		Input("press Inventory", "wait 0.5");
		SaveFromThePauseMenu();
		var saved = Player.instance.transform.GetVirtualPosition();
		// Walks away from the saved spot before dying.
		Input("axis Vertical 1", "wait 2", "axis Vertical 0", "wait 1");
		Player.unitStats.SetStat(UnitStat.Health, 0);
		Input("wait 0.1");
		Assert.Contains("gui: You have died", Screen());
		Input("wait 3");
		Assert.DoesNotContain("You have died", Screen());
		Assert.Equal(100f, Health());
		Assert.Equal(saved.x, Player.instance.transform.GetVirtualPosition().x);
		// The respawn is at the saved x and z.
		Assert.Equal(saved.z, Player.instance.transform.GetVirtualPosition().z);
		Input("press Crouch");
		// Crouching works, so input is live again after the respawn.
		Assert.True(Player.playerMovement.isCrouching);
	}

	[Fact]
	public void InHardcoreDeathDeletesTheSaveAndGoesToTheMenu()
	{
		NewGameAtCamp(true);
		Player.unitStats.SetStat(UnitStat.Health, 0);
		Input("wait 3.1");
		// After about 3 s the hardcore death returns to the main menu.
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Assert.False(SaveMaster.IsValidSaveID(0));
	}
}

public class TimeOfDayTests : CampTest
{
	[Fact]
	public void TheClockMovesTheSunAndSkyAndRestingSkipsHoursUntilTheFireBurnsOut()
	{
		NewGameAtCamp();
		var sun = EnvironmentControl.instance.sun;
		float angle = sun.angleFromHorizon;
		Input("wait 60");
		Assert.Contains("time: day 0, 01:", Screen());
		// A minute of waiting moves the sun's angle.
		Assert.NotEqual(angle, sun.angleFromHorizon, 1);

		Face("Campfire", 2.5f);
		// Resting for 3 hours through the campfire's options.
		Input("press Interact", "type Options Number 3", "click Options Button 2", "wait 1");
		Assert.Contains("gui: 3 hours later...", Screen());
		Assert.Contains("time: day 0, 04:", Screen());
		Assert.NotNull(GameObject.Find("Campfire"));
		Input("press Wait", "wait 0.05", "press Wait", "wait 0.05");
		// Two presses of Wait take the clock on to 06:00, and by then the fire has burned out.
		Assert.Contains("time: day 0, 06:", Screen());
		Assert.Null(GameObject.Find("Campfire"));

		// The sun stands highest at noon; at midnight the sky is dark and the moon gives a dim light of its own.
		TimeMaster.instance.time = new TimeObject(0, 0, 12, 0, 0);
		Input("wait 0.1");
		Assert.Contains("sun height: 90°, ambient light: (1.0, 1.0, 1.0)", Screen());
		Assert.Equal(sun.maxLightBrightness, sun.light.intensity, 2);
		var sky = GameObject.Find("Sky").renderer.material.color;
		TimeMaster.instance.time = new TimeObject(0, 1, 0, 0, 0);
		Input("wait 0.1");
		Assert.Contains("sun height: -90°, ambient light: (0.1, 0.1, 0.2)", Screen());
		Assert.NotEqual(sky, GameObject.Find("Sky").renderer.material.color);
		Assert.Equal(0.2f, EnvironmentControl.instance.moon.light.intensity, 2);
	}

	[Fact]
	public void TheClockWrapsAtMidnightIntoTheNextDay()
	{
		NewGameAtCamp();
		TimeMaster.instance.time = new TimeObject(0, 0, 23, 59, 0);
		Input("wait 2.5");
		// 2.5 s past 23:59 the clock reads 00:01 of the next day.
		Assert.Contains("time: day 1, 00:01", Screen());

		// A timer loaded from a save before it starts still marks itself done when it runs out.
		var saved = new GameObject("Saved Timer").AddComponent<WorldTimer>();
		saved.InitTimer(60);
		// The saved timer is stored under the "timer" key and read back into a timer that has not
		// started.
		saved.Save("timer");
		var loaded = new GameObject("Loaded Timer").AddComponent<WorldTimer>();
		loaded.Load("timer");
		Input("wait 2");
		Assert.True(loaded.isDone);
	}
}

public class SoundTests : CampTest
{
	[Fact]
	public void TriggersPlayTheirClipsTheMusicFollowsTheAreaAndTheVolumeOptionApplies()
	{
		// The 0.5 master volume is set from the main menu before the game starts.
		Input("press Space", "wait 0.05", "click Options", "type Master Volume 0.5", "click Apply");
		NewGameAtCamp();
		var screen = Screen();
		Assert.Contains("sound Music: Camp Theme, volume 0.4", screen);
		Face("Campfire", 2.5f);
		Input("press Interact", "wait 0.05");
		// Quick sounds play at the master volume of 0.5.
		Assert.Contains("sound Quick Sound: Fire Crackle, volume 0.5", Screen());
		Input("press Escape", "wait 0.5");
		Assert.Contains("sound Pause Menu: Open, volume 0.5, once", Screen());
		Input("press Escape", "wait 0.5");

		// Music comes back on a return while it fades out, and another area's clip takes over.
		var shore = (GameObject)Object.Instantiate(GameObject.Find("Camp Music"));
		shore.transform.position += new Vector3(-70, 0, 0);
		shore.GetComponent<MusicArea>().music = Scenes.Silence("Shore Theme", 60f);
		Face("Camp Music", 40f);
		// Moving 40 m away for half a second starts the camp music's fade.
		Input("wait 0.5");
		Face("Camp Music", 5f);
		Input("wait 3");
		// Coming back within 5 m brings the camp theme back.
		Assert.Contains("sound Music: Camp Theme, volume 0.4", Screen());
		Face("Camp Music(Clone)", 5f);
		Input("wait 3");
		// Inside the copy's area its clip takes over.
		Assert.Contains("sound Music: Shore Theme, volume 0.4", Screen());

		Face("Teleporter", 2.5f);
		Input("press Interact", "wait 3");
		// The teleporter takes the player out of the camp's music area.
		Assert.DoesNotContain("Camp Theme", Screen());
	}
}

public class CampExtrasTests : ItemTest
{
	[Fact]
	public void ThePauseBannerSlidesInTheHelpButtonTicksThePillarAwakensAndTheTeleporterAsksThenSendsThePlayerToTheNextIsland()
	{
		NewGameAtCamp();
		Input("press Escape", "wait 0.1");
		Assert.Contains("sound Pause Banner: Banner Slide", Screen());
		Input("press Escape", "wait 0.5", "press Inventory", "wait 0.5", "hover Help Book");
		Assert.Contains("sound Help Book: Tick", Screen());
		// A hover with no target ends the hover on the help book.
		Input("hover", "press Inventory", "wait 0.5", "click Resume");

		Face("Rune Pillar(Clone)", 2.5f);
		LookDownAt("Rune Pillar(Clone)");
		Input("press Interact", "wait 0.05", "click Dialog Yes", "wait 0.1");
		Assert.Contains("sound Rune Pillar(Clone): Rune Chime, volume 1, once", Screen());
		// Awakening the pillar starts its event, seen in the debug log.
		Assert.Contains("EVENT: Rune Awakened Started", Debug.Lines());

		Face("Far Teleporter(Clone)", 2.5f);
		LookDownAt("Far Teleporter(Clone)");
		Input("press Interact", "wait 0.05");
		Assert.Contains("gui: Travel to the far island?", Screen());
		Input("click Dialog Yes", "wait 0.05");
		// The far island sits in grid cell (0,-1).
		Assert.Contains("player grid cell: (0,-1)", Screen());
	}
}
