/// <summary>
/// When an InputMaster handler runs: on the press, on the release, or every frame with the axis value.
/// </summary>
public enum KeyPressType
{
	Down,
	Up,
	Axis
}
