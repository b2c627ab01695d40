/*
 * Reports whether a FloatPoint2 is underwater, or the reverse when not is set, and fails when none
 * is found. The point comes from the field, filled in Start from this object, or else from the
 * argument.
 */
using UnityEngine;

public class floatPointUnderwaterCondition : Condition {
  public FloatPoint2 fp;
	public bool not; // not underwater

	public override bool OnCheckCondition(object o)
	{
    if (!fp) { // just in case
      // Kept in the field, so later checks reuse this point and ignore their arguments.
      fp = o as FloatPoint2;
    }
    if (fp) {
      if (not) {
        return !fp.isUnderwater;
      }
      return fp.isUnderwater;
		}
    return false;
	}

  protected override void Start() {
    base.Start();
    if (fp == null) {
      fp = GetComponent< FloatPoint2 >();
    }
  }
}
