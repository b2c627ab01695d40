using UnityEngine;

/// <summary>
/// Sits on the bobber that a HandheldFishingPole casts. While the bobber is in the water and bait is
/// equipped, a fish chosen by FishingMaster bites after a random wait and stays on the hook for its
/// bite duration. Catch, called when the line is reeled in, lands the fish only during a bite.
/// </summary>
public class FishCatcher : MonoBehaviour
{
	public float minBiteWait = 5f;
	public float maxBiteWait = 20f;
	/// <summary>
	/// The bobber counts as in the water while the point this far below it is under the surface.
	/// </summary>
	public float waterCheckOffset = 0.2f;
	/// <summary>
	/// Impulse pulling the bobber down when a fish bites, if it has a rigidbody.
	/// </summary>
	public float biteTug = 2f;
	public AudioClip biteSound;

	CatchableFishNode _bitingFish;
	bool _waiting;
	float _biteTime;
	float _biteEndTime;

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

	void Update()
	{
		// Out of the water or without bait nothing bites, and the wait starts over.
		if(!FishingMaster.instance.currentBait || !OceanMaster.IsLocUnderwater(transform.position - Vector3.up * waterCheckOffset))
		{
			ResetBite();
			return;
		}

		if(_bitingFish)
		{
			// The fish gets away when its bite ends before the line is reeled in.
			if(Time.time >= _biteEndTime)
			{
				ResetBite();
			}
			return;
		}

		if(!_waiting)
		{
			_waiting = true;
			_biteTime = Time.time + Random.Range(minBiteWait, maxBiteWait);
		}
		else if(Time.time >= _biteTime)
		{
			Bite();
		}
	}

	void Bite()
	{
		_bitingFish = FishingMaster.instance.ChooseFish();
		if(!_bitingFish)
		{
			ResetBite();
			return;
		}

		_biteEndTime = Time.time + _bitingFish.biteDuration;

		if(biteSound)
		{
			SoundMaster.PlayAtLoc(biteSound, transform.position);
		}
		if(rigidbody)
		{
			rigidbody.AddForce(Vector3.down * biteTug, ForceMode.Impulse);
		}
	}

	void ResetBite()
	{
		_bitingFish = null;
		_waiting = false;
	}

	/// <summary>
	/// Reels in. During a bite the fish's item goes to the inventory and one bait is used up;
	/// otherwise nothing is caught. Either way the wait for the next bite starts over.
	/// </summary>
	public void Catch()
	{
		CatchableFishNode fish = _bitingFish;
		ResetBite();

		if(!fish)
		{
			return;
		}

		Item item = (Instantiate(fish.itemPrefab) as GameObject).GetComponent<Item>();
		Inventory.instance.AddItem(item);
		GUIMaster.ShowInfoText(item.title + " caught");

		Item bait = FishingMaster.instance.currentBait;
		if(bait)
		{
			Inventory.instance.RemoveItem(bait, 1);
		}
	}

	public bool isBiting
	{
		get { return _bitingFish; }
	}
}
