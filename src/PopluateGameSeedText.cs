/*
 * Sets this object's GUI text to the current game seed once, at start.
 */
using UnityEngine;

public class PopluateGameSeedText : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GUIObject gui = GetComponent<GUIObject>();
		gui.text.text = "Seed: " + SaveMaster.instance.gameSeed;
	}
}
