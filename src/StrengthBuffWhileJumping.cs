using UnityEngine;

public class StrengthBuffWhileJumping : MonoBehaviour {

	public float buffAmount = 1.0f;
	private float amountBuffed = 0.0f;

	// Use this for initialization
	void Start () {
        PlayerMovement.instance.groundedStateChangedEvent += OnGroundedStateChanged;
	}

	// Taken off the player (as AddPrefabToPlayerAffix does), it stops buffing.
	void OnDestroy () {
		PlayerMovement.instance.groundedStateChangedEvent -= OnGroundedStateChanged;
	}

	private void OnGroundedStateChanged(bool state)
	{
		// Leaving the ground applies the buff once. The next grounded change removes exactly the
		// amount that was applied.
		if(!state && amountBuffed == 0.0f)
		{
			// jumped, buff!
			Player.unitStats.ModifyStat(UnitStat.Strength, buffAmount);
			amountBuffed = buffAmount;
		} else if(amountBuffed > 0.0f)
		{
			// landed, de-buff!
			Player.unitStats.ModifyStat(UnitStat.Strength, -amountBuffed);
			amountBuffed = 0.0f;
		}
	}
}
