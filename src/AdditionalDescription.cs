/*
 * Supplies an extra description line: desc with a leading newline, or an empty string when desc is
 * null or empty, so it can be appended directly.
 */
using UnityEngine;

public class AdditionalDescription : MonoBehaviour, IDescription
{
	public string desc;

	public string description
	{
		get
		{
			if(desc != null && desc.Length > 0)
			{
				return "\n" + desc;
			}
			else
			{
				return string.Empty;
			}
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
