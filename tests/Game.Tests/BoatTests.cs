using System.Globalization;
using UnityEngine;
using Xunit;

// The boat from the boat window, placed from the home island's west shore (its water line is near
// x -92 at the first night's high tide), boarded from the water, sailed and steered.
public abstract class SeaTest : ItemTest
{
	// On the shore facing west over the sea.
	protected void AtTheWestShore()
	{
		Player.instance.transform.position = new Vector3(-74, 69f, -65);
		Player.instance.transform.rotation = Quaternion.Euler(0, 270, 0);
		Input("wait 1");
	}

	// Turns the view up (or down, negative) by the mouse, 100 degrees a second.
	protected void LookUp(float degrees) { Input("axis Mouse Y " + Mathf.Sign(degrees), "wait " + (Mathf.Abs(degrees) / 100).ToString(CultureInfo.InvariantCulture), "axis Mouse Y 0"); }

	// The boat window's first opening hint and the new boat's message go by.
	protected void GiveABoat()
	{
		Give(16, 1);
		Input("press Boat", "wait 0.5", "press Boat", "click Resume", "wait 7");
	}

	protected void ClickTheBoatInItsWindow() { Input("press Boat", "wait 0.5", "click Sailboat", "press Boat", "wait 0.5", "click Resume"); }

	protected static Transform Boat() { return BoatMaster.currentBoat ? BoatMaster.currentBoat.transform : null; }
}

public class BoatTests : SeaTest
{
	[Fact]
	public void TheBoatIsPlacedOnTheWaterBoardedSailedWithTheWindAndSteeredWithTheWheel()
	{
		NewGameAtCamp();
		Give(16, 1);
		AtTheWestShore();
		LookUp(-6);
		ClickTheBoatInItsWindow();
		var boat = Boat();
		Assert.InRange(boat.position.x, -115f, -95f);
		Assert.Contains("sail down", Screen());

		// Swimming up to the stern, the player boards the boat and looks over the wheel at the sail.
		Player.instance.transform.position = boat.TransformPoint(new Vector3(0, 0, -6));
		Player.instance.transform.rotation = Quaternion.Euler(0, boat.eulerAngles.y, 0);
		Input("wait 0.5");
		Assert.Contains("looking at: Hull", Screen());
		Input("press Interact");
		LookUp(15);
		Input("wait 0.3");
		Assert.Contains("looking at: Sail", Screen());
		Assert.Contains("player aboard", Screen());

		Input("press Interact", "wait 0.5");
		Assert.Contains("sail up", Screen());
		var start = boat.position;
		Input("wait 5");
		Assert.True(Vector3.Distance(boat.position, start) > 3f);
		Assert.Contains("player aboard", Screen());

		// Looking down at the wheel: the mouse turns it while it is held, the rudder turns the other way,
		// and the hull turns right.
		for(int i = 0; i < 12 && !Screen().Contains("looking at: Wheel"); i++) LookUp(-5);
		LookUp(-5);
		Assert.Contains("looking at: Wheel", Screen());
		float heading = boat.eulerAngles.y;
		Input("axis Mouse X 0.5", "hold Interact 1", "axis Mouse X 0", "wait 0.1");
		Assert.True(boat.GetComponentInChildren<TurnRudder>().currentDegrees < -20f);
		Input("wait 5");
		Assert.True(Mathf.DeltaAngle(heading, boat.eulerAngles.y) > 20f);
		Assert.Contains("player aboard", Screen());
	}

	[Fact]
	public void TheBoatIsRefusedOnLandInShallowWaterAndWhereAnotherBoatIsInTheWay()
	{
		NewGameAtCamp();
		GiveABoat();
		Face("Campfire", 6f);
		LookUp(-10);
		ClickTheBoatInItsWindow();
		Assert.Contains("gui: You can only place your boat in water", Screen());
		Assert.False(BoatMaster.currentBoat);

		// Steeply down from the shore, the sea floor is within the boat's radius.
		Input("wait 3");
		AtTheWestShore();
		LookUp(-14);
		ClickTheBoatInItsWindow();
		Assert.Contains("gui: That position is too close to land or another object", Screen());
		Assert.False(BoatMaster.currentBoat);

		Input("wait 3");
		LookUp(14);
		ClickTheBoatInItsWindow();
		var first = BoatMaster.currentBoat;
		Assert.True(first);
		// Where the boat lies, the view meets it above the water.
		ClickTheBoatInItsWindow();
		Assert.Contains("gui: You can only place your boat in water", Screen());
		Assert.Same(first, BoatMaster.currentBoat);
	}

	[Fact]
	public void TheSailPushesHarderWithTheWindThanAgainstIt()
	{
		NewGameAtCamp();
		Give(16, 1);
		AtTheWestShore();
		LookUp(-6);
		ClickTheBoatInItsWindow();
		var boat = Boat();
		boat.GetComponentInChildren<Sail>().OnInteract();
		float downwind = Sail(boat, WindMaster.windDirection), upwind = Sail(boat, -WindMaster.windDirection);
		Assert.True(downwind > 2f * upwind);

		// At twice the frame rate it pushes as hard.
		Engine.frameStep = 0.01f;
		try { Assert.InRange(Sail(boat, WindMaster.windDirection), downwind * 0.8f, downwind * 1.2f); }
		finally { Engine.frameStep = 0.02f; }
	}

	float Sail(Transform boat, Vector3 heading)
	{
		boat.rotation = Quaternion.LookRotation(heading);
		boat.rigidbody.velocity = Vector3.zero;
		var start = boat.position;
		Input("wait 3");
		return new Vector2(boat.position.x - start.x, boat.position.z - start.z).magnitude;
	}
}
