/*
 * Plays its clip at this object's position through SoundMaster on each collision.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundOnCollision : MonoBehaviour {
	public AudioClip clip;

	void OnCollisionEnter(Collision c) {
		SoundMaster.PlayAtLoc(clip, transform.position);
	}
}
