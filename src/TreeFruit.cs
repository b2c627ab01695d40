/*
 * Fruit that plays a sound on landing, gets particles once, and then stops moving.
 */
using UnityEngine;

public class TreeFruit : MonoBehaviour
{
	public AudioClip landSound;

	private bool _haveParticles;
	
	void OnCollisionEnter(Collision c)
	{
		audio.PlayOneShot(landSound);

		if(!_haveParticles)
		{
			_haveParticles = true;
			ParticleMaster.AddVisualParticles(gameObject);
		}


		// A trigger collider no longer produces collision events.
		collider.isTrigger = true;
		if(rigidbody)
			rigidbody.isKinematic = true;

	}
}
