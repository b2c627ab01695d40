using UnityEngine;


// Replaces the game object with a prefab of your choice.
public class ReplacePrefab : MonoBehaviour {

	public Transform original;
	public GameObject replacementPrefab;

	// True if you want to keep the same parent object for the replacement. False otherwise.
	public bool sameParent = false;

	public GameObject Replace()
	{
        print("replacing");
        // Read the pose and parent before the original is destroyed.
        Transform parent = original.parent;
		Vector3 pos = original.position;
		Quaternion rot = original.rotation;
		
		Destroy (original.gameObject);

		// Without sameParent the replacement is created at the scene root.
		GameObject replacement = Instantiate(replacementPrefab, pos, rot) as GameObject;
		if(sameParent)
		{
			replacement.transform.parent = parent;
		}
		return replacement;
	}
}
