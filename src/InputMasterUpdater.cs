using UnityEngine;

/// <summary>
/// Drives InputMaster once a frame; it lives through scene loads.
/// </summary>
public class InputMasterUpdater : MonoBehaviour
{
	void Update()
	{
		InputMaster.Poll();
	}

	void OnLevelWasLoaded(int level)
	{
		InputMaster.OnLevelLoaded();
	}
}
