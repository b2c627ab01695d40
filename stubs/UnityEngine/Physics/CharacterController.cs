// Stand-in for UnityEngine.CharacterController and CollisionFlags: a capsule moved by Move that stops at the surface of the terrain under it,
// or on the top of another solid collider that it comes down on (a deck, a crate), and that sends OnTriggerEnter and OnTriggerExit when its
// move takes it into or out of a trigger collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public bool detectCollisions { get; set; } = true;

		[NonSerialized] bool _grounded;
		[NonSerialized] Vector3 _velocity;
		[NonSerialized] CollisionFlags _flags;
		[NonSerialized] float _fallSpeed;
		[NonSerialized] List<Collider> _triggers = new List<Collider>();
		// The collider it stands on after the last move, null on the terrain or in the air (CharacterMotor's moving platforms).
		[NonSerialized] internal Collider ground;

		public bool isGrounded { get { return _grounded; } }
		public Vector3 velocity { get { return _velocity; } }
		public CollisionFlags collisionFlags { get { return _flags; } }

		internal override bool LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = radius * 2f;
			s = new Vector3(d, Math.Max(height, d), d);
			return true;
		}

		// Moves the transform by motion; if the bottom of the capsule would end below the terrain under it, it is put on the surface and is grounded.
		public CollisionFlags Move(Vector3 motion)
		{
			if(!enabled || gameObject == null || !gameObject.activeInHierarchy) return CollisionFlags.None;
			Transform t = transform;
			Vector3 s = t.lossyScale;
			float halfHeight = Math.Max(height * Math.Abs(s.y), radius * 2f * Math.Max(Math.Abs(s.x), Math.Abs(s.z))) * 0.5f;
			Vector3 start = t.position;
			Vector3 bodyCenter = t.TransformPoint(center) + motion;
			float bottom = bodyCenter.y - halfHeight;
			_flags = CollisionFlags.None;
			_grounded = false;
			Terrain terrain = Terrain.Under(bodyCenter);
			float surface = terrain != null ? terrain.transform.position.y + terrain.SampleHeight(bodyCenter) : float.NegativeInfinity;
			ground = null;
			// A collider's top counts where the capsule's centre is over its bounds and its bottom was no more than a step below that top.
			foreach(Collider c in FindObjectsOfType<Collider>())
			{
				Bounds b;
				if(c.isTrigger || !c.enabled || c is TerrainCollider || c.transform.IsChildOf(t) || !c.WorldBox(out b)) continue;
				if(bodyCenter.x < b.min.x || bodyCenter.x > b.max.x || bodyCenter.z < b.min.z || bodyCenter.z > b.max.z) continue;
				if(b.max.y > surface && bottom - motion.y >= b.max.y - stepOffset) { surface = b.max.y; ground = c; }
			}
			if(bottom <= surface + 1e-4f)
			{
				motion.y += surface - bottom;
				_grounded = true;
				_flags = CollisionFlags.Below;
			}
			else ground = null;
			t.position = start + motion;
			_velocity = Time.deltaTime > 0f ? (t.position - start) / Time.deltaTime : Vector3.zero;
			UpdateTriggers();
			return _flags;
		}

		// The trigger and this controller each get the message, with the other's collider.
		void UpdateTriggers()
		{
			Bounds me = bounds;
			var inside = Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger && c.enabled && c.bounds.Intersects(me)).ToList();
			foreach(var c in inside.Except(_triggers))
			{
				c.SendMessage("OnTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
			}
			foreach(var c in _triggers.Except(inside).Where(c => c))
			{
				c.SendMessage("OnTriggerExit", this, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnTriggerExit", c, SendMessageOptions.DontRequireReceiver);
			}
			_triggers = inside;
		}

		// Moves at speed (units per second, y ignored) with gravity added; returns whether it is grounded.
		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			_fallSpeed = _grounded ? Physics.gravity.y * dt : _fallSpeed + Physics.gravity.y * dt;
			Move(new Vector3(speed.x, _fallSpeed, speed.z) * dt);
			return _grounded;
		}
	}
}
