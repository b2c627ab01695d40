using UnityEngine;

/// <summary>
/// Start, OnOpen and OnClose here only call the base, so this class adds only the openButton
/// setting.
/// </summary>
public class SaltSideWindow : GUISlidingWindow
{
	public InputActionType openButton = InputActionType.None;

	protected override void Start()
	{
		base.Start();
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
