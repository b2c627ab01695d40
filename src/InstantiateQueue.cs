/*
 * Prefab spawns are deferred: items go into a static queue, and a holder object created on first
 * use drains it in Update. Draining continues only while PerformanceMaster grants permission for
 * operations of cost 10, which spreads the spawns over frames. Each item gets its rotation and
 * scale, is parented, and then gets its position in local or world space according to its Space.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InstantiateQueue : MonoBehaviour
{
	private static Queue<InstantiateQueueItem> _queue = new Queue<InstantiateQueueItem>();
	private static InstantiateQueue _instance;

	public static void Enqueue(InstantiateQueueItem item)
	{
		CreateInstanceIfNeeded();
		_queue.Enqueue(item);
	}

	public static void Enqueue(GameObject prefab, Transform parent, Vector3 position, Vector3 rotation)
	{
		InstantiateQueueItem item = new InstantiateQueueItem(prefab, parent, position, rotation, Space.Self);
		Enqueue(item);
	}

	public static void Enqueue(GameObject prefab, Transform parent, Vector3 position, Vector3 rotation, Vector3 scale, Space space)
	{
		InstantiateQueueItem item = new InstantiateQueueItem(prefab, parent, position, rotation, scale, space);
		Enqueue(item);
	}
	
	void Update()
	{
		while(_queue.Count > 0 && PerformanceMaster.PermissionForOperation(10))
		{
			InstantiateItem(_queue.Dequeue());
		}
	}

	/// <summary>
	/// The queue is static, so it survives the holder's destruction; Unity's null check sees the
	/// destroyed holder, and the next Enqueue creates a new one.
	/// </summary>
	private static void CreateInstanceIfNeeded(){
		if(_instance == null){
			GameObject go = new GameObject("InstantiateQueue");
			_instance = go.AddComponent<InstantiateQueue>();
		}
	}

	private void InstantiateItem(InstantiateQueueItem item)
	{
		GameObject go = Instantiate(item.prefab, item.position, Quaternion.identity) as GameObject;

		Transform t = go.transform;
		t.eulerAngles = item.rotation;
		t.localScale = item.scale;
		// A self-space item keeps its rotation and scale as values within the parent.
		go.transform.SetParent(item.parent, item.space != Space.Self);
		// A self-space position is applied relative to the parent, while any other Space sets it
		// as an absolute world position.
		if(item.space == Space.Self)
			t.localPosition = item.position;
		else
			t.position = item.position;
	}
}
