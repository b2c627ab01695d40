/*
 * Shows the player's health as a fraction of max health on a progress bar and pokes the fader on
 * each change. Start looks up the player's UnitStats, subscribes to health and max-health changes,
 * and draws the starting value.
 */
using UnityEngine;

public class PlayerHealthGUI : MonoBehaviour
{
	public GUIFader fader;
	public GUIProgressBar progressBar;
	UnitStats _playerStats;
	
	public void OnHealthChange(float currentHealth)
	{
		float maxHealth = _playerStats.GetStat(UnitStat.MaxHealth);
		if(maxHealth != 0)
		{
			progressBar.percent = currentHealth / maxHealth;
			fader.Poke();
		}
	}
	
	void OnMaxHealthChange(float maxHealth)
	{
		OnHealthChange(_playerStats.GetStat(UnitStat.Health));
	}
	
	void Start()
	{
		_playerStats = Player.instance.transform.GetComponent<UnitStats>();
		_playerStats.GetOnChangeObserver(UnitStat.Health).Register(OnHealthChange);
		_playerStats.GetOnChangeObserver(UnitStat.MaxHealth).Register(OnMaxHealthChange);
		OnHealthChange(_playerStats.GetStat(UnitStat.Health));
		
	}
}
