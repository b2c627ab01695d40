/// <summary>
/// The player's input actions. InputMaster polls each one from the Input button or axis of the
/// same name.
/// </summary>
public enum InputActionType
{
	None,
	Fire1,
	Fire2,
	Fire1Axis,
	Fire2Axis,
	Interact,
	Jump,
	Crouch,
	Sprint,
	Vertical,
	Rotate,
	Escape,
	Screenshot,
	ToggleHUD,
	Debg,
	Hotbutton0,
	Hotbutton1,
	Hotbutton2,
	Hotbutton3,
	Hotbutton4,
	Hotbutton5,
	Hotbutton6,
	Hotbutton7,
	Hotbutton8,
	Hotbutton9,
	DPadVertical,
	DPadHorizontal,
	Inventory,
	Help,
	Boat
}
