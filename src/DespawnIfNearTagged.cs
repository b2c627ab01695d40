/*
 * At start, destroys this GameObject if any other collider within radius of its position has
 * compareTag, and prints that collider's name.
 */
using UnityEngine;

public class DespawnIfNearTagged : MonoBehaviour {

	public string compareTag;

	public float radius = 10;

	// Use this for initialization
	void Start () 
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, radius);

		foreach(Collider collider in colliders)
		{
			if(collider.gameObject != gameObject && collider.CompareTag(compareTag))
			{
				print("collided with " + collider.name);

				// Destroy takes effect at the end of the frame, so the loop continues and later
				// matches are also printed.
				Destroy(gameObject);
			}
		}

	}
}
