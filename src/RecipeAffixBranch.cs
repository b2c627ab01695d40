using UnityEngine;

public class RecipeAffixBranch : CraftingTreeNode {
	/// <summary>
	/// Exclusive siblings sharing branchGroupID are disabled before this branch proceeds with
	/// sufficient power.
	/// </summary>
	public bool exclusive;	// can disable other branches of the same group and enables this one if it has sufficient power
	public int branchGroupID;

  public override bool OnSufficientPower(CraftingTreePassObject passObject)
  {
    if (exclusive) {
      DisableBranchesInGroup();
    }
    return base.OnSufficientPower(passObject);
  }

  void DisableBranchesInGroup()
  {
    if (transform.parent) {
      RecipeAffixBranch[] branches = this.GetBrotherComponents< RecipeAffixBranch >();
      foreach (var b in branches) {
        if (b.exclusive && b.branchGroupID == branchGroupID) {
          // This branch is also among the siblings, so it may be disabled too.
          b.enabled = false;
        }
      }
    }
  }
}
