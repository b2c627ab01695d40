/*
 * Returns a description made by joining the descriptions of all IDescription parts on the
 * referenced prefab, or null when no prefab is set.
 */
using UnityEngine;

public class PrefabReference : MonoBehaviour, IDescription
{
	public GameObject prefab;
	
	public string description
	{
		get
		{
			string description = string.Empty;
			if (prefab) 
			{
				IDescription[] interfaces = prefab.GetInterfaces<IDescription>();
				foreach (IDescription part in interfaces) 
				{ 
					description += part.description; 
				}
				return description;
			}
			return null;
		}
	}
	
	Transform IDescription.transform
	{
		get { return transform; }
	}
}
