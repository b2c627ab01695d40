/*
 * Thrown item model: holding the main action draws the hand back, and releasing it launches an
 * instance of the prefab with force scaled by how long it was held, then removes one from the
 * stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HandheldThrowable : HandheldModel 
{	
	public GameObject prefab;
	public Vector3 throwPos;
	public float maxThrowForce = 1000;
	public float minThrowForce = 100;
	public float drawbackTime = 1.0f;
	
	private float _startDrawbackTime;
	
	public override void OnAction1Down()
	{
		_handGhettoAnimator.Move(throwPos, drawbackTime);
		_startDrawbackTime = Time.time;
	}

	public override void OnAction1Up()
	{
		float time = Time.time - _startDrawbackTime;
		// Lerp clamps the fraction: with the defaults, 0.5 seconds held gives 550 and anything
		// over 1 second gives 1000.
		float force = Mathf.Lerp(minThrowForce, maxThrowForce, time / drawbackTime);
		if (transform && prefab)
		{
			GameObject go = (GameObject)VirtualPosition.InstantiateGlobal(prefab, transform.position, Framework.mainCamera.transform.rotation);
			go.SetActive(true);
			
			foreach (IHitMessageSource source in go.GetInterfacesInChildrenRecursively<IHitMessageSource>()) {
				// Hits from the thrown object are credited to the player.
				source.hitMessage.transform = Player.instance.transform;
			}
			
			go.rigidbody.AddForce(go.transform.forward * force);
		}
		
		// With more left, the hand replays activation, which registers the inputs again when it
		// completes.
		if (item.stackSize > 1) {
			UnregisterInputs();
			PlayActivationAnimation();
		}
		
		Inventory.instance.RemoveItem(item, 1);
	}

	public override void ModifyHitMessages(IEnumerable<HitMessageComponent> components)
	{
		Debug.LogError("Tried to modify hit messages on a throwable (currently only potions): " + transform.name);
	}
}
