/*
 * Deals a delayed area hit. Each attack starts DealAOEDamage, which waits damageDelay seconds and
 * then sends OnHit to every collider on the Physical mask within damageRadius of
 * damageSphereCenter; Start defaults that center to the unit's own transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is more for the Troll creature. It's an area of effect attack that damages everything in its radius
/// </summary>
public class MonsterAIAttack : AIAttack
{
	public Transform damageSphereCenter;
	public float damageRadius = 2;
	public float damageDelay = 1;
	public AudioClip aoeSound;
	public ParticleSystem particles;
	public HitMessage hitMessage;

	protected override void OnAttack ()
	{
		StartCoroutine(DealAOEDamage(hitMessage));
	}
	
	protected override void Start ()
	{
		base.Start ();
		if(!damageSphereCenter)
			damageSphereCenter = transform;
	}

	protected IEnumerator DealAOEDamage(HitMessage hit)
	{
		yield return new WaitForSeconds(damageDelay);
		Collider[] collisions = Physics.OverlapSphere(damageSphereCenter.position, damageRadius, LayerMaskMaster.GetMask(LayerMaskType.Physical));
		foreach(Collider c in collisions)
		{
			// Each collider gets its own copy, randomized and crit-rolled from this unit's stats,
			// so every collider's roll is separate.
			HitMessage newHitMessage = hit.Copy();
			newHitMessage.RandomizeAndCrit(_unitStats.GetStat(UnitStat.CritChance), _unitStats.GetStat(UnitStat.CritMultiplier));
			c.transform.SendMessage("OnHit", newHitMessage, SendMessageOptions.DontRequireReceiver);
			if(particles)
				particles.Play();
		}
		if(audio && aoeSound)
			audio.PlayOneShot(aoeSound);
	}
}
