using UnityEngine;

[RequireComponent (typeof(GameUnit))]
public class SetIntFlagOnDeath : MonoBehaviour {
	/// <summary>
	/// Increases or sets a flag when unit dies.
	/// Use for achievement tracking
	/// </summary>
	public string key;
	public int val;
	public bool add;
	
	void Start () {
		GameUnit unit = GetComponent<GameUnit>(); 
		// Subscribing in Start means a death that happens during GameUnit.Start before this runs
		// is not recorded.
		unit.deathEvent += OnDeath;
	}
	
	void OnDeath () {
		// In add mode the flag goes up by val on each death; otherwise it is overwritten with val.
		if(add)
			SaveFlags.instance.IncreaseInt(key, val);
		else
			SaveFlags.instance.SaveInt(key, val);
	}
}
