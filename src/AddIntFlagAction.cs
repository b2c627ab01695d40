/*
 * Logs the key and integer, then hands both to SaveFlags for storage, always returning true.
 */
using UnityEngine;

public class AddIntFlagAction : MonoBehaviour, IAction {

	public string key;
	public int val;


	public bool DoAction(object o) {

		Debug.Log("Flag: " + key + " " + val, this);
		SaveFlags.instance.SaveIntToList(key, val);

		return true;
	}

}
