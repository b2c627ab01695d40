/*
 * On every count change from the sibling SpawnGroup, starts its events when CompareHelper's
 * comparison of the count against threshold holds. It never ends them.
 */
using UnityEngine;

public class SpawnGroupCountEventStarter : EventStarter {

	public CompareType compareType;
	public int threshold;
	
	protected override void Start() {
		base.Start();
		SpawnGroup spawnGroup = GetComponent<SpawnGroup>();
		if (spawnGroup) {
			spawnGroup.spawnCountChantedEvent += OnSpawnCountChange;
		}
	}

	private void OnSpawnCountChange(int numSpawned) {
		if (CompareHelper.Compare(numSpawned, threshold, compareType)) {
			StartEvents();
		}
	}
}
