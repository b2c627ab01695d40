using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a step sound while the player moves on the ground, once per PlayerMovement's walk or
/// sneak step interval, and lets AI within hearDistance hear each step.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlayerFootsteps : MonoBehaviour
{
	public AudioClip[] footstepSounds;

	/// <summary>
	/// How far away AIHearing listeners of acuity 1 hear a step. Crouching takes
	/// PlayerMovement.stepSoundReduction off it and item affixes shift it.
	/// </summary>
	public float hearDistance = 15f;

	void Start()
	{
		StartCoroutine(FootstepCoroutine());
	}

	IEnumerator FootstepCoroutine()
	{
		while(true)
		{
			PlayerMovement movement = PlayerMovement.instance;

			if(movement.motor.grounded && PlayerMovement.speed > 0.0f)
			{
				Step();
			}

			if(movement.isCrouching)
			{
				yield return new WaitForSeconds(movement.sneakStepFrequency);
			}
			else
			{
				yield return new WaitForSeconds(movement.walkStepFrequency);
			}
		}
	}

	void Step()
	{
		if(footstepSounds.Length > 0)
		{
			audio.PlayOneShot(footstepSounds[Random.Range(0, footstepSounds.Length)]);
		}

		// AIHearing squares the volume, so a distance reduced to zero or below must make no sound
		// rather than a loud one.
		if(hearDistance > 0.0f)
		{
			AIHearing.MakeSound(transform, hearDistance);
		}
	}
}
