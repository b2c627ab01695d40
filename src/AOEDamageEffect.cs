/*
 * Deals area damage when applied. It gathers physical-layer colliders within damageRadius and can
 * skip those that fail a line-of-sight check. Each remaining collider gets its own copy of the hit
 * through an OnHit message, scaled down by distance when linearDropoff is set.
 */
using UnityEngine;

/// <summary>
/// aoe damage based on hit message 
/// </summary>
public class AOEDamageEffect : Effect, IHitMessageSource {

	public HitMessage damage;
	public bool linearDropoff;
	public bool requireLOS = true;
	public float damageRadius = 3f;
	public float minDistance = 1f;
	
	protected override void OnApply() {
		DealAOEDamage(damage);
	}

	protected void DealAOEDamage(HitMessage hit) {
		Collider[] hits = Physics.OverlapSphere(transform.position, damageRadius, LayerMaskMaster.GetMask(LayerMaskType.Physical));

		foreach (Collider col in hits) {
			if (requireLOS && !CheckLOS(col.transform))
				continue;

			// A fresh copy for each target keeps one target's distance scaling from changing the
			// hit sent to the next.
			HitMessage hitCopy = hit.Copy();
			ApplyDistanceScaling(hitCopy, col.transform);
			col.transform.SendMessage("OnHit", hitCopy, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void ApplyDistanceScaling(HitMessage hit, Transform other) {
		if (!linearDropoff)
			return;
		
		if (hit != null && other) {
			float dist = Vector3.Distance(transform.position, other.position);
			// Lerp clamps its factor, so with radius 3 a target at 1.5 gets half power and one at
			// 3 or beyond gets none.
			float scale = Mathf.Lerp(1, 0, dist / damageRadius);
			hit.ScalePowers(scale);
		}
	}

	private bool CheckLOS(Transform hitTransform) {
		if (MathLibrary.CheckLineOfSight(transform, hitTransform, LayerMaskMaster.GetMask(LayerMaskType.Physical), damageRadius)) {
			return true;
		}
		return false;
	}

	public HitMessage hitMessage {
		get {
			return damage;
		}
	}

}
