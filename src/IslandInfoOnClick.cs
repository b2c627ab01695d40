/*
 * On click, prints this cell and its nearest-island distance within range 2, setting debug2 only
 * for that call.
 */
using UnityEngine;

public class IslandInfoOnClick : MonoBehaviour {
	public int x,y;

	void OnMouseDown() {
		IslandPlacement.instance.debug2 = true;
		print("(" + x + "," + y + ")" + "Nearest island: " + IslandPlacement.instance.NearestIslandDistanceWithinRange(x,y,2));
		IslandPlacement.instance.debug2 = false;
	}

}
