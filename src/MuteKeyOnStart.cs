/*
 * Mutes the Escape input action through InputMaster once, when the component starts.
 */
using UnityEngine;


public class MuteKeyOnStart : MonoBehaviour {

	void Start () {
        InputMaster.Mute(InputActionType.Escape);
	}
	
}
