/*
 * Builds its description by joining the descriptions of the IDescription components on immediate
 * children, in the order the lookup returns them.
 */
using UnityEngine;

public class GetDescriptionFromChildren : MonoBehaviour, IDescription {

	public string description
	{
		get
		{
			string desc = string.Empty;

			IDescription[] descriptions = gameObject.GetInterfacesInImmediateChildren<IDescription>();

			foreach(IDescription childDescription in descriptions)
			{
				// Casting to object compares references, which skips this component if the lookup
				// returns it; including it would recurse without end.
				if((object)childDescription != this)
				{
					desc += childDescription.description;
				}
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
