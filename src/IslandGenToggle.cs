/*
 * Lets the inspector's generate flag drive an island generator: Update watches the flag for
 * changes, spawning on true, optionally after a random move, and despawning on false.
 */
using UnityEngine;

public class IslandGenToggle : MonoBehaviour {
	public IslandGenerator iGenScript;
	public bool generate;
	private bool _lastVal;
	public bool randomizePos = true;
	
	void Start(){
		iGenScript.OnSpawnCompleteObserver += OnSpawnComplete;
		// Seeding the last value from the flag means the starting state triggers nothing; only a
		// later change does.
		_lastVal = generate;
	}
	
	void Update(){
		if(generate!=_lastVal){
			_lastVal = generate;
			
			if(generate==true){
				print("--spawning");
				if(randomizePos){
					transform.position = new Vector3(UnityEngine.Random.Range(-10000f,10000f),0,UnityEngine.Random.Range(-10000f,10000f));
				}
				iGenScript.Run();
			}else{
				print("despawning");
				iGenScript.DespawnIsland();	
			}
		}
	}
	
	public void OnSpawnComplete(IslandGenerator igen){
		print("spwn complete");
	}
}
