/*
 * Calls OnButtonPressed once in each frame where button differs from its last seen value, so
 * toggling either way triggers it.
 */
using UnityEngine;

public abstract class BooleanSwitch : MonoBehaviour
{

	public bool button;
	private bool _lastButton;

	protected virtual void Update()
	{
		if (button != _lastButton)
		{
			_lastButton = button;
			OnButtonPressed();
		}
	}

	protected abstract void OnButtonPressed();

}
