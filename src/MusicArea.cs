/*
 * Starts a clip through MusicMaster when the player enters this trigger and its conditions pass,
 * and fades it out on exit; loop is copied on entry and cleared on exit or destruction.
 */
using UnityEngine;


public class MusicArea : Conditional {

    public AudioClip music;
    public bool loop = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (CheckConditions())
            {
                MusicMaster.instance.loop = loop;
                MusicMaster.FadeIn(music);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            MusicMaster.instance.loop = false;
            MusicMaster.FadeOut(music);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Fades out only when the master still holds this area's clip, so music started by another
        // area keeps playing.
        if (MusicMaster.instance && MusicMaster.instance.clip == music)
        {
            MusicMaster.instance.loop = false;
            MusicMaster.FadeOut();
        }
    }

}
