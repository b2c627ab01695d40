using UnityEngine;

/// <summary>
/// Hides this renderer beyond hideDistance from the player, rechecking less often the further the
/// distance is from that threshold.
/// </summary>
public class HideAtDistance : MonoBehaviour {
	
	private Transform _player;
	public float maxSpeed = 10.0f;
	public float hideDistance = 500.0f;
	
	
		void DistanceCheck ()
		{
			// Until the player is found, the delay works out from the threshold itself, so the
			// next check comes after the shortest delay.
			float distance = hideDistance;
			
			if (!_player)
			{
				_player = Framework.playerTransform;
			}
			if (_player)
			{
			// Cache the distance
				distance = Vector3.Distance (_player.position, transform.position);
				
				if (distance > hideDistance)
				{
					renderer.enabled = false;
				}	
				else
				{
					renderer.enabled = true;
				}	
	
			}
			
			// Figure out the distance between the player and the object and subtract it from hideDistance.
			// Divide this value by the controllers speed. The resulting value is how long in the future you must check again.
			float checkDistance = Mathf.Abs(distance - hideDistance);
			// Example: 300 units from a 500 threshold at speed 10 gives 20 seconds; the result is
			// clamped to between 1 and 50.
			float timeDelay = checkDistance/maxSpeed;
				
			Invoke ("DistanceCheck", Mathf.Clamp(timeDelay , 1.0f, 50.0f));
		}
	
		void Start ()
		{
			// Checks on the next invoke, not inside Start.
			Invoke ("DistanceCheck", 0.0f);
		}
}
