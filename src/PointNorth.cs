/*
 * Turns this object's local yaw toward the negative of the player's yaw, like a compass needle,
 * using a velocity that grows in the shorter turning direction and is multiplied by dampening
 * every frame.
 */
using UnityEngine;

public class PointNorth : MonoBehaviour {

	private float targetAngle;
	private float velocity;
	public float rotationSpeed = 1;
	public float dampening = 1;
	
	void Update()
	{
		float targetAngle = -Player.instance.transform.eulerAngles.y;
		float currentAngle = transform.localEulerAngles.y;
		
		float shortestRotDir = ShortestRotDirection(currentAngle, targetAngle);
		
		// Only the sign of the shortest rotation is used, so the acceleration always has the same
		// size; with dampening at 1 no velocity is lost between frames.
		velocity += shortestRotDir * Time.deltaTime * rotationSpeed;
		velocity *= dampening;
		
		transform.localEulerAngles = new Vector3(0, currentAngle+velocity, 0);
	}
	
	float ShortestRot(float from, float to)
	{
		// Negative angles are shifted up by 360 so that both inputs are compared in the same
		// range.
		if (from < 0) { from += 360; }
		if (to < 0) { to += 360; }
		
		if (from == to || (from == 0 && to == 360) || (from == 360 && to == 0)) {return 0;}
		
		// Example: from 350 to 10 gives count1 20 and count2 340, so the result is +20.
		float count1 = 360 - from + to; //Counting up ->
		float count2 = from - to; //Counting down <-
		if (from < to)
		{
			if (to > 0)
			{
				count1 = to - from;
				count2 = 360 - to + from;
			}
			else
			{
				count1 = 360 - to + from;
				count2 = to - from;
			}
		}
		
		if (count1 <= count2) { return count1; }
		else { return count2 * -1; }
	}
	
	float ShortestRotDirection(float from, float to)
	{
		if (ShortestRot(from, to) >= 0) { return 1; }
		else { return -1; } 
	}
}
