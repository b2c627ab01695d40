/*
 * Applies the item's child Effect components on click: in place when dontTransfer is set,
 * otherwise by transferring each to the player. It refuses to apply while any child DurationEffect
 * says it cannot apply to the player.
 */
using UnityEngine;

public class ApplyEffectOnClick : ItemClickEffect
{
    public bool dontTransfer;

    protected override void OnApply() {

        var effects = GetComponentsInChildren<Effect>();

        if (dontTransfer) {
            foreach (var effect in effects) {
                effect.Apply();
            }
        }
        else {
            //Transfer the effects from the item to the player
            foreach (var effect in effects) {
                effect.Transfer(Player.instance.transform);
            }
        }
    }

    protected override bool CheckInternalConditions(object o) {

        if (base.CheckInternalConditions(o)) {
            var durationEffs = GetComponentsInChildren<DurationEffect>();

            foreach (var durationEffect in durationEffs) {
                // One DurationEffect that reports it cannot apply blocks the whole click, even
                // when the base checks pass.
                if (!durationEffect.CanApply(Player.instance.transform)) return false;
            }

            return true;
        }

        return false;
    }
}
