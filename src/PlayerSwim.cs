using UnityEngine;

/// <summary>
/// Tracks whether the player is in the water: swimming while the player's position is below the
/// ocean surface. The water holds a swimmer up, floatDepth under the surface.
/// </summary>
public class PlayerSwim : MonoBehaviour
{
	public event System.Action<bool> swimStateChangedEvent;

	public float floatDepth = 0.5f;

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
			Float();
		}

		inWater = underwater;
	}

	/// <summary>
	/// Below the floating depth the player is lifted back to it and stops falling.
	/// </summary>
	void Float()
	{
		Vector3 pos = transform.position;
		float floatHeight = OceanMaster.HeightAtGlobalLoc(pos) - floatDepth;
		if(pos.y < floatHeight)
		{
			transform.position = new Vector3(pos.x, floatHeight, pos.z);
			CharacterMotor motor = GetComponent<CharacterMotor>();
			if(motor && motor.movement.velocity.y < 0.0f)
			{
				motor.movement.velocity.y = 0.0f;
			}
		}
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
