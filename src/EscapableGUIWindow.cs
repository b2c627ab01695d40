/*
 * Window that closes itself when the Escape input action fires.
 */
using UnityEngine;

public class EscapableGUIWindow : GUIWindow
{
	protected override void OnStart()
	{
		base.OnStart();
		InputMaster.Register(InputActionType.Escape, Close);
	}
}
