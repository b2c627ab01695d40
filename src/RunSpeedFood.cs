/*
 * Stamina effect that raises the player's forward, sideways and backward maximum speeds by
 * speedIncrease while active. Termination subtracts the same amount.
 */
using UnityEngine;

/*
 * Provides increased run speed for a period of time when the player is
 * collecting this food.
 */
public class RunSpeedFood : StaminaEffect {

    public float speedIncrease = 1.0f;

    public override string description
    {
        get
        {
            // Appended after the base line, which states the special food amount.
            return base.description + "Increases run speed\n";
        }
    }

    /// <summary>
    /// Runs through Initialize when CopyTo places the effect on the player. It adds rather than
    /// sets, so it stacks with other speed changes.
    /// </summary>
    protected override void OnInitialize()
    {
        CharacterMotorMovement movementInfo = Framework.playerTransform.GetComponent<CharacterMotor>().movement;
        movementInfo.maxForwardSpeed = movementInfo.maxForwardSpeed + speedIncrease;
        movementInfo.maxSidewaysSpeed = movementInfo.maxSidewaysSpeed + speedIncrease;
        movementInfo.maxBackwardsSpeed = movementInfo.maxBackwardsSpeed + speedIncrease;
    }

    /// <summary>
    /// The base OnDestroy calls this only after initialization, so it pairs with the earlier
    /// addition.
    /// </summary>
    protected override void OnTerminate()
    {
        CharacterMotorMovement movementInfo = Framework.playerTransform.GetComponent<CharacterMotor>().movement;
        movementInfo.maxForwardSpeed = movementInfo.maxForwardSpeed - speedIncrease;
        movementInfo.maxSidewaysSpeed = movementInfo.maxSidewaysSpeed - speedIncrease;
        movementInfo.maxBackwardsSpeed = movementInfo.maxBackwardsSpeed - speedIncrease;
    }

    protected override StaminaEffect AddCopyToGO(GameObject go)
    {
        RunSpeedFood effect = go.AddComponent<RunSpeedFood>();
        // The base CopyTo copies the shared fields and then initializes.
        effect.speedIncrease = speedIncrease;
        return effect;
    }
}
