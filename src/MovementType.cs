/// <summary>
/// How an AI moves: Walk is AIMovement's walk speed, Run its move speed.
/// </summary>
public enum MovementType
{
	Walk,
	Run
}
