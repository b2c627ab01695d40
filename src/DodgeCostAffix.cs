/*
 * Adds amount to the player's dodge stamina cost on apply and subtracts it on remove. The default
 * -5 lowers the cost by 5 and is described as "-5 cost to dodge".
 */
using UnityEngine;

public class DodgeCostAffix : ItemAffix {
    public float amount = -5f ;

    public override void ApplyEffect() {
        Player.instance.GetComponent<PlayerMovement>().dodgeStaminaConsumption += amount ;
    }

    public override void RemoveEffect() {
        Player.instance.GetComponent<PlayerMovement>().dodgeStaminaConsumption -= amount ;
    }

    public override string description {
        get {
            return "\n"+amount+" cost to dodge" ;
        }
    }
}
