/*
 * While the Sprint button is held, raises the character motor's forward, sideways and backward
 * speed caps by speedIncrease, and logs both press and release.
 */
using UnityEngine;

public class Sprint : MonoBehaviour {
	
	CharacterMotorMovement _movement;
	public float speedIncrease = 40f;
	
	// Use this for initialization
	void Start () {
	
		_movement = GetComponent<CharacterMotor>().movement;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetButtonDown("Sprint"))
		{
			print("sprint button pressed");
			SetSprintState(true);
		}
		else if (Input.GetButtonUp("Sprint"))
		{
			print("sprint button released");
			SetSprintState(false);
		}
	
	}
	
	void SetSprintState(bool state)
	{
		// For example, with an increase of 40, a forward cap of 10 becomes 50 on press and returns
		// to 10 on release.
		float change = (state) ? speedIncrease : -speedIncrease;
		
		_movement.maxForwardSpeed += change;
		_movement.maxSidewaysSpeed += change;
		_movement.maxBackwardsSpeed += change;	
	}
}
