using UnityEngine;

[RequireComponent (typeof(GameUnit))]
public class AddSavedIntOnDeath : MonoBehaviour {
	/// <summary>
	/// Adds a value to a saved list when unit dies.
	/// Use for achievement tracking
	/// </summary>
	public string key;
	public int val;

	// Use this for initialization
	void Start () {
		GameUnit unit = GetComponent<GameUnit>(); 
		// Subscribing in Start means a death that happens during GameUnit.Start before this runs
		// is not recorded.
		unit.deathEvent += OnDeath;
	}
	
	void OnDeath () {
		// Each death adds one more value to the list under key.
		SaveFlags.instance.SaveIntToList(key, val);
	}
}
