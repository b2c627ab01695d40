using UnityEngine;

public class SetSaveFlagInt : MonoBehaviour
{
	public string saveFlagKey;

	public int val;

	// Use this for initialization
	void Start()
	{
		// Runs once when the object starts and overwrites any existing value for the key.
		SaveFlags.instance.SaveInt(saveFlagKey, val);
	}
}
