/*
 * Builds random loot from weighted groups and adds it to an item container. Each group rolls once
 * against its chance, then draws count items by weight. Stackable items get a random size between
 * the loot entry's min and max. Random numbers come from a position-seeded RandomLibraryIterator
 * when positionBasedLoot is set, and from Unity's Random otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System ;

public class Lootable : Conditional {
    public ItemContainer itemContainer;
    public bool positionBasedLoot;
    public bool generateOnStart;
    public bool runActionsOnLootGen ;
    RandomLibraryIterator rnd;

    public List<LootGroup> lootGroups = new List<LootGroup>();

    public event Action lootGeneratedEvent ;

    public virtual void GenerateLoot() {
        // When the inherited conditions fail, nothing happens at all, including the event and the
        // actions.
        if( CheckConditions() ) {
            Item[] items = GenerateLootArray();
            foreach( Item item in items ) {
                itemContainer.AddItem(item);
            }
            if( lootGeneratedEvent != null ) lootGeneratedEvent() ;
            if( runActionsOnLootGen ) {
                var actions = gameObject.GetInterfaces<IAction>();
                foreach( var action in actions ) {
                    // Every IAction on this object runs with a null argument.
                    action.DoAction(null);
                }
            }
        }
    }

    public Item[] GenerateLootArray() {
        List<Item> items = new List<Item>();

        // Example: a group with chance 0.25 adds its items only when the roll between 0 and 1 is
        // below 0.25.
        foreach( LootGroup group in lootGroups ) {
            //group drop chance
            if( group.chance > GetRandomValue(0f,1f) ) { 
                //generate an item from set, and number of times dictated by group. the same
                //item could be generated more than once
                Item[] groupItems = GetItemFromLootGroup(group);
                items.AddRange(groupItems);
            }
        }

        return items.ToArray();
    }

    public Item[] GetItemFromLootGroup(LootGroup lootGroup) {
        List<Item> items = new List<Item>();

        for( int i = 0; i < lootGroup.count; ++i ) {

            // The selector is rebuilt for each draw from the same weights; for example, weights 1
            // and 3 give a roll between 0 and 4.
            WeightedSelector<LootItem> uniformWeightSelector = new WeightedSelector<LootItem>();
            foreach( var item in lootGroup.items ) {
                uniformWeightSelector.Add(item, item.chance);
            }
            var randomValue = GetRandomValue(0f,uniformWeightSelector.GetTotalWeight());
            var lootItem = uniformWeightSelector.Select(randomValue);

            items.Add(GenerateLootItem(lootItem));
        }

        return items.ToArray();
    }

    Item GenerateLootItem(LootItem lootItem) {
        //create instance
        var itemObj = Instantiate(lootItem.prefab) as GameObject;
        var item = itemObj.GetComponent<Item>();
        //give it a stack size if it's stackable
        if( item.isStackable ) {
            // Rounded to the nearest integer and then clamped by the stackSize setter; for
            // example, min 1 and max 3 gives 1, 2 or 3.
            item.stackSize = Mathf.RoundToInt(GetRandomValue(lootItem.minStackSize,lootItem.maxStackSize)) ;
        }

        return item ;
    }

    // Use this for initialization
    protected override void Start () {
        if( itemContainer == null )
            itemContainer = GetComponentInChildren<ItemContainer>();
        // rnd must exist before GenerateLoot below, because GetRandomValue reads it whenever
        // positionBasedLoot is set. It is seeded from the x and z of the virtual position.
        if( positionBasedLoot ) {
            //seed rnd with position values
            var virtualPos = transform.GetVirtualPosition();
            rnd = new RandomLibraryIterator(virtualPos.x,virtualPos.z);
        }
        if( generateOnStart )
            GenerateLoot();
    }

    virtual protected float GetRandomValue(float min, float max) {
        if( positionBasedLoot ) {
            return rnd.NextRange(min,max);
        }
        else {
            return UnityEngine.Random.Range(min,max);
        }
    }
}
