/*
 * Raises the player's maximum forward, sideways and backward speeds by set amounts while active
 * and lowers them by the same amounts on removal. The CharacterMotorMovement is looked up from the
 * player's CharacterMotor on first use and then cached.
 */
using UnityEngine;

public class RunSpeedAffix:ItemAffix
{
    public float forward = 3;
    public float sideways = 3;
    public float backwards = 3;

    private CharacterMotorMovement characterMovement {
        get {
            if(_characterMovement == null) _characterMovement = Framework.playerTransform.GetComponent<CharacterMotor>().movement;
            return _characterMovement;
        }
        set { _characterMovement = value; }
    }

    private CharacterMotorMovement _characterMovement;

    public override void ApplyEffect() {
        characterMovement.maxForwardSpeed += forward;
        characterMovement.maxSidewaysSpeed += sideways;
        characterMovement.maxBackwardsSpeed += backwards;
    }

    public override void RemoveEffect() {
        characterMovement.maxForwardSpeed -= forward;
        characterMovement.maxSidewaysSpeed -= sideways;
        characterMovement.maxBackwardsSpeed -= backwards;
    }

    public override string description {
        get {
            string builder = base.description;

            // Only the forward bonus is described; forward 3 appends a line reading 3 run speed.
            builder += "\n" + forward + " run speed";

            return builder;
        }
    }
}
