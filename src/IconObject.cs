using UnityEngine;

/// <summary>
/// Something shown in the GUI by an icon and a title.
/// </summary>
public class IconObject : MonoBehaviour
{
	public Texture icon;
	public string title;
}
