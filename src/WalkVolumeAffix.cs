/*
 * Changes the player's footstep hearing distance by volumeChange while active and reverses it on
 * removal; with the default of -3, a distance of 10 becomes 7 and returns to 10. Nothing happens
 * if the player has no PlayerFootsteps.
 */
using UnityEngine;

public class WalkVolumeAffix : ItemAffix
{
    public float volumeChange = -3;

    public override void ApplyEffect() {
        ChangeFootstepVolume(volumeChange);
    }

    public override void RemoveEffect() {
        ChangeFootstepVolume(-volumeChange);
    }

    private void ChangeFootstepVolume(float vol) {
        var footStep = Player.instance.transform.GetComponent<PlayerFootsteps>();
        if(footStep) footStep.hearDistance += vol;
    }

    public override string description {
        get { return volumeChange + " walk volume\n"; }
    }
}
