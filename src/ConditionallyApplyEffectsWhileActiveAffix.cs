/*
 * Defers effect transfer to the ConditionalSparker components on the same object, which stay
 * disabled until the affix is applied. On apply they are enabled and asked to check. The public
 * OnConditionsMet callback adds the effects, and OnConditionsNotMet removes them when removeOnFail
 * is set.
 */
using UnityEngine;

public class ConditionallyApplyEffectsWhileActiveAffix : ApplyEffectAffix {
    ConditionalSparker[] sparkers;
    public bool removeOnFail = true ;

    public override void ApplyEffect() {
        foreach( var sparker in sparkers ) {
            sparker.enabled = true ;
            sparker.SparkConditional();
        }
    }

    public override void RemoveEffect() {
        foreach( var sparker in sparkers ) {
            sparker.enabled = false ;
        }
        base.RemoveEffect();
    }

	/// <summary>
	/// Each call transfers another set of clones, and all of them are tracked for removal.
	/// </summary>
	public void OnConditionsMet() {
        TransferEffects();
	}

    public void OnConditionsNotMet() {
        if( removeOnFail )
            RemoveTransferredEffects();
    }

    override protected void Start() {
        base.Start();
        sparkers = GetComponents<ConditionalSparker>() ;
        foreach( var sparker in sparkers ) {
            sparker.enabled = false ;
        }
    }
}
