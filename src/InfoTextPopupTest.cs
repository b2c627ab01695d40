/*
 * Registers for the debug input action at start and shows a fixed info text whenever it fires.
 */
using UnityEngine;

public class InfoTextPopupTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InputMaster.Register(InputActionType.Debg,OnDebugPressed);
	}
	
	void OnDebugPressed(){
		GUIMaster.ShowInfoText("this is test text");
	}
}
