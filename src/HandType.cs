/// <summary>
/// Which of the player's hands holds an item.
/// </summary>
public enum HandType
{
	MainHand,
	Offhand
}
