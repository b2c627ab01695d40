/*
 * Heals the player each frame while health is above zero and below maximum, paying for it with
 * passive stamina. The heal rate is kept in a field and updated through the HealthRegeneration
 * stat observer.
 */
using UnityEngine;

public class PassiveHealthRegen : MonoBehaviour {

	public bool isActive = true;
	public float hungerCostPerHour = 20.0f;
	private UnitStats playerStats;
	private float amount;
	private float _playerHealthRegen;

	// Use this for initialization
	void Start () {
        playerStats = Player.instance.GetComponent<UnitStats>();

        playerStats.GetOnChangeObserver(UnitStat.HealthRegeneration).Register(OnPlayerRegenStatChanged);
        // Seeds the rate with the current value so healing works before the stat changes.
        OnPlayerRegenStatChanged(playerStats.GetStat(UnitStat.HealthRegeneration));
	}
	
	// Update is called once per frame
	void Update () {
		if(playerStats && isActive) {
			float health = playerStats.GetStat(UnitStat.Health);
			if(health < playerStats.GetStat(UnitStat.MaxHealth) && health > 0.0f) {
				TimeObject time = TimeMaster.deltaTime;
				if(time.primaryTime > 0) {
					// Example: with a cost of 20 and primaryTime 36, 20*36/3600 = 0.2 stamina. If
					// UseStamina refuses, no health is added.
					amount = hungerCostPerHour * (float)time.primaryTime / 3600.0f;
					if(PlayerStamina.instance.UseStamina(amount, PlayerStamina.StaminaTag.Passive)) {
						amount = _playerHealthRegen * (float)time.primaryTime / 3600.0f;
						playerStats.ModifyStat(UnitStat.Health, amount);
					}
				}
			}
		}
	}

    private void OnPlayerRegenStatChanged(float newVal)
    {
        _playerHealthRegen = newVal;
    }
}
