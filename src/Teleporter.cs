/*
 * On interaction, moves the player's transform to target's position when a target is set.
 */
using UnityEngine;


public class Teleporter : MonoBehaviour {

	public Transform target;

	public void OnInteract()
	{
		if(target)
		{
			Framework.playerTransform.position = target.position;
        }
    }
}
