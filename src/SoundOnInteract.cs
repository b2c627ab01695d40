/*
 * On interaction, plays its clip quickly through SoundMaster, or else on its own AudioSource when
 * one exists.
 */
using UnityEngine;

public class SoundOnInteract : MonoBehaviour {
	public AudioClip clip;
	public bool useSoundMasterQuick = true;

	public void OnInteract() {
		if(useSoundMasterQuick) {
			SoundMaster.PlayQuick(clip);
		}
		else if(audio) {
			if(clip) {
				audio.clip = clip;
			}
			audio.Play();
		}
	}
}
