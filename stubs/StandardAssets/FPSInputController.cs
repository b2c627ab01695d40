// Stand-in for the Standard Assets script FPSInputController: feeds the Horizontal/Vertical axes and the Jump button to the CharacterMotor.
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
public class FPSInputController : MonoBehaviour
{
	[NonSerialized] CharacterMotor _motor;

	void Awake() { _motor = GetComponent<CharacterMotor>(); }

	void Update()
	{
		if(_motor == null) _motor = GetComponent<CharacterMotor>();
		if(_motor == null) return;
		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		float length = Mathf.Min(1f, direction.magnitude);
		direction = direction.normalized * length * length;
		_motor.inputMoveDirection = transform.rotation * direction;
		_motor.inputJump = Input.GetButton("Jump");
	}
}
