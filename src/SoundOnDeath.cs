/*
 * Waits for the GameUnit's death event. It then plays every simultaneous clip at this position,
 * plus one random clip from deathSounds, either on its own AudioSource or through SoundMaster.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundOnDeath : MonoBehaviour {
	public bool useSoundMaster;
	public bool useSoundMasterAtPos;
	[Tooltip("Plays one of these clips at random on death")]
	public AudioClip[] deathSounds;
	[Tooltip("All of these clips play on death")]
	public AudioClip[] simultaneousDeathSounds;

	GameUnit gameUnit;
	
	void Start () {
		gameUnit = GetComponent<GameUnit>();

		// Without a GameUnit nothing subscribes, so no death sound ever plays.
		if(gameUnit) {
			gameUnit.deathEvent += OnDeath;
		}
	}
	
	void OnDeath() {
		//Play all the simultaneous sounds specified
		foreach(AudioClip clip in simultaneousDeathSounds) {
			SoundMaster.PlayAtLoc(clip, transform.position);
		}

		//check for sounds to play then play
		if(deathSounds == null || deathSounds.Length < 1) {
			return;
		}

		// The integer form of Random.Range leaves out its upper bound, so with three clips the
		// index is 0, 1 or 2.
		AudioClip randomClip = deathSounds[Random.Range(0, deathSounds.Length)];
		if(!useSoundMaster) {
			audio.clip = randomClip;
			audio.Play();
		}
		else {
			if(useSoundMasterAtPos) {
				SoundMaster.PlayAtLoc(randomClip, transform.position);
			}
			else {
				SoundMaster.PlayQuick(randomClip);
			}
		}
	}
}
