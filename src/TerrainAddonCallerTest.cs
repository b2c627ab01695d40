/*
 * On start, and again on each Interact press after sending OnIslandDespawn, sends RunAddon with
 * this terrain's data through BroadcastMessageRecursively, where no receiver is required.
 */
using UnityEngine;

public class TerrainAddonCallerTest : MonoBehaviour {

	Terrain terrain;
	TerrainData terrainData;



	void RunAddons()
	{
	
		transform.BroadcastMessageRecursively("RunAddon", terrainData, SendMessageOptions.DontRequireReceiver);
	}
	
	void DespawnIsland()
	{
		transform.BroadcastMessageRecursively("OnIslandDespawn", SendMessageOptions.DontRequireReceiver);
	}
	
	// Use this for initialization
	void Start () {
		
		// A Terrain component on this object is required, or the next line fails.
		terrain = GetComponent<Terrain>();
		terrainData = terrain.terrainData;
	
		RunAddons();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetButtonDown ("Interact"))
		{
			DespawnIsland();
			RunAddons();
		}
	}
}
