/*
 * Plays the attached audio source on activation and stops it on deactivation.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class SoundOnItemActivated : MonoBehaviour
{
    public void OnActivated()
    {
        audio.Play();
    }

    public void OnDeactivated()
    {
        audio.Stop();
    }
}
