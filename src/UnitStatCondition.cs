using UnityEngine;

// checks if stat of unit is lower / equal / greater than or etc
public class UnitStatCondition : Condition {
  public UnitStat stat;
  public CompareType compareType;
  public float statThreshold;

  public override bool OnCheckCondition(object o) {
    // Uses the passed Transform when given, otherwise this object's own transform.
    Transform t = o as Transform;
    if (!t) {
      t = transform;
    }
    UnitStats unitStats = t.GetComponentInAncestors< UnitStats >();
    // Fails if no UnitStats is found in the ancestors.
    if (unitStats && CompareHelper.Compare(unitStats.GetStat(stat), statThreshold, compareType)) {
      return true;
    }

    return false;
  }
}
