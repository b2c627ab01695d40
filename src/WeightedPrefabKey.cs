/*
 * Serializable struct that pairs a prefab and a string key with a float weight.
 */
using UnityEngine;

[System.Serializable]
public struct WeightedPrefabKey
{
	public GameObject prefab;
	public string key;
	public float weight;
}
