/*
 * The static flag tells all callers whether gamepad input is in use. When the controller is
 * enabled, Start launches a coroutine that polls the second stick's axes each frame until one
 * moves. It then hands off to a coroutine that polls mouse movement to switch back, and the two
 * keep alternating. The mode property is stored but never set here.
 */
using UnityEngine;
using System.Collections;

public class InputMode : MonoBehaviour
{
	private static bool _usingGamepad = false;
	private static InputModeType _mode;

	public static bool usingGamepad
	{
		get
		{
			return _usingGamepad;
		}
		set
		{
			_usingGamepad = value;
		}
	}

	public static InputModeType mode
	{
		get
		{
			return _mode;
		}
		set
		{
			_mode = value;
		}
	}
	
	void Start()
	{
		if(GameOptionsMaster.instance.controllerEnabled)
		{
			StartCoroutine(ListenForGamepadInput());
		}
		
	}
	
	IEnumerator ListenForGamepadInput()
	{
		while(!usingGamepad)
		{
			if(Input.GetAxis("Horizontal2") != 0)
			{
				usingGamepad = true;
				print ("using gamepad");
			}
			else if(Input.GetAxis("Vertical2") != 0)
			{
				usingGamepad = true;
				print ("using gamepad");
			}
			yield return null;
		}
		// The other listener starts only after this loop exits, so only one listener runs at a
		// time.
		StartCoroutine(ListenForComputerInput());
	}
	
	
	IEnumerator ListenForComputerInput()
	{
		while(usingGamepad)
		{
			if(Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
			{
				usingGamepad = false;
				print ("using mouse");
			}
			yield return null;
		}
		StartCoroutine(ListenForGamepadInput());
	}
}
