using UnityEngine;

/**
 * Saves and loads the player's health, and reloads the game when
 * the player's health reaches zero.
 */
public class PlayerHealth : MonoBehaviour, ISavable {

	public UnitStats playerStats;

	public void OnHealthChange(float newVal)
    {
        // Reaching zero health or less reloads the initial save instead of playing a death state.
        if (newVal <= 0.0f)
        {
            SaveMaster.InitialLoad();
        }
    }

    void Awake()
    {
		SaveMaster.RegisterSavable(this);

        // The observer is registered in Awake, so playerStats must be assigned in the Inspector
        // before this runs.
        playerStats.GetOnChangeObserver(UnitStat.Health).Register(OnHealthChange);
    }

	// ISavable implementation
    public void OnSave(string prefix)
    {
		float healthVal = playerStats.GetStat(UnitStat.Health);
		PlayerPrefs.SetFloat(prefix + "PlayerHealth", healthVal);
    }

    public void OnLoad(string prefix)
    {
    	string healthKeyName = prefix + "PlayerHealth";

    	if(PlayerPrefs.HasKey(healthKeyName))
		{
			float healthVal = PlayerPrefs.GetFloat(healthKeyName);
			playerStats.SetStat(UnitStat.Health, healthVal);
		} else
		{
            // if this is being called, it was NOT called OnSave, so probably a new game. restore health.
			playerStats.SetStat(UnitStat.Health, playerStats.GetStat(UnitStat.MaxHealth));
		}
    }

    public void OnDeleteSave(string prefix)
    {
		string healthKeyName = prefix + "PlayerHealth";
		PlayerPrefs.DeleteKey(healthKeyName);
    }
}
