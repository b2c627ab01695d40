/*
 * Holds an item's identity, stack count, activation state and display text, and reports changes
 * through observers, events and Unity messages. Containers call NotifyOfChangedItemContainer when
 * they take the item. Stacking is done by ModifyStackSize and CombineStacksFlexible, which destroy
 * the object when its count reaches zero. On Start the item builds its full title and description
 * from its prefixes, suffixes and the IDescription components under it. On destroy it drops its
 * hotkey binding and asks an ancestor to remove it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//attach this script to every item prefab
//create child game object that contains effects
public class Item : MonoBehaviour, IDescription {
    /// <summary>
    /// Items with equal id are treated as the same kind: containers merge their stacks, and
    /// CombineStacksFlexible refuses anything else.
    /// </summary>
    public int id;
    public Texture icon;
    public string title;
    [HideInInspector]
    public string fullTitle;
    public string flareText;
    /// <summary>
    /// Zero or less makes the item unstackable; see isStackable.
    /// </summary>
    public int maxStackSize;
    [HideInInspector]
    public bool inInventory; //whether or not the item is currently jiggling in someone's inventory
    public bool canActivate;
    public bool hasClickEffect;
    public bool canAlwaysClick; //if set, interaction with this item will still do the click effect even if 'hasClickEffect'
    public ItemRarity rarity;
    public List<string> prefixes = new List<string>();
    public List<string> suffixes = new List<string>();
    public int price = 1;
    public bool unsellable;
    public List<ItemTag> tags = new List<ItemTag>();
    public List<string> metaTags = new List<string>(); //dynamic
    bool _selected;
    bool _selectable;
    int _stackSize = 1;
    bool _isActive = false;
    /// <summary>
    /// -1 means no hotkey binding, and OnDestroy uses it to decide whether to unbind.
    /// </summary>
    int _hotButtonNumber = -1;
    IDescription[] attachedDescribables;
    string fullDescription;
    ItemContainer _currentItemContainer;

    public event System.Action changedItemContainersEvent;
    public event System.Action<bool, Item> activationStateChangedEvent;
    public event System.Action<int> hotButtonChangeEvent;
    public Observer onStackCountChange = new Observer();
    public Observer onActivate = new Observer();
    public Observer onDeactivate = new Observer();
    public event System.Action addedToInventoryEvent;

    /// <summary>
    /// Only acts when the direct parent holds an ItemContainer, which then decides between a
    /// transfer and the click effect.
    /// </summary>
    public void Interact() {
        if( transform.parent ) {
            var itemContainer = transform.parent.GetComponent<ItemContainer>();
            if( itemContainer ) {
                itemContainer.HandleItemInteraction(this);
            }
        }
    }

    public void Activate() {
        isActive = true ;
    }

    public void Deactivate() {
        isActive = false ;
    }

    public void ToggleActivation() {
        isActive = isActive ? false : true ;
    }

    /// <summary>
    /// Reaches OnClickEffect on any component of this object, including the virtual one on Item
    /// itself and, for example, PrintOnClickEffect.
    /// </summary>
    public void DoClickEffect() {
        SendMessage("OnClickEffect", SendMessageOptions.DontRequireReceiver);
    }

    public void Select(bool state) {
        selected = state;
    }

    public void ToggleSelected() {
        if( selected )
            Select(false);
        else
            Select(true);
    }

    //returns whether or not the stack size modification failed
    public bool ModifyStackSize(int value) {
        // Returns true when the change is applied. Example with maxStackSize 10 and 4 held: +7
        // gives 11 and is refused. -4 gives 0, which queues the object for destruction while still
        // storing 0 and notifying.
        var newCount = value + _stackSize ;

        if( newCount > maxStackSize )
            return false ;

        if( newCount < 0 )
            return false ;

        if( newCount == 0 ) {
            Destroy(gameObject);
        }

        _stackSize = newCount ;
        onStackCountChange.Notify() ;

        return true ;
    }

    //add item's stack size to this, and set item's stack size to any modulo
    public bool CombineStacksFlexible(Item item) {
        // When the sum overflows, only the room left is moved and false is returned. Example with
        // max 10, this stack at 7 and the other at 5: 3 move, the other keeps 2, and this stack
        // becomes 10.
        if( item.id != id )
            return false ;

        var sumStackSize = item.stackSize + stackSize ;
        if( sumStackSize > maxStackSize ) {
            //min(value, maxStackSize)
            var difference = maxStackSize - stackSize ;

            //subtract maximum amount possible
            if( !item.ModifyStackSize(-difference) )
                Debug.LogError("Failed to modify stack size");

            //add to this stack
            if( !ModifyStackSize(difference) )
                Debug.LogError("Failed to modify stack size");

            return false ;
        }
        else {
            // Otherwise the whole other stack is added here and the other drops to zero, which
            // destroys it, and true is returned.
            ModifyStackSize(item.stackSize);
            item.ModifyStackSize(-item.stackSize);
            return true ;
        }
    }

    public bool SharesTag(Item item) {
        foreach( var tag in tags ) {
            if( item.tags.Contains(tag) ) {
                return true ;
            }
        }
        return false ;
    }

    public void RecalculateFullTitle() {
        // Example: prefixes Sharp, title Sword and suffixes Fire and Ice give "Sharp Sword of Fire
        // and Ice". With no prefixes, the title starts with a space.
        fullTitle = string.Join(" ",prefixes.ToArray())+" "+title ;

        if( suffixes.Count > 0 ) {
            fullTitle += " of "+string.Join(" and ",suffixes.ToArray());
        }
    }

    /// <summary>
    /// Title and description are cached here, so later changes to prefixes, suffixes or
    /// describables need RecalculateFullTitle or CalculateDescription to be called again.
    /// </summary>
    public virtual void Start() {
        RecalculateFullTitle();

        CalculateDescription();
    }

    void OnDestroy() {
        if( hotButtonNumber != -1 )
            HotkeyMaster.RemoveBinding(this);

        // Lets a parent container's RemoveItem drop this item from its list when it is destroyed,
        // for example by a stack reaching zero.
        SendMessageUpwards("RemoveItem",this,SendMessageOptions.DontRequireReceiver);
    }

    public bool HasTag(ItemTag tag) {
        if( tags.Contains(tag) )
            return true ;

        return false ;
    }

    public void NotifyOfChangedItemContainer(ItemContainer newContainer) {
        _currentItemContainer = newContainer ;
        if( changedItemContainersEvent != null ) changedItemContainersEvent() ;
    }

    public void CalculateDescription() {
        // Puts the flare text on its own line, followed by the joined descriptions of the other
        // IDescription parts. Effect and HitMessageModifier instances and null descriptions are
        // skipped. A trailing newline is added only when something was collected.
        var describables = gameObject.GetInterfacesInChildren<IDescription>(this);
        fullDescription = string.Empty ;
        if( flareText != string.Empty )
            fullDescription += flareText+"\n" ;
        var description = string.Empty ;
        foreach( var describable in describables ) {
            //ignore this instance
            if( describable == (IDescription)this )
                continue ;
            //ignore effects, they will gather their own description
            if( describable as Effect )
                continue ;
            //ignore HitMessageMod, it will gather its own description
            if( describable as HitMessageModifier )
                continue ;
            //finally, check for null
            if( describable.description != null ) {
                description += describable.description ;
            }
        }
        if( description != string.Empty )
            fullDescription += description+"\n" ;
    }

    virtual protected void OnClickEffect() {}

    public override string ToString() {
        var stackCount = string.Empty ;
        // Unstackable items print with an empty count, as " Sword"; stackable ones print as "5
        // Arrow".
        if( isStackable )
            stackCount = stackSize.ToString() ;
        return string.Format("{0} {1}",stackCount,title);
    }

    public void OnAddedToInventory() {
        if( addedToInventoryEvent != null )
            addedToInventoryEvent() ;
    }

    public bool selectable {
        get {
            return _selectable ;
        }
        set {
            _selectable = value ;
        }
    }

    public bool selected {
        get {
            return _selected ;
        }
        set {
            _selected = value ;
        }
    }

    public bool isStackable {
        get {
            return (maxStackSize > 0) ? true : false ;
        }
    }

    public int stackSize {
        get {
            return _stackSize ;
        }
        set {
            // Unstackable items ignore assignments. Values are clamped to 0..maxStackSize, and 0
            // queues destruction; for example, 15 with max 10 stores 10.
            if( !isStackable )
                return ;
            if( value > maxStackSize )
                value = maxStackSize ;
            else if( value < 0 )
                value = 0 ;
            if( value == 0 ) {
                Destroy(gameObject);
            }

            _stackSize = value ;
            onStackCountChange.Notify();
        }
    }

    public bool isActive {
        get {
            return _isActive ;
        }
        set {
            // Activation needs canActivate and a real change. Deactivation only needs the item to
            // be active, so it works even with canActivate off. Each change notifies the observer,
            // then the event, then broadcasts a message to this object and its children.
            if( value && canActivate && (value != _isActive) ) {
                _isActive = true ;
                onActivate.Notify();
                if( activationStateChangedEvent != null )
                    activationStateChangedEvent(true,this);
                BroadcastMessage("OnActivateItem",SendMessageOptions.DontRequireReceiver);
            }
            else if( !value && _isActive ) {
                _isActive = false ;
                onDeactivate.Notify();
                if( activationStateChangedEvent != null )
                    activationStateChangedEvent(false,this);
                BroadcastMessage("OnDeactivateItem",SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public int hotButtonNumber {
        get {
            return _hotButtonNumber ;
        }
        set {
            if( value != _hotButtonNumber ) {
                _hotButtonNumber = value ;
                if( hotButtonChangeEvent != null )
                    hotButtonChangeEvent(_hotButtonNumber);
            }
        }
    }

    public ItemContainer itemContainer {
        get {
            // Found by walking up the ancestors, and only returned if that container lists this
            // item. By contrast, currentItemContainer is the last container that announced itself
            // through NotifyOfChangedItemContainer.
            var container = transform.GetComponentInAncestors<ItemContainer>();
            if( container && container.items.Contains(this) ) {
                return container ;
            }
            return null ;
        }
    }

    public string description {
        get {
            return fullDescription ;
        }
    }

    public ItemContainer currentItemContainer {
        get {
            return _currentItemContainer ;
        }
    }

    public int modifiedPrice {
        get {
            if( currentItemContainer ) {
                // Rounded up after applying the container's factor; for example, price 3 with
                // priceMod 1.5 gives 5.
                return Mathf.CeilToInt(price*currentItemContainer.priceMod) ;
            }
            else {
                return price ;
            }
        }
    }

    Transform IDescription.transform {
        get {
            return transform ;
        }
    }
}
