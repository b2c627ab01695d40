using UnityEngine;


public class NonPlayerGameUnit : GameUnit
{

	#region initialization
	public override void Start ()
	{
		// The handlers are attached after base Start, so a unit that dies at Start from zero
		// health raises no damage events.
		base.Start ();
		
		// Attach GUI damage indcators
		takeDamageEvent += AddDamageText;
		takeDamageEvent += SetTarget;
	}
	#endregion
	
	#region Takedamage Callbacks	
	/// <summary>
	/// Adds the damage text.
	/// </summary>
	/// <param name="amount">Amount.</param>
	/// <param name="hit">Hit.</param>
	private void AddDamageText(float amount, HitMessage hit)
	{
		// Show damage from this player
		GUIMaster.ShowOutgoingDamage(amount, hit);
		
		// If critical hit, play crit noise
	   	if(hit.metaTags.Contains(HitMessageMetaTag.Critical))
			SoundMaster.PlayQuick(SoundMaster.instance.critSound);
	}
	
	/// <summary>
	/// Sets the target.
	/// </summary>
	/// <param name="amount">Amount.</param>
	/// <param name="hit">Hit.</param>
	private void SetTarget(float amount, HitMessage hit)
	{
		// If bullet came from player, do set target
		if(hit.transform == Player.instance.transform)
		{
			// Only damage from the player sets the target; any other source leaves it unchanged.
			PlayerTarget.target = this;
		}
	}
	#endregion
}
