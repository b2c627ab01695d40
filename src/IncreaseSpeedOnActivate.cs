/*
 * While the item is active, the player's forward, sideways and backward speed limits are each
 * raised by 10.
 */
using UnityEngine;


public class IncreaseSpeedOnActivate : MonoBehaviour
{
    public void OnActivateItem()
    {
        CharacterMotorMovement movement = Framework.playerTransform.GetComponent<CharacterMotor>().movement;
        movement.maxForwardSpeed += 10;
        movement.maxSidewaysSpeed += 10;
        movement.maxBackwardsSpeed += 10;
    }

    /// <summary>
    /// Subtracts the same 10, so calls must pair with OnActivateItem to restore the original
    /// limits.
    /// </summary>
    public void OnDeactivateItem()
    {
        CharacterMotorMovement movement = Framework.playerTransform.GetComponent<CharacterMotor>().movement;
        movement.maxForwardSpeed -= 10;
        movement.maxSidewaysSpeed -= 10;
        movement.maxBackwardsSpeed -= 10;
    }

	// Use this for initialization
	private void Start()
	{
	
	}
	
	// Update is called once per frame
	private void Update()
	{
	
	}
}
