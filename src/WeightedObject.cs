/*
 * Computes weight on every read by passing baseWeight through each IWeightModifier on this object
 * and its children, each modifier taking the previous result.
 */
using UnityEngine;

public class WeightedObject : MonoBehaviour {
    public float baseWeight = 100;

    private float ApplyWeightModifiers(float baseWeight) {
        IWeightModifier[] modifiers = gameObject.GetInterfacesInChildren<IWeightModifier>();
        foreach (var modifier in modifiers) {
            baseWeight = modifier.ModifyWeight(baseWeight);
        }

        return baseWeight;
    }

    public float weight {
        get {
            return ApplyWeightModifiers(baseWeight);
        }
    }
}
