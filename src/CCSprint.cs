/*
 * While the Sprint button is held, raises the character motor's forward, sideways and backward
 * speed caps by speedIncrease, and removes the same amount when the button is released.
 */
using UnityEngine;

	public class CCSprint : MonoBehaviour {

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
				SetSprintState(true);
			}
			else if (Input.GetButtonUp("Sprint"))
			{
				SetSprintState(false);
			}
		
		}
		
		void SetSprintState(bool state)
		{
			// A release subtracts exactly what a press added, so the caps return to their earlier
			// values.
			float change = (state) ? speedIncrease : -speedIncrease;
			
			_movement.maxForwardSpeed += change;
			_movement.maxSidewaysSpeed += change;
			_movement.maxBackwardsSpeed += change;	
		}
	}
