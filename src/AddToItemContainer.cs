/*
 * On start, adds this object's Item to target. When target is unassigned, it uses the
 * ItemContainer on the parent, and it does nothing if neither exists.
 */
using UnityEngine;

public class AddToItemContainer : MonoBehaviour
{

	public ItemContainer target;


	void Start ()
	{
		if (!target && transform.parent) {
			target = transform.parent.GetComponent <ItemContainer> ();
		}

		if (target) {
			Item item = GetComponent <Item> ();
			if (item) {
				target.AddItem (item);
			}
		}
	}
}
