/*
 * Keeps an equipped item's child effects transferred onto the player while its conditional checks
 * pass. Start subscribes to the Item's activation event and then replays the current state. On
 * activation the sibling ConditionalSparkers are enabled and, if checkOnActivate is set, the
 * checks run. The ConditionsMet override transfers each effect and records the copies in
 * addedEffects. On deactivation the sparkers are disabled and, when removeOnUnequip is set, every
 * recorded copy is removed; failed checks remove them only when removeOnFail is set.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Item))]
public class ApplyEffectsWhileEquipped : Conditional
{
    public bool removeOnFail = false;
    public bool checkOnActivate = true;
    public bool removeOnUnequip = true;

    private List<Effect> addedEffects = new List<Effect>();
    private Transform _target;
    private Effect[] _effects;
    private Item _item;

    public bool ApplyEffects() {
        if (CheckConditions(Player.instance.transform)) {
            return true;
        }

        return false;
    }

    public void RemoveEffects() {
        RemoveTransferredEffects();
    }

    protected override void Start() {

        base.Start();

        _target = Player.instance.transform;

        _effects = GetComponentsInChildren<Effect>();
        _item = GetComponent<Item>();

        _item.activationStateChangedEvent += OnItemActivationStateChanged;
        // Replaying the state here means an item that is already active at Start still gets its
        // sparkers enabled and its conditions checked.
        OnItemActivationStateChanged(_item.isActive, _item);
    }

    private void OnItemActivationStateChanged(bool newState, Item item) {
        if (newState) {
            SetSparkerEnabled(true);

            if (checkOnActivate) CheckConditions();
        }
        else {
            SetSparkerEnabled(false);

            if (removeOnUnequip) RemoveTransferredEffects();
        }

    }

    protected override void ConditionsMet() {
        TransferEffects();
    }

    protected override void ConditionsNotMet() {
        if (removeOnFail) RemoveEffects();
    }

    /// <summary>
    /// Adds no checks of its own, so only the base Conditional decides whether the effects
    /// transfer.
    /// </summary>
    protected override bool CheckInternalConditions(object o) {
        return true;
    }

    protected void TransferEffects() {

        foreach (var effect in _effects) {
            var transferredEffect = effect.Transfer(_target);
            // Transfer can return nothing; only real copies are recorded, because they are what
            // RemoveTransferredEffects removes later.
            if(transferredEffect) addedEffects.Add(transferredEffect);
        }

    }

    protected void RemoveTransferredEffects() {
        if (addedEffects.Count > 0) {
            // Loops over a snapshot, so the loop is unaffected if removing an effect changes
            // addedEffects.
            var effectsCopy = addedEffects.ToArray();

            foreach (var addedEffect in effectsCopy) {
                if(addedEffect) addedEffect.Remove();
            }

            addedEffects.Clear();
        }
    }

    private void SetSparkerEnabled(bool newState) {
        ConditionalSparker[] sparkers = GetComponents<ConditionalSparker>();
        foreach (ConditionalSparker spark in sparkers) {
            spark.enabled = newState;
        }
    }
}
