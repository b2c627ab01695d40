using UnityEngine;

/// <summary>
/// A sliding window that its openButton, when set, opens and closes.
/// </summary>
public class SaltSideWindow : GUISlidingWindow
{
	public InputActionType openButton = InputActionType.None;

	protected override void Start()
	{
		base.Start();
		if(openButton != InputActionType.None)
		{
			InputMaster.Register(openButton, Toggle);
		}
	}
	
	protected override void OnOpen()
	{
		base.OnOpen();
	}
	
	protected override void OnClose()
	{
		base.OnClose();
	}
}
