using UnityEngine;

/// <summary>
/// Sits on the bobber; it is FishingMaster's current fish catcher while it exists.
/// </summary>
public class FishCatcher : MonoBehaviour
{
	void Start()
	{
		FishingMaster.instance.currentFishCatcher = this;
	}

	void OnDestroy()
	{
		if(FishingMaster.instance && FishingMaster.instance.currentFishCatcher == this)
		{
			FishingMaster.instance.currentFishCatcher = null;
		}
	}
}
