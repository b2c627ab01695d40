/*
 * A weighted fish entry whose bite duration is a fresh random pick between min and max on every
 * read.
 */
using System;
using UnityEngine;

public class CatchableFishNode : WeightedObject {
	
	public GameObject itemPrefab;
	public float minBiteDuration = 5;
	public float maxBiteDuration = 10;

	public float biteDuration {
		get {
			return UnityEngine.Random.Range(minBiteDuration, maxBiteDuration);
		}
	}

}
