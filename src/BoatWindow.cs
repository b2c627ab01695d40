/*
 * Publishes the last-awakened instance statically, so other code can reach its item container.
 */
using UnityEngine;

public class BoatWindow : MonoBehaviour {
	public ItemContainer itemContainer;
	public static BoatWindow instance;

	void Awake () {
		instance = this;
	}
}
