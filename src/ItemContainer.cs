/*
 * Keeps a list of items that are parented under its transform, and moves them between containers.
 * Adding goes through CanAddItem and the inherited CheckConditions before ForceAddItem.
 * ForceAddItem either merges the item into an existing stack of the same id, or parents and lists
 * it. Removal unparents and delists an item. Transfers use tempTransferContainer when set, else
 * transferContainer, and either move whole items or clone a partial stack into the target.
 * Subclasses hook in through CanAddItem, OnItemInteraction and the OnPreAddItem, OnAddItem,
 * OnRemoveItem and OnTransferItemToContainer callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemContainer : Conditional {

    public bool debugMode;
    public ItemContainer transferContainer;
    public Transform removeConditionsTransform ;
    public bool canRecievePartialStacks ;
    //set this for temporary transfer container, which overrides the regular transfer container
    [HideInInspector]
    public ItemContainer tempTransferContainer;
    /// <summary>
    /// Item chosen for the count dialog, read later by OnTransferDialogOK.
    /// </summary>
    Item _transferItem = null ;
    public List<Item> items = new List<Item>();

    //events
    public Observer onUpdateContainer = new Observer();
    public event Action<Item,ItemContainer> transferItemToContainerEvent ;
    public event Action changeStackSizeEvent ;

    //production modifier
    public float priceMod = 1f ;

    //if not null, gets overriden by temporary transfer container
    public ItemContainer currentTransferContainer {
        get {
            if( tempTransferContainer ) {
                return tempTransferContainer ;
            }
            else {
                return transferContainer ;
            }
        }
    }

    //returns whether or not the item was successfully added
    //stackedItem is set to the existing stack of items that the item may have been combined with
    public bool AddItem(Item item, out Item stackedItem) {
        // stackedItem stays null on every refusal in this overload; ForceAddItem sets it
        // otherwise.
        stackedItem = null;
        if( item == null ) {
            Debug.LogError("tried to add null item to "+name);
            return false ;
        }

        //make sure container and item can accept new instance
        if( !CanAddItem(item) || !CheckConditions(item) )
            return false ;

        return ForceAddItem(item, out stackedItem);
    }

    public bool AddItem(Item item) {
        Item stackItem = null;
        return AddItem(item, out stackItem);
    }

    public bool ForceAddItem(Item item, out Item stackedItem) {
        stackedItem = item;
        if( item == null ) {
            Debug.LogError("tried to add null item to "+name);
            return false ;
        }

        // The item learns its new container before merging or parenting. Its modifiedPrice
        // therefore already uses this container's priceMod in OnPreAddItem and OnAddItem, even
        // when the merge ends up partial.
        item.NotifyOfChangedItemContainer(this);

        //combine stacks
        if( item.isStackable ) {
            var itemWithId = GetItemWithID(item.id);
            if( itemWithId ) {
                stackedItem = itemWithId ;

                OnPreAddItem(item);

                // OnAddItem gets the existing stack, not the incoming item. On a partial merge,
                // the incoming item keeps the remainder, is not parented here, and false is
                // returned without calling OnAddItem.
                if( itemWithId.CombineStacksFlexible(item) ) {
                    OnAddItem(stackedItem) ;

                    onUpdateContainer.Notify();

                    return true ;
                }

                onUpdateContainer.Notify();

                return false;
            }
        }

        //add as parent to the inventory
        item.transform.parent = transform;
        item.transform.position = transform.position;

        // OnPreAddItem runs once the item is parented but before it is listed; OnAddItem runs
        // after it is listed.
        OnPreAddItem(item);
        //an item should not be able to be added to an item container more than once
        items.Add(item);

        OnAddItem(item);
        onUpdateContainer.Notify();

        return true;
    }

    public bool ForceAddItem(Item item) {
        Item stackedItem = null;
        return ForceAddItem(item, out stackedItem);
    }

    //returns whether or not the item was successfully removed
    public virtual bool RemoveItem(Item item) {
        //remove contained reference from inventory
        if( items.Remove(item) ) {
            //remove as parent of item
            item.transform.parent = null ;

            // Reached only for listed items, which have just been unparented to the scene root;
            // any other item returns false untouched.
            OnRemoveItem(item);

            onUpdateContainer.Notify();

            return true;
        }

        return false ;
    }

    /// <summary>
    /// For stackable items, count is taken off the stack, which destroys the item at zero. For
    /// other items, count is ignored and the whole item is removed and destroyed.
    /// </summary>
    public bool RemoveItem(Item item, int count) {
        if( !item || !items.Contains(item) )
            return false ;

        if( item.isStackable ) {
            item.ModifyStackSize(-count);
            if( changeStackSizeEvent != null ) changeStackSizeEvent() ;
        }
        else {
            RemoveItem(item);
            Destroy(item.gameObject);
        }

        return true ;
    }

    //removes and returns all items
    public Item[] RemoveAll() {
        // Works on a copy because RemoveItem shrinks the list. The removed items are returned
        // still alive and unparented.
        Item[] items = this.items.ToArray();

        foreach( Item item in items ) {
            RemoveItem(item);
        }

        return items;
    }

    /// <summary>
    /// Returns the first match in list order, or null.
    /// </summary>
    public Item GetItemWithID(int id) {
        foreach( Item item in items ) {
            if( item.id == id )
                return item ;
        }
        return null ;
    }

    public void SetAllSelectableState(bool state) {
        foreach( var item in items ) {
            item.selectable = state ;
        }
    }

    public Item[] GetSelected() {
        List<Item> list = new List<Item>();
        foreach( var item in items ) {
            if( item.selected ) {
                list.Add(item);
            }
        }
        return list.ToArray();
    }

    public List<CraftingItem> GetCraftingItems() {
        var list = new List<CraftingItem>();
        foreach( var item in items ) {
            var craftingItem = item.GetComponent<CraftingItem>();
            if( craftingItem ) {
                list.Add(craftingItem);
            }
        }
        return list;
    }

    //returns null when nothing with tag is found
    public Item GetItemWithTag(ItemTag tag) {
        foreach( Item item in items ) {
            if( item.HasTag(tag) )
                return item ;
        }
        return null ;
    }

    //overriden by derived classes for custom must-have effects
    virtual public bool CanAddItem(Item item) {
        // The base rule accepts any non-null item; MerchantItemContainer and SortingItemContainer
        // narrow it.
        if( item )
            return true ;
        return false ;
    }

    //inventory window sends item interaction signal to inventory,
    //which in turn sends it to the item container holding it
    public void HandleItemInteraction(Item item) {
        OnItemInteraction(item);
    }

    //attempts to remove items from its container with a stack count, and add
    //these items to a pre-determined transfer container
    //returns whether or not the item was successfully transferred
    public bool TransferPartial(Item item, int count) {
        var container = transferContainer ;
        if( tempTransferContainer ) {
            container = tempTransferContainer ;
        }

        return TransferPartial(item, count, container);
    }

    //attempts to remove items from its container with stack count, and add them to
    //the passed in container
    //returns whether or not the item was successfully transferred
    public bool TransferPartial(Item item, int count, ItemContainer container) {
        if( !container || !item || !items.Contains(item) )
            return false ;

        //clone it
        var itemObj = Instantiate(item.gameObject) as GameObject;
        // The whole object is cloned, so the copy carries the item's components and child objects.
        var itemClone = itemObj.GetComponent<Item>();
        if( itemClone ) {
            if( itemClone.isStackable ) {
                // The setter clamps count to the clone's maximum. For example, 3 from a stack of
                // 10 leaves the clone at 3 and, after a successful add, the original at 7.
                itemClone.stackSize = count ;
                if( changeStackSizeEvent != null ) changeStackSizeEvent() ;
            }

            var success = container.AddItem(itemClone);

            if( success ) {
                RemoveItem(item, count);
                return true ;
            }

            // A refused clone is destroyed, and the original stack stays as it was.
            Destroy(itemObj);
        }

        return false ;
    }

    //attempts to remove item from its container and add it to a pre-determined
    //transfer container
    //returns whether or not the item was successfully transferred
    public bool TransferItem(Item item) {
        var container = transferContainer ;
        if( tempTransferContainer ) {
            container = tempTransferContainer ;
        }

        return TransferItemToContainer(item, container);
    }

    //attempts to remove item from its container and add it to the passed in ItemContainer
    //returns whether or not the item was successfully transferred
    public bool TransferItemToContainer(Item item, ItemContainer container) {
        if( container && item && items.Contains(item) ) {
            // An optional second set of conditions, given by removeConditionsTransform, must pass
            // before any item can leave.
            if( removeConditionsTransform && !CheckConditions(item, removeConditionsTransform) )
                return false ;
            //handle the regular cases
            if( item.HasTag(ItemTag.Boat) ) {
                // Boat-tagged items always go to the boat window's container, whatever target was
                // passed. The hook and the event still name the passed container.
                RemoveItem(item) ;
                BoatWindow.instance.itemContainer.AddItem(item) ;
                OnTransferItemToContainer(item, container);
                if( transferItemToContainerEvent != null )
                    transferItemToContainerEvent(item,container) ;
                return true ;
            }
            if( container.CanAddItem(item) ) {
                RemoveItem(item) ;
                //refused by the target's conditions, or left over from a full stack: it comes back here
                if( !container.AddItem(item) ) {
                    // ForceAddItem skips CanAddItem and the conditions, so the item is always
                    // taken back here.
                    ForceAddItem(item) ;
                    return false ;
                }
                OnTransferItemToContainer(item,container);
                if( transferItemToContainerEvent != null )
                    transferItemToContainerEvent(item,container) ;
                return true ;
            }
        }

        return false ;
    }

    //attempts to transfer all items to the passed in container
    public bool TransferAllToContainer(ItemContainer container) {
        //copy items array, as TransferItemToContainer modifies it
        var items = this.items.ToArray();
        // True only if every item moved; a failure does not stop the remaining transfers.
        var success = true ;
        foreach( var item in items ) {
            var transferred = TransferItemToContainer(item, container);
            if( !transferred ) {
                success = false ;
            }
        }

        return success ;
    }

    //attempts to transfer all items to predetermined transfer container if one is set
    public bool TransferAll() {
        // Uses transferContainer only and ignores tempTransferContainer.
        return TransferAllToContainer(transferContainer);
    }

    virtual protected void OnTransferItemToContainer(Item item, ItemContainer container) {}

    virtual protected void OnItemInteraction(Item item) {
        //no transfer containers, perform regular click effect
        if( !transferContainer && !tempTransferContainer ) {
            item.DoClickEffect();
        }
        //stackable items must have count given before transfer
        else if( item.isStackable && currentTransferContainer.canRecievePartialStacks ) {
            // The dialog is used only when the target accepts partial stacks. Otherwise stackable
            // items fall through to a whole transfer like any other item.
            OpenTransferCountDialog(item, currentTransferContainer);
        }
        //non-stackable items are transferred automatically
        else if( !TransferItem(item) ) {
            // canAlwaysClick makes a failed transfer fall back to the click effect.
            if( item.canAlwaysClick )
                item.DoClickEffect();
        }
    }

    void OpenTransferCountDialog(Item item, ItemContainer targetContainer) {
        //remember item
        _transferItem = item ;
        // The count is limited to the current stack size and starts at 1.
        OptionsWindow.instance.maxNumber = item.stackSize ;
        OptionsWindow.instance.textNumber = 1 ;
        OptionsWindow.InitButton1("OK",OnTransferDialogOK);
        OptionsWindow.InitButton2("Cancel");
        OptionsWindow.InitLabelText("Count");
        OptionsWindow.InitNumberText(1);
        OptionsWindow.OpenWindow();
    }

    void OnTransferDialogOK() {
        var count = OptionsWindow.instance.textNumber ;
        // TransferPartial resolves the target again at this moment, from tempTransferContainer or
        // transferContainer.
        TransferPartial(_transferItem,count);
        _transferItem = null ;
    }

    void OnTransferDialogCancel() {
        _transferItem = null ;
    }

    ////virtual functions///

    protected virtual void OnPreAddItem(Item item) {}
    protected virtual void OnAddItem(Item item) {}
    protected virtual void OnRemoveItem(Item item) {}
}
