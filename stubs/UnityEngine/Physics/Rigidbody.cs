// Stand-in for UnityEngine.Rigidbody, ForceMode and RigidbodyConstraints: a plain Euler step each fixed step, with no contact solving.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		// Radians per second, in world space.
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		// Forces of this step as accelerations, and the velocity changes of impulses, both cleared after each step.
		[NonSerialized] Vector3 _accel, _deltaV, _angAccel, _deltaW;

		float inverseMass { get { return mass > 0f ? 1f / mass : 0f; } }

		// Force and Acceleration act over the step, Impulse and VelocityChange at once; Force and Impulse are divided by the mass.
		void Accumulate(Vector3 v, ForceMode mode, ref Vector3 perSecond, ref Vector3 once)
		{
			if(mode == ForceMode.Force || mode == ForceMode.Impulse) v *= inverseMass;
			if(mode == ForceMode.Force || mode == ForceMode.Acceleration) perSecond += v;
			else once += v;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Accumulate(force, mode, ref _accel, ref _deltaV); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }

		// Inertia is taken as the mass.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Accumulate(torque, mode, ref _angAccel, ref _deltaW); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }

		// A force away from the centre of mass (the transform's position) also turns the body.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		static Vector3 Freeze(Vector3 v, RigidbodyConstraints c, RigidbodyConstraints fx, RigidbodyConstraints fy, RigidbodyConstraints fz)
		{
			if((c & fx) != 0) v.x = 0f;
			if((c & fy) != 0) v.y = 0f;
			if((c & fz) != 0) v.z = 0f;
			return v;
		}

		void FixedUpdate()
		{
			if(isKinematic) { _accel = _deltaV = _angAccel = _deltaW = Vector3.zero; return; }
			float dt = Time.deltaTime;
			Vector3 v = velocity + _deltaV + (_accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			v = Freeze(v, constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			Vector3 w = angularVelocity + _deltaW + _angAccel * dt;
			w *= Mathf.Clamp01(1f - angularDrag * dt);
			w = Freeze(w, constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			velocity = v; angularVelocity = w;
			_accel = _deltaV = _angAccel = _deltaW = Vector3.zero;
			Transform t = transform;
			t.position += v * dt;
			float speed = w.magnitude;
			if(speed > 0f) t.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * t.rotation;
		}
	}
}
