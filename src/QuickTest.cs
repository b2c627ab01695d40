/*
 * Registers GotMessage for Fire1 key-down at start and unregisters the same handler ten seconds
 * later via Invoke, so presses print only in that window.
 */
using UnityEngine;

public class QuickTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InputMaster.Register(InputActionType.Fire1,KeyPressType.Down,GotMessage);
		
		Invoke("test",10);
	}
	
	public void GotMessage(){
		print("got message");
	}
	
	public void test(){
		InputMaster.Unregister(InputActionType.Fire1,KeyPressType.Down,GotMessage);
	}
}
