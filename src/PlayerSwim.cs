using UnityEngine;

/// <summary>
/// Tracks whether the player is in the water: swimming while the player's position is below the
/// ocean surface.
/// </summary>
public class PlayerSwim : MonoBehaviour
{
	public event System.Action<bool> swimStateChangedEvent;

	bool _inWater;
	/// <summary>
	/// Never in water yet counts as infinitely long ago.
	/// </summary>
	float _lastInWaterTime = Mathf.NegativeInfinity;

	void Update()
	{
		bool underwater = OceanMaster.IsLocUnderwater(transform.position);

		if(underwater)
		{
			_lastInWaterTime = Time.time;
		}

		inWater = underwater;
	}

	public bool inWater
	{
		get { return _inWater; }
		private set
		{
			// The event fires only on a real change.
			if(_inWater == value)
			{
				return;
			}

			_inWater = value;

			if(swimStateChangedEvent != null)
			{
				swimStateChangedEvent(_inWater);
			}
		}
	}

	/// <summary>
	/// Seconds since the player was last in the water; zero while in it.
	/// </summary>
	public float timeSinceInWater
	{
		get
		{
			if(_inWater)
			{
				return 0.0f;
			}
			return Time.time - _lastInWaterTime;
		}
	}
}
