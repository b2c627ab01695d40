/*
 * Keeps both MouseLook sensitivity axes equal to the saved mouse-sensitivity option. It applies
 * the option at Start and again whenever the options change.
 */
using UnityEngine;

[RequireComponent(typeof(MouseLook))]
public class LoadMouseSensitivity : MonoBehaviour 
{
	void Start()
	{
		OnOptionsUpdated();
		GameOptionsMaster.instance.onOptionsUpdated += OnOptionsUpdated;
	}

	void OnDestroy()
	{
		// Unsubscribing stops the options object from calling back into a destroyed component.
		GameOptionsMaster.instance.onOptionsUpdated -= OnOptionsUpdated;
	}

	void OnOptionsUpdated()
	{
		MouseLook mouseLook = GetComponent<MouseLook>();
		float sens = GameOptionsMaster.instance.mouseSensitivity;
		mouseLook.sensitivityX = sens;
		mouseLook.sensitivityY = sens;
	}
}
