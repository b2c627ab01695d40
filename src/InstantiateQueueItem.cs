using UnityEngine;

/// <summary>
/// One object waiting in InstantiateQueue. rotation is in Euler degrees; position is local to
/// parent for Space.Self and world for Space.World.
/// </summary>
public class InstantiateQueueItem
{
	public GameObject prefab;
	public Transform parent;
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 scale;
	public Space space;

	/// <summary>
	/// Keeps the prefab's own scale.
	/// </summary>
	public InstantiateQueueItem(GameObject prefab, Transform parent, Vector3 position, Vector3 rotation, Space space)
		: this(prefab, parent, position, rotation, prefab.transform.localScale, space)
	{
	}

	public InstantiateQueueItem(GameObject prefab, Transform parent, Vector3 position, Vector3 rotation, Vector3 scale, Space space)
	{
		this.prefab = prefab;
		this.parent = parent;
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.space = space;
	}
}
