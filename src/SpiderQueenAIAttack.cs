/*
 * Adds spawning to the spider bite. After each damage the queen may spawn a spider, capped per
 * time window, and the new spider gets her target.
 */
using BTree;

using System;
using UnityEngine;

public class SpiderQueenAIAttack : SpiderAIAttack
{
	[Range(0,1)]
	public float spawnSpiderChance;
	public GameObject spiderPrefab;
	public float childSpawnResetTime = 60.0f;
	public int maxChildSpawn = 3;

	private int _childSpawnCount;
	private float _lastChildReset;

	public override void OnDealDamage ()
	{
		base.OnDealDamage ();
		if(UnityEngine.Random.value <= spawnSpiderChance)
			SpawnSpider();
	}

	void SpawnSpider() {
		// With the defaults, at most 3 spiders spawn per window. Once 60 seconds have passed since
		// the last reset, the count returns to zero and a new window starts.
		if(Time.time - _lastChildReset > childSpawnResetTime) {
			_childSpawnCount = 0;
			_lastChildReset = Time.time;
		}
		if(_childSpawnCount < maxChildSpawn) {
			_childSpawnCount += 1;
			GameObject newSpider = Instantiate(spiderPrefab, transform.position, transform.rotation) as GameObject;
			Transform terrainTransform = IslandPlacement.GetTerrainTransformAtVirtualPosition(transform.GetVirtualPosition());
			newSpider.transform.parent = terrainTransform;

			AITarget aiTarget = newSpider.GetComponent<AITarget>();
			if (aiTarget) {
				aiTarget.target = _aiTarget.target;
			}
		}
	}
}
