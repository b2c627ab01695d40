using UnityEngine;
using System;

/// <summary>
/// The sound a weapon makes on what it hits: one clip per surface type, with the Default entry
/// standing in for any type that has none.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SurfaceHitSound : MonoBehaviour
{
	[Serializable]
	public class SurfaceSound
	{
		public SurfaceType type;
		public AudioClip clip;
	}

	public SurfaceSound[] sounds;

	public void Play(SurfaceType surfaceType)
	{
		AudioClip clip = GetClip(surfaceType);
		if (!clip)
		{
			clip = GetClip(SurfaceType.Default);
		}

		if (clip)
		{
			audio.PlayOneShot(clip);
		}
	}

	private AudioClip GetClip(SurfaceType surfaceType)
	{
		foreach (SurfaceSound sound in sounds)
		{
			if (sound.type == surfaceType)
			{
				return sound.clip;
			}
		}

		return null;
	}
}
