/*
 * On start, waits delay seconds and then spawns the prefab where this object's SpawnGroup last had
 * a kill, with optional info text and sound. Nothing spawns without a SpawnGroup.
 */
using UnityEngine;

public class SpawnAtSpawnGroupLastKillPos : GameEvent {

	public GameObject prefab;
	public float delay;

	public AudioClip spawnSound;
	public string spawnMessage = string.Empty;

	public override void OnStartEvent() {
		Invoke("SpawnPrefab", delay);
	}

	void SpawnPrefab() {
		SpawnGroup group = GetComponent<SpawnGroup>();
		if (group) {
			Instantiate(prefab, group.lastKilledPosition, Quaternion.identity);
			if (spawnMessage != string.Empty) {
				GUIMaster.ShowInfoText(spawnMessage);
			}
			if (spawnSound) {
				SoundMaster.PlayQuick(spawnSound);
			}
		}
	}
}
