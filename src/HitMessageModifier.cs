using UnityEngine;

/// <summary>
/// Changes hits as they pass: adds hitMessageAddition's powers, merged by tag, then multiplies
/// every power by scalar. It works on a HitableSurface's object for incoming hits, and in a weapon
/// model's or swing's immediate children for outgoing ones.
/// </summary>
public class HitMessageModifier : MonoBehaviour, IDescription
{
	public HitMessage hitMessageAddition = new HitMessage();
	public float scalar = 1f;

	public virtual void ModifyHitMessage(HitMessage hit)
	{
		hit.AddRange(hitMessageAddition.components);

		// The scalar applies after the addition, so it multiplies the added powers too.
		if (scalar != 1f)
		{
			hit.ScalePowers(scalar);
		}
	}

	public virtual string description
	{
		get
		{
			string desc = string.Empty;
			if (hitMessageAddition.components.Count > 0)
			{
				desc += "\n+" + hitMessageAddition.description;
			}

			if (scalar != 1f)
			{
				desc += "\n" + scalar + " DamageMultiplier";
			}

			return desc;
		}
	}

	Transform IDescription.transform
	{
		get
		{
			return transform;
		}
	}
}
