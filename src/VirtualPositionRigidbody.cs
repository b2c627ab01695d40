using UnityEngine;
using System.Collections;

/// <summary>
/// A component to allow a rigidbody to be repositioned by VirtualPosition.
/// This prevents the bug where rigidbodies jump violently when repositioning occurs.
/// 
/// Known issue: Child rigidbodies (i.e. a rigidbody with a parent containing a rigidbody)
/// are not handled properly. This is due to the fact that rigidbodies assume their relative
/// positions are constant. That is, they do not check whether or not their parents
/// will reposition, thus perturbing their positions. To avoid this, ensure the child
/// rigidbody object is set to the root-level of the scene.
/// </summary>	
public class VirtualPositionRigidbody : MonoBehaviour {
	public bool makeChildOfVPMaster = false;
	private bool _kinematicBeforeMove;

	private void Start() {
		// Subscribes in Start rather than Awake so VirtualPosition.instance exists; OnDestroy
		// unsubscribes only while the instance is still alive.
		VirtualPosition.instance.beforeRepositionEvent += BeforeReposition;
		if ( makeChildOfVPMaster ) {
			transform.parent = VirtualPosition.instance.transform;			
		}
	}

	private void OnDestroy() {
		if ( VirtualPosition.instance ) {
			VirtualPosition.instance.beforeRepositionEvent -= BeforeReposition;
		}
	}

	/// <summary>
	/// Called before each reposition; the body is frozen as kinematic so the origin shift moves it
	/// without the physics step treating the jump as velocity.
	/// </summary>
	private void BeforeReposition() {
		// Set the rigidbody kinematic temporarily to avoid physics simulation
		// blowups
		if ( rigidbody ) {
			// The prior kinematic state is remembered so bodies that were already kinematic stay
			// that way after the restore.
			_kinematicBeforeMove = rigidbody.isKinematic;
			rigidbody.isKinematic = true;
			StartCoroutine( DisableKinematics() );
		}
	}

	/// <summary>
	/// Waits one fixed physics step before restoring, so the teleport is applied while the body is
	/// still kinematic.
	/// </summary>
	private IEnumerator DisableKinematics() {
		// Wait for a physics update to leave kinematics on for at least
		// one frame.
		yield return new WaitForFixedUpdate();
		if ( rigidbody ) {
			rigidbody.isKinematic = _kinematicBeforeMove;
		}
	}
}
