using UnityEngine;

public class CurePoisonEffect : Effect {
	
	
	public int maxCures = 1;
	
	/// <summary>
	/// Searches siblings under the parent, so the cure must sit in the same container as the
	/// poisons.
	/// </summary>
	protected override void OnApply()
	{
		
		// Get effects in a container close (towards root) in the hierarchy
		Effect[] poisons = GetChildEffectsWithTag(transform.parent, "Poison");
		int counter = 0;
		foreach (Effect poison in poisons)
		{
			// maxCures of zero or less removes no poisons but still consumes the cure.
			if (counter >= maxCures) break;
			poison.Remove();
			counter++;
		}
		
		// Remove this cure effect after using it
		Remove();
	}
}
