/*
 * Checks the player's direct-child BuffStats for a buff on stat. Because not defaults to true, it
 * passes only when no such buff exists.
 */
using UnityEngine;

public class StatBuffedOnPlayerCondition : Condition {
  public UnitStat stat;
  public bool not = true;

  public override bool OnCheckCondition(object o) {
    var buffStats = Player.instance.transform.GetComponentsInImmediateChildren<BuffStats>();
    foreach (var buff in buffStats) {
      if (buff.HasStatBuff(stat)) {
        return !not;
      }
    }
    return not;
  }
}
