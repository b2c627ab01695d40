/*
 * Gives the player stamina when the item is clicked. A sibling StaminaEffect is added if present;
 * otherwise normalStamina is added directly, and in either case foodConsumedEvent is raised
 * afterwards. CanApply checks the same amount against the player's capacity and caches the effect
 * that OnApply uses.
 */
using System;
using UnityEngine;

public class StaminaOnClick : ItemClickEffect, IDescription
{
    public float normalStamina;

    private StaminaEffect _staminaEffect;

    public event Action foodConsumedEvent;

    protected override void OnApply() {

        if (_staminaEffect) PlayerStamina.instance.AddStaminaEffect(_staminaEffect);
        else PlayerStamina.instance.AddNormalStamina(normalStamina);

        if (foodConsumedEvent != null) foodConsumedEvent();
    }

    protected override bool CanApply() {
        _staminaEffect = GetComponent<StaminaEffect>();

        if (_staminaEffect) {
            if (PlayerStamina.instance.CanAddStamina(_staminaEffect.staminaAmount)) return true;
        }
        else {
            if (PlayerStamina.instance.CanAddStamina(normalStamina)) return true;
        }

        return false;
    }

    public string description {
        get {
            string builder = string.Empty;

            if (normalStamina > 0) {
                builder = "\n" + normalStamina + " food";
            }

            if (consumeChance < 1) {
                // consumeChance is a fraction; 0.25 shows as 25 consume chance.
                builder += " (" + (int)(consumeChance * 100) + " consume chance)";
            }

            return builder;
        }
    }

    Transform IDescription.transform {
        get {
            return transform;
        }
    }
}
