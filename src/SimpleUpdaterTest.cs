/*
 * Each GUI pass runs an empty loop of forty iterations and draws nothing.
 */
using UnityEngine;

public class SimpleUpdaterTest : MonoBehaviour {

	void OnGUI()
	{
		for (int i = 0; i < 40; ++i)
		{
		}
	}
}
