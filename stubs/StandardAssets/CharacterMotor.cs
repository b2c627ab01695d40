// Stand-in for the Standard Assets script CharacterMotor: walks, falls and jumps through the object's CharacterController from the input fields,
// and moves and turns with the platform (a collider other than the terrain) that it stands on.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
	// Top speeds forwards, sideways and backwards; speeds in between follow an ellipse.
	public float maxForwardSpeed = 10f;
	public float maxSidewaysSpeed = 10f;
	public float maxBackwardsSpeed = 10f;
	// How fast the horizontal velocity may change, on the ground and in the air.
	public float maxGroundAcceleration = 30f;
	public float maxAirAcceleration = 20f;
	public float gravity = 10f;
	public float maxFallSpeed = 20f;
	[NonSerialized] public CollisionFlags collisionFlags;
	// The current velocity; game code may add to it (a dodge), the motor then eases it back to the input's.
	[NonSerialized] public Vector3 velocity;
}

[Serializable]
public class CharacterMotorJumping
{
	public bool enabled = true;
	// Height reached by a tap of the jump button, and the extra height when it is held.
	public float baseHeight = 1f;
	public float extraHeight = 4.1f;
	[NonSerialized] public bool jumping;
	[NonSerialized] public bool holdingJumpButton;
	[NonSerialized] public float lastStartTime;
	[NonSerialized] public float lastButtonDownTime = -100f;
	[NonSerialized] public Vector3 jumpDir = Vector3.up;
}

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
	public bool useFixedUpdate = true;
	// Set by an input script each frame: the wanted world direction (length up to 1) and whether jump is held.
	[NonSerialized] public Vector3 inputMoveDirection = Vector3.zero;
	[NonSerialized] public bool inputJump;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	[NonSerialized] public bool grounded = true;

	[NonSerialized] CharacterController _controller;
	// The moving platform it stands on (a collider that is not the terrain), and where on it and how it was turned at the last step.
	[NonSerialized] Transform _platform;
	[NonSerialized] Vector3 _platformPoint;
	[NonSerialized] Quaternion _platformRotation;

	void Awake() { _controller = GetComponent<CharacterController>(); }

	void Update() { if(!useFixedUpdate) Step(); }
	void FixedUpdate() { if(useFixedUpdate) Step(); }

	// Vertical speed that rises to the given height against the motor's gravity.
	float JumpSpeed(float height) { return Mathf.Sqrt(2f * height * movement.gravity); }

	// The input direction scaled to the top speed in that direction (ellipse through the forward, sideways and backward speeds).
	Vector3 DesiredVelocity()
	{
		if(!canControl) return Vector3.zero;
		Vector3 local = transform.InverseTransformDirection(inputMoveDirection);
		local.y = 0f;
		float len = Mathf.Min(1f, local.magnitude);
		if(len < 1e-5f) return Vector3.zero;
		Vector3 d = local.normalized;
		float sx = movement.maxSidewaysSpeed, sz = d.z > 0f ? movement.maxForwardSpeed : movement.maxBackwardsSpeed;
		float a = sx > 0f ? d.x / sx : (Mathf.Abs(d.x) > 1e-5f ? float.PositiveInfinity : 0f);
		float b = sz > 0f ? d.z / sz : (Mathf.Abs(d.z) > 1e-5f ? float.PositiveInfinity : 0f);
		float q = a * a + b * b;
		float speed = q > 0f && !float.IsInfinity(q) ? 1f / Mathf.Sqrt(q) : 0f;
		Vector3 world = transform.TransformDirection(d);
		world.y = 0f;
		return world.normalized * speed * len;
	}

	void Step()
	{
		if(_controller == null) _controller = GetComponent<CharacterController>();
		if(_controller == null) return;
		float dt = Time.deltaTime;
		Vector3 v = movement.velocity;

		// On a platform it moves with it, and turns with its turn about the vertical.
		if(_platform != null)
		{
			transform.position = _platform.TransformPoint(_platformPoint);
			transform.Rotate(0f, (_platform.rotation * Quaternion.Inverse(_platformRotation)).eulerAngles.y, 0f);
		}

		// Horizontal: move towards the wanted velocity, limited by the acceleration.
		Vector3 hv = new Vector3(v.x, 0f, v.z), change = DesiredVelocity() - hv;
		float maxChange = (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt;
		if(change.magnitude > maxChange) change = change.normalized * maxChange;
		hv += change;
		v.x = hv.x; v.z = hv.z;

		// Jump button: a fresh press is remembered for a moment so a press just before landing still jumps.
		if(inputJump && !jumping.holdingJumpButton) jumping.lastButtonDownTime = Time.time;
		jumping.holdingJumpButton = inputJump;

		// Vertical: keep pressing onto the ground, or fall; holding jump early in a jump cancels gravity to add the extra height.
		if(grounded) v.y = Mathf.Min(0f, v.y) - movement.gravity * dt;
		else
		{
			bool rising = jumping.jumping && jumping.holdingJumpButton && Time.time < jumping.lastStartTime + jumping.extraHeight / JumpSpeed(jumping.baseHeight);
			if(!rising) v.y -= movement.gravity * dt;
			v.y = Mathf.Max(v.y, -movement.maxFallSpeed);
		}
		if(grounded && canControl && jumping.enabled && Time.time - jumping.lastButtonDownTime < 0.2f)
		{
			v.y = JumpSpeed(jumping.baseHeight);
			jumping.jumping = true;
			jumping.lastStartTime = Time.time;
			jumping.lastButtonDownTime = -100f;
			grounded = false;
		}

		// While grounded it also pushes down by a step, so walking downhill keeps it on the ground.
		Vector3 offset = v * dt;
		float pushDown = grounded && _controller.enabled ? Mathf.Max(_controller.stepOffset, new Vector3(offset.x, 0f, offset.z).magnitude) : 0f;
		movement.collisionFlags = _controller.Move(offset - pushDown * Vector3.up);
		if(pushDown > 0f && !_controller.isGrounded) transform.position += pushDown * Vector3.up;
		bool wasJumpingUp = jumping.jumping && v.y > 0f;
		grounded = _controller.isGrounded && !wasJumpingUp;
		if(grounded) { v.y = 0f; jumping.jumping = false; }
		movement.velocity = v;
		_platform = grounded && _controller.ground != null ? _controller.ground.transform : null;
		if(_platform != null) { _platformPoint = _platform.InverseTransformPoint(transform.position); _platformRotation = _platform.rotation; }
	}
}
