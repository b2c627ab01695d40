/*
 * Lets the player interact with a boat in three ways: an upside-down boat is rotated upright, a
 * player in the water or on a non-terrain floor is moved aboard, and a player standing on terrain
 * pushes it. OnInteract chooses the case from the model's orientation, the player's swim state and
 * the floor under the player, and the flip and push act on the nearest ancestor Rigidbody.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoatInteractionModel : MonoBehaviour
{
	public Transform teleportLoc;
	public float pushForce = 500.0f;
	
	private float flipSpeed = 2.0f;
	private bool _isFlipping;

	public void OnInteract()
	{
		// A negative up.y means the model's up axis points below the horizon.
		if(transform.up.y<0) //model is upside down
		{
			//flip the boat
			Rigidbody colRigid = transform.GetComponentInAncestors<Rigidbody>();
			// _isFlipping prevents a second flip coroutine from starting while one is running.
			if(colRigid && !_isFlipping)
			{
				StartCoroutine(FlipCoroutine(colRigid));
			}
		}
		else
		{
			PlayerSwim swim = Framework.playerTransform.GetComponent<PlayerSwim>();
			if(swim && swim.inWater) //we interacted in the water
			{
				if(teleportLoc)
				{
					BoardBoat();
				}
			}
			else
			{
				//get the transform the player is standing on
				Transform floorTransform = Framework.playerMovement.floorTransform;

				// Standing on the boat itself or its parent does nothing, and so does a null
				// floor.
				if(floorTransform != null && floorTransform != transform && floorTransform != transform.parent)
				{
					Terrain terrain = floorTransform.gameObject.GetComponent<Terrain>();

					if(terrain)
					{
					    PushBoat();
					}
					else
					{
						if(teleportLoc)
						{
						   	BoardBoat();
						}
					}
				}
			}
		}

	}
    
	private void PushBoat()
	{
		Transform playerTransform = Framework.playerTransform;
		Rigidbody colRigid = transform.GetComponentInAncestors<Rigidbody>();
		if(colRigid)
		{
			// Applying the force at the player's position rather than the centre also spins the
			// boat when it is pushed off-centre.
			colRigid.AddForceAtPosition(Framework.mainCamera.transform.forward * pushForce, playerTransform.position);
		}
	}
    
    private void BoardBoat()
    {
        CharacterController controller = Player.instance.GetComponent<CharacterController>();
		controller.detectCollisions = false;
        Player.instance.transform.position = teleportLoc.position;
    }

	private IEnumerator FlipCoroutine(Rigidbody rigid)
	{
		_isFlipping = true;
		// Kinematic during the flip so physics does not fight the scripted rotation; it is
		// restored at the end.
		rigid.isKinematic = true;
		Transform targetTransform = rigid.transform;
		Quaternion initialRot = targetTransform.rotation;
		Quaternion targetRot = Quaternion.LookRotation(Vector3.forward);

		float t=0F;
		while (t<1)
		{
			// With flipSpeed 2, t reaches 1 after about half a second; Slerp clamps any overshoot
			// past 1.
			t += Time.deltaTime*flipSpeed;
			targetTransform.rotation = Quaternion.Slerp(initialRot,targetRot,t);
			yield return new WaitForFixedUpdate();
		}
		rigid.isKinematic = false;
		_isFlipping = false;
	}
}
