/*
 * Accepts any item that one of its target containers could accept. Once an item is added here, it
 * offers the item to the targets in order and stops at the first that takes it.
 */
using UnityEngine;

public class SortingItemContainer : ItemContainer {
    public ItemContainer[] targetContainers;

    protected override void OnAddItem(Item item) {
        foreach( var targetContainer in targetContainers ) {
            if( targetContainer.AddItem(item) )
                return ;
        }
    }

    public override bool CanAddItem(Item item) {
        foreach( var targetContainer in targetContainers ) {
            if( targetContainer.CanAddItem(item) )
                return true ;
        }
        return false ;
    }
}
