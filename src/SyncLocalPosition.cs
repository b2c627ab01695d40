/*
 * Each frame this object takes the target's local position; the target defaults to the parent, and
 * the script disables itself when there is neither.
 */
using UnityEngine;



public class SyncLocalPosition : MonoBehaviour
{
	public Transform target;

	void Start()
	{
		if(!target)
		{
			if(transform.parent)
			{
				target = transform.parent;
			}
			else
			{
				Debug.LogError("SyncLocalPosition on " + name + " does not have a target. Disabling script");
				enabled = false;
			}
		}
	}

	void Update()
	{
		transform.localPosition = target.localPosition;
	}

}
