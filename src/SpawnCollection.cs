/*
 * Holds a group of prefabs together with a weight for choosing the group.
 */
using UnityEngine;

public class SpawnCollection : MonoBehaviour 
{
	public GameObject[] prefabs;
	public float chanceWeight = 1f;
}

[System.Serializable]
public class SpawnItem
{
	private GameObject prefab;
}
