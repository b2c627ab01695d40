using UnityEngine;
using Xunit;

public class InGameGUITests : ItemTest
{
	[Fact]
	public void ThePauseMenuPausesWindowsFreeTheMouseEscapeClosesHintsQueueAndTheHUDToggles()
	{
		NewGameAtCamp();
		// The pause menu slides in from the left and pauses once it is in.
		var pause = GameObject.Find("Pause Menu").transform;
		Input("press Escape");
		Assert.DoesNotContain("game paused", Screen());
		Input("wait 0.1");
		Assert.InRange(pause.position.x, -0.99f, -0.01f);
		Input("wait 0.5");
		Assert.Equal(0f, pause.position.x);
		var paused = Screen();
		Assert.Contains("mouse free, game paused", paused);
		Input("wait 2");
		Assert.Equal(Clock(paused), Clock(Screen()));
		Input("press Escape", "wait 0.1");
		Assert.Contains("mouse locked", Screen());
		Assert.Equal(1f, Time.timeScale);

		// A window frees the mouse and brings the cursor window, which follows the lock without
		// holding it: closing the last window relocks the mouse, and the view turns again. The HUD
		// hides once the inventory that keeps it shown closes.
		Input("press Inventory", "wait 0.5");
		Assert.Contains("window Cursor Window open", Screen());
		Assert.Equal(1, GUIMaster.instance.openWindowCount);
		Input("press ToggleHUD", "wait 0.1");
		Assert.Contains("gui: Seed", Screen());
		Input("press Inventory", "wait 0.5");
		var hidden = Screen();
		Assert.DoesNotContain("gui: Seed", hidden);
		Assert.DoesNotContain("bar Health Bar", hidden);
		Assert.DoesNotContain("window Cursor Window open", hidden);
		Assert.Contains("mouse locked", hidden);
		float facing = Player.instance.transform.eulerAngles.y;
		Input("axis Mouse X 1", "wait 0.2", "axis Mouse X 0", "press ToggleHUD");
		Assert.NotEqual(facing, Player.instance.transform.eulerAngles.y);
		Assert.Contains("gui: Seed", Screen());
		Assert.Equal(0, GUIMaster.instance.openWindowCount);

		// A new boat's message and hint; opening the boat window takes the hint away and queues its
		// own message after the first.
		Give(16, 1);
		Input("wait 0.1");
		Assert.Contains("gui: New boat added", Screen());
		Assert.Contains("Press (b) to open your boat window", Screen());
		Input("press Boat", "wait 0.1");
		Assert.DoesNotContain("Press (b) to open your boat window", Screen());
		Assert.Contains("gui: New boat added", Screen());
		Input("wait 1");
		Assert.Contains("gui: Look towards close water", Screen());

		// A load brings the boat back without the new boat's message.
		Input("press Boat", "wait 8");
		SaveFromThePauseMenu();
		Input("press Escape", "wait 0.5", "click Load", "click Dialog Yes", "wait 0.5");
		Assert.DoesNotContain("gui: New boat added", Screen());
		Assert.Single(BoatWindow.instance.itemContainer.items);
	}

	[Fact]
	public void AGUIMasterWithNothingRegisteredYetDrawsWithoutThrowing()
	{
		Input("add GUIMaster", "wait 0.1");
		Assert.DoesNotContain(Debug.Lines(), l => l.StartsWith("Exception"));
	}

	static string Clock(string screen)
	{
		return screen.Substring(screen.IndexOf("time: "), 20);
	}
}
