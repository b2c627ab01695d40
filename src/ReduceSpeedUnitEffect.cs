/*
 * Slows the unit that this effect sits under by a fraction of its speed. An AI mover on the parent
 * loses that share of its move speed; otherwise the static player speed caps lose it. The removed
 * amounts are stored so that removal adds back the same figures.
 */
using UnityEngine;

public class ReduceSpeedUnitEffect : UnitEffect {

	public float reductionPercent = .5f;

	private float _aiReductionAmount;
	private float _forwardReduction;
	private float _sidewaysReduction;
	private float _backwardsReduction;

	protected override void OnApply() {
		Transform parent = transform.parent;
		AIMovement aiMover = parent.GetComponent<AIMovement>();

		if (aiMover) {
			float originalSpeed = aiMover.moveSpeed;
			// With a reductionPercent of 0.5 and a speed of 6, 3 is removed and stored.
			_aiReductionAmount = originalSpeed * reductionPercent;

			aiMover.moveSpeed -= _aiReductionAmount;
			print("ai move speed is was " + originalSpeed + " and is now " + aiMover.moveSpeed);
		} else {

			// These caps are static, so the change applies to all code that reads them.
			_forwardReduction = PlayerMovement.maxForwardSpeed * reductionPercent;
			_sidewaysReduction = PlayerMovement.maxSidewaysSpeed * reductionPercent;
			_backwardsReduction = PlayerMovement.maxBackwardsSpeed * reductionPercent;

			PlayerMovement.maxForwardSpeed -= _forwardReduction;
			PlayerMovement.maxSidewaysSpeed -= _sidewaysReduction;
			PlayerMovement.maxBackwardsSpeed -= _backwardsReduction;
		}
	}

	protected override void OnRemove() {
		Transform parent = transform.parent;
		AIMovement aiMover = parent.GetComponent<AIMovement>();
		
		if (aiMover) {
			aiMover.moveSpeed += _aiReductionAmount;
		} else {
			
			PlayerMovement.maxForwardSpeed += _forwardReduction;
			PlayerMovement.maxSidewaysSpeed += _sidewaysReduction;
			PlayerMovement.maxBackwardsSpeed += _backwardsReduction;
		}
	}

	public override bool CanApply(Transform target) {
		if (base.CanApply(target)) {
			// The target qualifies only if the AI or player mover is on the target itself.
			if (target.GetComponent<AIMovement>() || target.GetComponent<PlayerMovement>()) {
				return true;
			}
		}
		return false;
	}

}
