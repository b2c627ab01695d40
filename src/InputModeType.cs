/// <summary>
/// Names two input modes, Default and Gui, valued 0 and 1.
/// </summary>
public enum InputModeType
{
	Default,
	Gui
}
