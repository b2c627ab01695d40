/*
 * Shows the player's combat stamina as a fraction of the maximum on a progress bar, and pokes a
 * fader whenever stamina is spent.
 */
using UnityEngine;

public class CombatStaminaGUI : MonoBehaviour {

	public GUIProgressBar bar;
	public GUIFader fader;

	void Start () {
		Player.combatStaminaController.staminaUsedEvent += fader.Poke;
		Player.unitStats.GetOnChangeObserver(UnitStat.CombatStamina).Register(RefreshGUI);
	}

	void RefreshGUI (float currentStamina) {
		float maxStamina = Player.unitStats.GetStat(UnitStat.MaxCombatStamina);
		// A zero maximum is skipped to avoid dividing by zero, and the bar keeps its previous
		// value.
		if (maxStamina != 0) {
			bar.percent = currentStamina / maxStamina;
		}
	}
	
}
