using UnityEngine;

/// <summary>
/// A fishing rod held in the main hand; it is FishingMaster's current pole while held. Fire1 casts
/// the bobber from the tip, baited with the equipped item of baitID if there is one, and Fire1
/// again reels it in through the bobber's FishCatcher.
/// </summary>
public class HandheldFishingPole : HandheldModel
{
	public GameObject bobberPrefab;
	public Transform tip;
	public float castForce = 300;
	public int baitID;

	GameObject _bobber;

	public override void OnActivated()
	{
		base.OnActivated();
		FishingMaster.instance.currentPole = item;
	}

	public override void OnDeactivated()
	{
		base.OnDeactivated();
		ReelIn();
		FishingMaster.instance.currentPole = null;
	}

	public override void OnAction1Down()
	{
		if(_bobber)
		{
			ReelIn();
		}
		else
		{
			Cast();
		}
	}

	void Cast()
	{
		FishingMaster.instance.currentBait = Inventory.instance.activeItemContainer.GetItemWithID(baitID);

		_bobber = VirtualPosition.InstantiateGlobal(bobberPrefab, tip.position, Framework.mainCamera.transform.rotation);
		// The line runs from the tip to the bobber, and pulls the bobber back when it drifts too far.
		_bobber.GetComponent<TetherToTransform>().targetTransform = tip;
		_bobber.GetComponent<LineRendererUpdater>().firstEnd = tip;
		_bobber.rigidbody.AddForce(_bobber.transform.forward * castForce);
	}

	void ReelIn()
	{
		if(_bobber)
		{
			_bobber.GetComponent<FishCatcher>().Catch();
			Destroy(_bobber);
			_bobber = null;
		}
	}
}
