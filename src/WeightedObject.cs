using UnityEngine;

public class WeightedObject : MonoBehaviour {
    public float baseWeight = 100;

    private float ApplyWeightModifiers(float baseWeight) {
        // Modifiers are looked up again on every read and applied in the order returned, each
        // receiving the previous result.
        IWeightModifier[] found = gameObject.GetInterfacesInChildren<IWeightModifier>();
        foreach (var f in found) {
            baseWeight = f.ModifyWeight(baseWeight);
        }

        return baseWeight;
    }

    public float weight {
        get {
            return ApplyWeightModifiers(baseWeight);
        }
    }
}
