/// <summary>
/// One kind of damage in a HitMessage and its power. A class, so a HitMessage can change it in place.
/// </summary>
[System.Serializable]
public class HitMessageComponent
{
	public HitMessageTag tag;
	public float power;

	public HitMessageComponent()
	{
	}

	public HitMessageComponent(HitMessageTag tag, float power)
	{
		this.tag = tag;
		this.power = power;
	}
}
