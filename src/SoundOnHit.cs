using UnityEngine;

/// <summary>
/// On a hit message, plays sound through the required AudioSource. If the hit has a point, it also
/// spawns particles there and destroys them 2 seconds later.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundOnHit : MonoBehaviour
{
		public AudioClip sound;
		public GameObject particles;
	
		public void OnHit (HitMessage hit)
		{
				if (audio && sound)
						audio.PlayOneShot (sound);
				// A hit point of exactly Vector3.zero counts as having no point, so no particles
				// appear.
				if (hit.point != Vector3.zero && particles) {
						// Instantiate particles
						var emitter = Instantiate (particles, hit.point, Quaternion.identity) as GameObject;
						// Destroy after some time
						Destroy (emitter, 2);
				}
		}
}
