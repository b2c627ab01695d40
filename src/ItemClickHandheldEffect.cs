/*
 * Copies this item's child Effects, without applying them, onto the main-hand item, or onto the
 * equipped arrow when the main hand is empty or holds a bow. CanApply picks the target and the
 * object the conditions are checked against. OnApply then transfers each effect to the target's
 * held model if it has a HandheldItem, and otherwise to its transform. CanApply must run first,
 * since it fills the fields that OnApply and GetConditionsParam read.
 */
using System;
using UnityEngine;

public class ItemClickHandheldEffect : ItemClickEffect
{
    private Item _targetItem;
    private Effect[] _effects;
    private Transform _conditionsParam;

    protected override void OnApply() {

        var handHeldModel = _targetItem.GetComponent<HandheldItem>();

        if (handHeldModel) {
            foreach (var effect in _effects) {
                effect.TransferWithoutApply(handHeldModel.model);
            }
        }
        else {
            foreach (var effect in _effects) {
                effect.TransferWithoutApply(_targetItem.transform);
            }
        }
    }

    protected override bool CanApply() {

        _effects = GetComponentsInChildren<Effect>();

        _targetItem = Inventory.instance.activeItemContainer.GetItemWithTag(ItemTag.MainHand);

        if (!_targetItem || _targetItem.HasTag(ItemTag.Bow)) {
            _targetItem = Inventory.instance.activeItemContainer.GetItemWithTag(ItemTag.Arrow);
            if (_targetItem) _conditionsParam = _targetItem.transform;
        }
        else {
            var handheldItem = _targetItem.GetComponent<HandheldItem>();

            if (handheldItem) {
                _conditionsParam = handheldItem.model;
            }
            else {
                _conditionsParam = _targetItem.transform;
            }
        }

        if (_targetItem && _effects != null && _effects.Length > 0) return true;
        return false;
    }

    public void OnDialogResponse(bool answer) {
        if (answer) {
            OnApply();
        }
    }

    protected override UnityEngine.Object GetConditionsParam() {
        return _conditionsParam;
    }
}
