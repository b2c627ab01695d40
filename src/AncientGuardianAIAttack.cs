using UnityEngine;

/// <summary>
/// Behavior for the "ancient guardian" boss.
/// </summary>
public class AncientGuardianAIAttack : AIAttack
{
	public GameObject rockballPrefab;
	public Transform rockSpawnPos;
	public HitMessage hitMessage;

	public float sqrMeleeDistance = 4f;
	public string rangedAttackAnimTrigger = "Attack2";
	public string meleeAttackAnimTrigger = "Attack1";
	public float damageAfterMeleeTimer = 0.2f;

	protected override void Start ()
	{
		base.Start ();
	}

	protected override void OnAttack ()
	{
		if( _aiTarget.hasTarget ) {
			// Distances are compared squared, so the default sqrMeleeDistance of 4 means a melee
			// reach of 2 units.
			float sqrDistance = (_aiTarget.target.position - transform.position).sqrMagnitude;
			if(sqrDistance < sqrMeleeDistance) {
				// Attack reads attackAnimationTrigger right after OnAttack returns, so setting it
				// here picks the animation that plays.
				attackAnimationTrigger = meleeAttackAnimTrigger;
				// Melee attack does damage sometime later during the animation
				Invoke("DealMeleeDamage", damageAfterMeleeTimer);
			}
			else {
				attackAnimationTrigger = rangedAttackAnimTrigger;
				Instantiate(rockballPrefab, rockSpawnPos.position, rockSpawnPos.rotation);
			}
		}
	}

	void DealMeleeDamage() {
		// A target lost or gone during the swing takes no hit.
		if(!_aiTarget.hasTarget)
			return;
		// Range is checked again when the delayed hit lands, so a target that backed off during
		// the swing takes no damage.
		float sqrDistance = (_aiTarget.target.position - transform.position).sqrMagnitude;
		if(sqrDistance < sqrMeleeDistance) {
			_aiTarget.target.SendMessage("OnHit", hitMessage.Copy(), SendMessageOptions.DontRequireReceiver);
		}
	}
}
