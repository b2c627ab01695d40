using UnityEngine;

public class RelayCollisionMessage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision other)
	{
		// A root object has no parent, so nothing is relayed.
		if (transform.parent)
		{
			transform.parent.SendMessageUpwards("OnCollisionEnter", other);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (transform.parent)
		{
			// Trigger hits are forwarded under the collision message name, so receivers get a
			// Collider here instead of a Collision.
			transform.parent.SendMessageUpwards("OnCollisionEnter", other);
		}
		
	}
}
