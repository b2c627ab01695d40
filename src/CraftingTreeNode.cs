using UnityEngine;

/// <summary>
/// A node of a recipe's crafting tree, a child of the CraftingRecipe or of another node. A node
/// runs when the craft's power for its tag reaches minimumPower; after it runs, its child nodes are
/// checked in order.
/// </summary>
public class CraftingTreeNode : MonoBehaviour
{
	public CraftingPower minimumPower = new CraftingPower();

	public bool CheckPower(CraftingTreePassObject passObject)
	{
		// A node disabled by an exclusive sibling stays out only for the craft that disabled it:
		// each craft starts with every node of a group enabled.
		if(passObject.ReachGroup(transform.parent))
		{
			enabled = true;
			foreach(CraftingTreeNode node in this.GetBrotherComponents<CraftingTreeNode>())
			{
				node.enabled = true;
			}
		}

		if(!enabled)
		{
			return false;
		}

		if(!OnSufficientPower(passObject))
		{
			return false;
		}

		foreach(Transform child in transform)
		{
			CraftingTreeNode node = child.GetComponent<CraftingTreeNode>();
			if(node)
			{
				node.CheckPower(passObject);
			}
		}
		return true;
	}

	/// <summary>
	/// The power check. Derived nodes call it first and do their work only when it passes.
	/// </summary>
	public virtual bool OnSufficientPower(CraftingTreePassObject passObject)
	{
		return passObject.GetPower(this) >= minimumPower.power;
	}
}
