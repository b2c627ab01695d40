/*
 * The configured visual-aid prefab is spawned as a child at the target's local origin. Null is
 * returned if the target or the prefab is missing, and instance must already be set by Awake.
 */
using UnityEngine;

public class ParticleMaster : MonoBehaviour
{
	public GameObject droppedItemVisualAid;

	public static ParticleMaster instance;

	void Awake()
	{
		instance = this;
	}

	public static GameObject AddVisualParticles(GameObject target)
	{
		if(!target)
			return null;

		if(instance.droppedItemVisualAid)
		{
			GameObject go = Instantiate(instance.droppedItemVisualAid) as GameObject;
			go.transform.parent = target.transform;
			go.transform.localPosition = Vector3.zero;
			return go;
		}
		return null;
	}
}
