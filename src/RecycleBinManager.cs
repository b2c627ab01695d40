/*
 * Instances are pooled per prefab. RecycleBinManager keeps one RecycleBin per prefab under a
 * "Recycle Bins" folder and creates a bin on the first request for it. Each bin reuses objects
 * handed back through Remove before it instantiates new ones. Add spawns or reuses right away in
 * world space. AddToQueue reuses right away in parent-local space but sends new spawns to
 * InstantiateQueue, so it returns nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecycleBinManager : MonoBehaviour
{
	public static RecycleBinManager instance;

	private Transform _recyclingBinFolder;

	private List<RecycleBin> _objectCollections = new List<RecycleBin>();

	/// <summary>
	/// Bins are found by a linear search on the prefab reference. The folder is recreated if it is
	/// missing, but the new one is not parented under the manager.
	/// </summary>
	public static RecycleBin GetRecycleBin(GameObject prefab)
	{
		if(!instance._recyclingBinFolder){
			CreateRecycleBinFolder();
		}
		foreach(RecycleBin bin in instance._objectCollections)
		{
			if(bin.prefab == prefab)
			{
				return bin;
			}
		}
		RecycleBin newBin = new RecycleBin(prefab);
		newBin.folder.parent = instance._recyclingBinFolder;
		instance._objectCollections.Add(newBin);
		return newBin;
	}

	public void Awake()
	{
		instance = this;
	}

	public void OnDestroy()
	{
		instance = null;
	}

	public void Start()
	{
		CreateRecycleBinFolder();
		// Start places the folder under the manager's transform.
		_recyclingBinFolder.parent = transform;
	}

	private static void CreateRecycleBinFolder(){
		instance._recyclingBinFolder = new GameObject("Recycle Bins").transform;
	}
}

public class RecycleBin
{
	public GameObject prefab;
	public Transform folder;

	private Queue<GameObject> _safeToMove = new Queue<GameObject>();

	public RecycleBin(GameObject prefab)
	{
		this.prefab = prefab;
		folder = new GameObject(prefab.name + " Recycling Folder").transform;	
	}

	public GameObject Add(Vector3 position, Quaternion rotation)
	{
		return Add (position, rotation, prefab.transform.localScale);
	}

	public GameObject Add(Vector3 position, Quaternion rotation, Vector3 scale)
	{
		if(_safeToMove.Count == 0)
		{
			// The object is instantiated with identity rotation and placed in the folder, then
			// given its rotation and scale.
			GameObject go = Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
			go.transform.parent = folder;
			go.transform.rotation = rotation;
			go.transform.localScale = scale;
			return go;
		}else
		{
			GameObject go = _safeToMove.Dequeue();
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.transform.localScale = scale;
			go.SetActive(true);
			return go;
		}
	}

	public void AddToQueue(Vector3 position, Vector3 rotation, Transform parent)
	{
		AddToQueue (position, rotation, prefab.transform.localScale, parent);
	}

	/// <summary>
	/// When the pool is empty, the request goes to InstantiateQueue in parent-local space and the
	/// object appears on a later frame. A reused object gets the same local position, rotation and
	/// scale right away.
	/// </summary>
	public void AddToQueue(Vector3 position, Vector3 rotation, Vector3 scale, Transform parent)
	{
		if(_safeToMove.Count == 0)
		{
			InstantiateQueue.Enqueue(prefab, parent, position, rotation, scale, Space.Self);
		}else
		{
			GameObject go = _safeToMove.Dequeue();
			if(go)
			{
				go.transform.parent = parent;
				go.transform.localPosition = position;
				go.transform.localScale = scale;
				go.transform.localEulerAngles = rotation;
				go.SetActive(true);
			}
			else
			{
				Debug.LogError("There was supposed to be an object reference to move in recycle bin manager, but it was null.");
			}
		}
	}

	/// <summary>
	/// The object is deactivated, moved under this bin's folder and queued for the next Add or
	/// AddToQueue to reuse.
	/// </summary>
	public void Remove(GameObject go)
	{
		go.SetActive(false);
		go.transform.parent = folder;
		_safeToMove.Enqueue(go);
	}
}
