/*
 * Plays its clip as a quick sound through SoundMaster or on its own AudioSource, and returns false
 * only when it uses neither.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour, IAction {
	public AudioClip clip;
	public bool playQuickFromSoundMaster;

	public bool DoAction(object o) {
		if(playQuickFromSoundMaster) {
			SoundMaster.PlayQuick(clip);
		}
		else if(audio) {
			if(clip) {
				audio.clip = clip;
			}
			audio.Play();
		}
		else {
			return false;
		}

		return true;
	}
}
