/*
 * Applies the master volume and the scaled music volume at Start and on each sound options update;
 * neither is applied while MusicMaster has no instance.
 */
using UnityEngine;

public class VolumeOptions : MonoBehaviour {
	public float musicVolumeMultiplier = .4f;

	void updateOption() {
		if(MusicMaster.instance == null) {
			return;
		}
		AudioListener.volume = GameOptionsMaster.instance.masterVolume;
		MusicMaster.instance.volume = GameOptionsMaster.instance.musicVolume*musicVolumeMultiplier;
	}

	void Start () {
		updateOption();
		GameOptionsMaster.instance.onSoundOptionsUpdated += updateOption;
	}
}
