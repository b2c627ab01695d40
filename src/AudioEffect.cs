/*
 * Plays clip through SoundMaster when quick2D is set, otherwise on the attached audio source,
 * which keeps its current clip if none is assigned.
 */
using UnityEngine;

public class AudioEffect : Effect {

	public AudioClip clip;
	public bool quick2D = false;
	
	protected override void OnApply()
	{
		if (quick2D)
		{
			SoundMaster.PlayQuick(clip);
		}
		else
		{
			if (audio)
			{
				if (clip)
				{
					audio.clip = clip;
				}
				
				audio.Play();
			}
		}
	}
}
