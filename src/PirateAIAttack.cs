/*
 * Turns attacks into weapon casts. OnAttack enables every CastCollider, either at once or after
 * colliderDelay, with OnWeaponHit as the hit callback. Start replaces castColliders with the ones
 * found in children and hooks them to be disabled on death.
 */
using BTree;

using UnityEngine;

/// <summary>
/// Still a little messy and generic. Handles the casting collider for the enemy weapon.
/// </summary>
public class PirateAIAttack : AIAttack
{	
	public CastCollider[] castColliders;
	public float colliderDelay;
	public float colliderDuration;
	public HitMessage hitMessage;

	protected override void OnAttack()
	{
		EnableColliders();
	}
	
	protected void OnWeaponHit(RaycastHit hit)
	{
		// The first reported hit switches off every collider, so a swing stops once something is
		// struck. The struck object gets a fresh crit-rolled copy of hitMessage.
		foreach(CastCollider c in castColliders)
			c.DisableCollider();

		HitMessage hitMessage = this.hitMessage.Copy();
		hitMessage.RandomizeAndCrit(_unitStats.GetStat(UnitStat.CritChance), _unitStats.GetStat(UnitStat.CritMultiplier));
		hit.transform.SendMessage("OnHit", hitMessage, SendMessageOptions.DontRequireReceiver);
	}

	protected void EnableColliders()
	{
		if(colliderDuration > 0)
		{
			foreach(CastCollider c in castColliders)
				c.duration = colliderDuration;
		}
		if(colliderDelay > 0)
			Invoke("EnableCastCollider", colliderDelay);
		else
			EnableCastCollider();
	}
	
	void EnableCastCollider()
	{
		foreach(CastCollider c in castColliders)
			c.EnableCollider(OnWeaponHit);
	}
	
	void DisableCastCollider()
	{
		foreach(CastCollider c in castColliders)
			c.DisableCollider();
	}

	protected override void Start ()
	{
		base.Start ();
		castColliders = transform.GetComponentsInChildrenRursively<CastCollider>();
		GameUnit unit = GetComponent<GameUnit>();
		if(unit)
		{
			unit.deathEvent += DisableCastCollider;
		}
	}
}
