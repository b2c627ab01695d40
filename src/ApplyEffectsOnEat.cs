/*
 * Subscribes to the required StaminaOnClick's food-consumed event in Start, so eating the item
 * transfers its effects from this transform to the player.
 */
using UnityEngine;

[RequireComponent(typeof(StaminaOnClick))]
public class ApplyEffectsOnEat : MonoBehaviour
{
    private void Start() {
        var staminaOnClick = GetComponent<StaminaOnClick>();

        if (staminaOnClick) {
            staminaOnClick.foodConsumedEvent += OnEatFood;
        }
    }

    private void OnEatFood() {
        print("transfering food effect to player");
        Effect.Transfer(transform, Player.instance.transform);
    }
}
