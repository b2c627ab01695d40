/*
 * Plays an optional one-shot clip when the item is activated and another when deactivated.
 */
using UnityEngine;


public class SoundOnItemActivate : MonoBehaviour
{
    public AudioClip activateClip;
    public AudioClip deactivateClip;

    public void OnActivateItem()
    {
        if (activateClip)
        {
            SoundMaster.PlayQuick(activateClip);
        }
    }

    public void OnDeactivateItem()
    {
        if (deactivateClip)
        {
            SoundMaster.PlayQuick(deactivateClip);
        }
    }
}
