/*
 * Counts this item toward its item set while active, decrements the count on removal, and
 * describes itself with the set's description.
 */
using UnityEngine;

public class SetItemAffix : ItemAffix
{
    public ItemSetEnum setID;

    public override void ApplyEffect() {
        ItemSetMaster.IncreaseSetCount(setID);
    }

    public override void RemoveEffect() {
        ItemSetMaster.DecreaseSetCount(setID);
    }

    public override string description {
        get { return ItemSetMaster.GetSetDescription(setID)+"\n"; }
    }
}
