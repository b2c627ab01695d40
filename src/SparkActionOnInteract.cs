/*
 * Hooks SparkAction directly to the interact event of a WorldInteractable, taken from the field or
 * from this GameObject, and logs an error when neither provides one.
 */
using UnityEngine;

public class SparkActionOnInteract : ActionSparker 
{
	public WorldInteractable worldInteractableScript;

	protected override void Start()
	{
		base.Start();

		if(!worldInteractableScript)
		{
			worldInteractableScript = GetComponent<WorldInteractable>();
		}

		if(worldInteractableScript)
		{
			worldInteractableScript.interactEvent += SparkAction;
		}
		else
		{
			Debug.LogError(name + " needs world interactable reference or attached on same gameobject",this);
		}

	}


}
