/*
 * Drains passive stamina every frame at amountPerHour scaled by primaryTime/3600; a refused drain
 * is ignored.
 */
using UnityEngine;

public class PassiveStaminaConsumption : MonoBehaviour {

	public float amountPerHour = 20.0f;

	
	// Update is called once per frame
	void Update () {
		TimeObject time = TimeMaster.deltaTime;
		float amount = (float)time.primaryTime * amountPerHour / 3600.0f;
		PlayerStamina.instance.UseStamina(amount, PlayerStamina.StaminaTag.Passive);
	}
}
