using UnityEngine;

/// <summary>
/// A swing's hit modifier that also sees where the hit landed: when CheckConditions passes, it
/// adds hitMessageAddition's powers and then multiplies every power by scalar, as
/// HitMessageModifier does.
/// </summary>
public class ConditionalHitMessageModifier : MonoBehaviour
{
	public HitMessage hitMessageAddition = new HitMessage();
	public float scalar = 1f;

	public void Run(HitMessage hit, RaycastHit rayHit)
	{
		if (CheckConditions(hit, rayHit))
		{
			hit.AddRange(hitMessageAddition.components);

			if (scalar != 1f)
			{
				hit.ScalePowers(scalar);
			}
		}
	}

	/// <summary>
	/// This base always applies.
	/// </summary>
	protected virtual bool CheckConditions(HitMessage hit, RaycastHit rayHit)
	{
		return true;
	}
}
