using UnityEngine;

public class MouseInteractionTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTarget(){
		print("targeted");
		// Reading renderer.material gives this object its own material copy, so only it changes
		// colour.
		renderer.material.color = Color.green;
	}
	
	public void OnTargetExit(){
		print("Untargeted");
		renderer.material.color = Color.white;
	}
}
