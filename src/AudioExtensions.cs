using UnityEngine;

public static class AudioExtensions
{
	/// <summary>
	/// Starts the clip only when the source is silent and the clip is not null, so a playing sound
	/// is never cut.
	/// </summary>
	public static void PlayIfFree( this AudioSource audio, AudioClip clip)
	{
		// Test first if we're already making a sound.
		if ( !audio.isPlaying && clip )
		{
			audio.clip = clip;
			audio.Play();
		}
	}
}
