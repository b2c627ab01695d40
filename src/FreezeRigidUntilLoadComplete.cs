using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FreezeRigidUntilLoadComplete : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		// While a save is loading the body is held kinematic so it cannot fall before the world is
		// restored.
		if(SaveMaster.isLoading)
		{
			SaveMaster.instance.loadCompleteEvent += OnLoadComplete;
			
			rigidbody.isKinematic = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	private void OnLoadComplete()
	{
		// Unsubscribes first so the handler runs only once.
		SaveMaster.instance.loadCompleteEvent -= OnLoadComplete;
		
		rigidbody.isKinematic = false;
	}
}
