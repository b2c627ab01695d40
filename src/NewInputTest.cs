/*
 * Registers TestFunc for the interact action's key-down event, which prints a message.
 */
using UnityEngine;

public class NewInputTest : MonoBehaviour{
	void Start(){
		InputMaster.Register(InputActionType.Interact,KeyPressType.Down,TestFunc);
	}
	
	public void TestFunc(){
		print("test successful");
	}
}
