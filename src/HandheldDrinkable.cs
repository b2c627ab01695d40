/*
 * Drives a drink animation for a held potion. Primary input moves and rotates the hand to the
 * drink pose. Completing that move transfers every UnitEffect on this object to the player and
 * schedules the return animation. Finishing the return removes the item from the inventory and
 * destroys it. _drinking blocks a second drink until the return finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandheldDrinkable : HandheldModel
{
    public Vector3 DrinkLocation;
    public Vector3 DrinkRotation;

    public float drinkAnimationDuration = 0.4f;
    public float drinkAnimationStopDuration = 0.1f;

    private bool _drinking;

    public override void OnActivated() {
        base.OnActivated();
    }

    public override void OnAction1Down() {
        if (!_drinking) {
            _handGhettoAnimator.Move(DrinkLocation, drinkAnimationDuration, OnDrink);
            _handGhettoAnimator.Rotate(DrinkRotation, drinkAnimationDuration);
            _drinking = true;
        }
    }

    public void OnDrink() {
        // Runs AnimateBack after drinkAnimationStopDuration seconds (0.1 by default), so the hand
        // pauses in the drink pose first.
        Invoke("AnimateBack", drinkAnimationStopDuration);

        var effects = GetComponents<UnitEffect>();

        var player = Framework.playerTransform;

        foreach (var effect in effects) {
            effect.Transfer(player);
        }
    }

    public void OnDrinkAnimationBack() {
        _drinking = false;

        Inventory.instance.RemoveItem(item);
        Destroy(item.gameObject);
    }

    public override void ModifyHitMessages(IEnumerable<HitMessageComponent> components) {
        Debug.LogError("Tried to modify hit messages of a potion: " + transform.name);
    }

    private void AnimateBack() {
        _handGhettoAnimator.Move(handheldItem.localHandPosition, drinkAnimationDuration, OnDrinkAnimationBack);
        _handGhettoAnimator.Rotate(handheldItem.localHandRotation, drinkAnimationDuration);
    }
}
