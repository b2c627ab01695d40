using UnityEngine;

public class StunPlayerEffect : DurationEffect {
	
	protected override void OnApply()
	{
		
		// Disable movement
		MonoBehaviour movement = Player.instance.GetComponent<FPSInputController>();
		// Throws if the player has no FPSInputController.
		movement.enabled = false;
		
		// Take away mouse control
		Player.instance.SetMouseLookStates(false);
		
		// Mark the player as stunned
		Player.unitStats.ModifyStat(UnitStat.Stunned, 1);
	}
	
	protected override void OnRemove()
	{
		// Enable movement
		MonoBehaviour movement = Player.instance.GetComponent<FPSInputController>();
		movement.enabled = true;
		
		// Give back mouse control
		Player.instance.SetMouseLookStates(true);
		
		// Clear the stunned state
		Player.unitStats.ModifyStat(UnitStat.Stunned, -1);
	}
}
