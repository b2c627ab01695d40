using UnityEngine;
using System.Collections;

public class CastCollider : MonoBehaviour {
	/** Attribtutes **/
	public bool disableOnHit;
	public float radius;
	public float duration;
	public LayerMaskType layerMaskType;
	public Vector3 offset;

	/** Privates **/
	bool _colliderEnabled;
	Vector3 _lastPos;
	System.Action<RaycastHit> _callback;

	int _layermask;

	/**Public Methods**/
	public void EnableCollider(){
		// Resetting here keeps the first sweep from spanning the distance moved while disabled.
		_lastPos = colliderPosition;
		_colliderEnabled = true;

		// A duration of zero or less keeps the collider on until a hit with disableOnHit or an
		// explicit DisableCollider.
		if(duration > 0f) {
			// Restarted by name, so an earlier window's timer cannot end this one early.
			StopCoroutine("DurationCoroutine");
			StartCoroutine("DurationCoroutine");
		}
	}

	public void EnableCollider(System.Action<RaycastHit> callback) {
		_callback = callback;
		EnableCollider();
	}

	public void DisableCollider(){
		_colliderEnabled = false;
		_callback = null;
	}

	void Start() {
		// Read once, so changing layerMaskType after Start has no effect.
		_layermask = LayerMaskMaster.GetMask(layerMaskType);
		_lastPos = transform.position;
	}

	void Update() {
		if(!_colliderEnabled) {
			return;
		}

		//if we don't do this it's just going to get the last hit with our raycast and stay colliding until
		//next update, and probably hit hundreds of times
		//this isnt good for things like instantiating a particle effect or whatever when you collide, would
		//get instantiated too many times
		Vector3 movement = colliderPosition - _lastPos;
		RaycastHit hit = new RaycastHit();
		float magnitude = movement.magnitude;
		// No movement means no cast this frame, so a stationary collider never reports a hit.
		if(magnitude > 0) {
			// Zero radius sweeps a thin ray; any other radius sweeps a sphere along the same
			// segment.
			if(radius == 0f) {
				if(Physics.Raycast(_lastPos, movement, out hit, magnitude, _layermask)) {
					SendHitMessage(hit);
				}
			}
			else {
				if(Physics.SphereCast(_lastPos, radius, movement, out hit, magnitude, _layermask)) {
					SendHitMessage(hit);
				}
			}
		}
		// Always advanced, hit or not, so each frame checks only the new segment.
		_lastPos = colliderPosition;
	}



	void OnDrawGizmosSelected() {
		if(radius > 0f) {
			Gizmos.DrawWireSphere(colliderPosition, radius);
		}
		else {
			Gizmos.color = Color.magenta;
			Gizmos.DrawSphere(colliderPosition, 0.02f);
		}
	}

	void SendHitMessage(RaycastHit hit) {
		if(_callback == null) {
			// Without a callback the hit goes to every component on this object as
			// OnCastCollision.
			SendMessage("OnCastCollision", hit);
		}
		else {
			_callback(hit);
			// A callback is one-shot; later hits fall back to SendMessage unless a new callback is
			// given.
			_callback = null;
		}
		if(disableOnHit) {
			DisableCollider();
		}
	}

	IEnumerator DurationCoroutine() {
		float timeStarted = Time.time;
		// Ends early if the collider was disabled meanwhile, but still calls DisableCollider; a
		// later EnableCollider stops this one and starts its own.
		while(_colliderEnabled && Time.time - timeStarted < duration) {
			yield return null;
		}
		DisableCollider();
	}

    /**Properties**/
    public Vector3 colliderPosition {
    	get {
    		return transform.TransformPoint(offset);
    	}
    }
}
