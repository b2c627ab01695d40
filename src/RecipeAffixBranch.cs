using UnityEngine;

public class RecipeAffixBranch : CraftingTreeNode {
	/// <summary>
	/// An exclusive branch with sufficient power disables its exclusive siblings sharing
	/// branchGroupID, so the first one in the group that has the power wins.
	/// </summary>
	public bool exclusive;	// can disable other branches of the same group and enables this one if it has sufficient power
	public int branchGroupID;

  public override bool OnSufficientPower(CraftingTreePassObject passObject)
  {
    if (exclusive && base.OnSufficientPower(passObject)) {
      DisableBranchesInGroup();
    }
    return base.OnSufficientPower(passObject);
  }

  void DisableBranchesInGroup()
  {
    if (transform.parent) {
      RecipeAffixBranch[] branches = this.GetBrotherComponents< RecipeAffixBranch >();
      foreach (var branch in branches) {
        if (branch.exclusive && branch.branchGroupID == branchGroupID) {
          // GetBrotherComponents leaves this branch out, so it stays enabled.
          branch.enabled = false;
        }
      }
    }
  }
}
