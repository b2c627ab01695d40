using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Two GUI buttons test the prefab's recycle bin. Add places a copy two units further along
/// negative x each time and queues it, and Remove returns the oldest queued copy to the bin.
/// </summary>
public class RecyclingTest : MonoBehaviour {

	public GameObject prefab;
	
	RecycleBin _bin;
	
	float _xLoc;
	
	Queue<GameObject> _gameObjectQueue = new Queue<GameObject>();
	
	
	// Use this for initialization
	void Start () {
	
		_bin = RecycleBinManager.GetRecycleBin(prefab);
			
	}
	
	
	void OnGUI()
	{
	
		if (GUI.Button(new Rect(10f, 10f, 100f , 50f), "Add Object"))
		{
			Vector3 loc = new Vector3(_xLoc, 0f, 0f) + transform.position;
			// Removals never pull this back, so every add lands further out.
			_xLoc -= 2f;
		
			GameObject go = _bin.Add(loc, Quaternion.identity);
			
			_gameObjectQueue.Enqueue(go);
		}
		
		if (GUI.Button(new Rect(10f, 100f, 100f , 50f), "Remove Object"))
		{
			if (_gameObjectQueue.Count > 0)
			{
				GameObject go = _gameObjectQueue.Dequeue();
				
				 _bin.Remove(go);
			}
		}
		
	}
}
