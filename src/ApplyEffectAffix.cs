/*
 * Copies every Effect found on this object and its children onto the player, and keeps the
 * returned clones so they can be removed later. Optional messages are shown on apply and on
 * remove. Subclasses call TransferEffects and RemoveTransferredEffects directly to tie this to
 * other triggers.
 */
using UnityEngine;
using System.Collections.Generic;

//simply transfers all effects under this gameobject on apply, and removes them on revert
public class ApplyEffectAffix : ItemAffix {
    protected bool _effectsTransferred ;
    List<Effect> addedEffects = new List<Effect>();
    public string onApplyMessage = string.Empty;
    public string onRemoveMessage = string.Empty;

    public override void ApplyEffect() {
        TransferEffects();
    }

    public override void RemoveEffect() {
        RemoveTransferredEffects();
    }

    protected void TransferEffects() {
        //add all effect instances to player. effects are reverted with Item reversion interface
        var effectContainer = Player.instance.transform;
        var effects = GetComponentsInChildren<Effect>();
        foreach( Effect effect in effects ) {
            // Transfer may return nothing, so only real clones are recorded and removal touches
            // only what was actually added.
            var effectClone = effect.Transfer(effectContainer);
            if( effectClone )
                addedEffects.Add(effectClone);
        }

        if( onApplyMessage != string.Empty )
            GUIMaster.ShowInfoText(onApplyMessage);
    }

    protected void RemoveTransferredEffects() {
        // The remove message only appears when something had been transferred, so a repeated
        // remove is silent.
        if( addedEffects.Count > 0 ) {
            if( onRemoveMessage != string.Empty )
                GUIMaster.ShowInfoText(onRemoveMessage);
            var instances = addedEffects.ToArray();
            foreach( var instance in instances ) {
                if( instance )
                    instance.Remove();
            }

            addedEffects.Clear();
        }
    }
}
