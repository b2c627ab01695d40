/*
 * Gives the main-hand item's held model copies of each HitMessageModifier directly under this
 * object, placed at zero local offset. CanApply and GetConditionsParam each look up the main-hand
 * item again and require a HandheldItem, with conditions checked against its model. OnApply
 * repeats the lookup and logs an error if either part is missing.
 */
using UnityEngine;

public class ItemClickHitMessageMod:ItemClickEffect
{
    protected override void OnApply() {

        Item targetItem = Inventory.instance.activeItemContainer.GetItemWithTag(ItemTag.MainHand);

        if (!targetItem) {
            Debug.LogError(name+" couldn't find main hand item to apply hit message mod to", this);
            return;
        }

        var handHeldModel = targetItem.GetComponent<HandheldItem>();

        if (!handHeldModel) {
            Debug.LogError(name+" no handheld item script", this);
            return;
        }

        var hitMessageMods = transform.GetComponentsInImmediateChildren<HitMessageModifier>();
        
        foreach (var mod in hitMessageMods) {

            // Instantiates the modifier's whole game object, so its children and other components
            // come along, then parents the copy under the held model.
            var modCopy = Instantiate(mod.gameObject) as GameObject;
            modCopy.transform.parent = handHeldModel.model;
            modCopy.transform.localPosition = Vector3.zero;
            modCopy.transform.localRotation = Quaternion.identity;
        }
    }

    protected override bool CanApply() {
        var targetItem = Inventory.instance.activeItemContainer.GetItemWithTag(ItemTag.MainHand);

        if (targetItem) {
            var handheldItem = targetItem.GetComponent<HandheldItem>();

            if (handheldItem) return true;
        }

        return false;
    }

    protected override UnityEngine.Object GetConditionsParam() {

        var targetItem = Inventory.instance.activeItemContainer.GetItemWithTag(ItemTag.MainHand);

        if (targetItem) {
            var handheldItem = targetItem.GetComponent<HandheldItem>();

            if (handheldItem) return handheldItem.model;
        }

        return null;
    }
}
