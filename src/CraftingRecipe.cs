/*
 * Matches ingredients against a recipe's components and performs the craft. HaveRequiredItems
 * loads the components as buckets and the items as ingredients into a CraftingSort, and on success
 * stores the matched pairs in bucketIngredientPairs. Craft relies on that field, so
 * HaveRequiredItems must succeed before RemoveRequiredItems and BuildPassObject run. Craft then
 * sums the ingredients' powers into a CraftingTreePassObject, clears the pairs, consumes
 * itemsToConsume and passes the object to each child CraftingTreeNode through CheckPower.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CraftingRecipe : IconObject {
  /// <summary>
  /// Each listed item loses one unit from the source container on every successful craft, whatever
  /// ingredients matched.
  /// </summary>
  [HideInInspector]
  public List< CraftingItem > itemsToConsume;
  /// <summary>
  /// Filled by HaveRequiredItems and cleared by Craft once the powers have been built.
  /// </summary>
  public List< CraftingSortBucketIngredientPair< CraftingSortPassObject > > bucketIngredientPairs;
  public float craftTime = 1.0f;
  public List< CraftingRecipeComponent > recipeComponents = new List< CraftingRecipeComponent >();

  /// <summary>
  /// Flattens the sort's pairs into plain component/item pairs for summing powers.
  /// </summary>
  private class BucketIngredientPair {
    public CraftingRecipeComponent bucket;
    public CraftingItem ingredient;
    public BucketIngredientPair(CraftingRecipeComponent bucket, CraftingItem ingredient) {
      this.bucket = bucket;
      this.ingredient = ingredient;
    }

    public static List< BucketIngredientPair > GetListFromCraftingSortPassObjectArray(List< CraftingSortBucketIngredientPair< CraftingSortPassObject > > passObjectArray) {
      var list = new List< BucketIngredientPair >();
      foreach (var sortPair in passObjectArray) {
        BucketIngredientPair pair = new BucketIngredientPair(sortPair.bucket.craftingRecipeComponent, sortPair.ingredient.craftingItem);
        list.Add(pair);
      }
      return list;
    }
  }

  public bool Craft(ItemContainer itemContainer, ItemContainer resultItemContainer) {
    // Besides testing, this call sets bucketIngredientPairs, which the next two calls read.
    if (HaveRequiredItems(itemContainer.GetCraftingItems())) {
      RemoveRequiredItems(itemContainer);
      CraftingTreePassObject passObject = BuildPassObject(resultItemContainer);
      bucketIngredientPairs = null;
      ConsumeComponents(itemContainer);

      // Only direct children are visited, in hierarchy order.
      foreach (Transform child in transform) {
        CraftingTreeNode node = child.GetComponent< CraftingTreeNode >();
        if (node) {
          node.CheckPower(passObject);
        }
      }

      return true;
    }
    return false;
  }

  public bool HaveRequiredItems(List< CraftingItem > items) {
    CraftingSort<CraftingSortPassObject> sort = new CraftingSort< CraftingSortPassObject >();
    AddBuckets(sort, recipeComponents);
    AddIngredients(sort, items);
    if (sort.DoesSolutionExist()) {
      // Buckets left unfilled are allowed only when their components are optional.
      CraftingSortPassObject[] emptyBuckets = sort.GetEmptyBucketReferences();
      if (AreAnyBucketsRequired(emptyBuckets)) {
        return false;
      }

      bucketIngredientPairs = sort.GetBucketIngredientPairs();
      foreach (var pair in bucketIngredientPairs) {
        var recipeComponent = pair.bucket.craftingRecipeComponent;
        var ingredient = pair.ingredient.craftingItem;
        int count = recipeComponent.count;
        // A count of 0 or less skips the stack check; with count 3, a stack of 2 fails.
        if (count > 0) {
          int stackSize = ingredient.GetComponent< Item >().stackSize;
          if (stackSize < count) {
            return false; // not enough stuff
          }
        }
      }
      return true;
    }
    return false;
  }

  void RemoveRequiredItems(ItemContainer itemContainer) {
    foreach (var pair in bucketIngredientPairs) {
      var recipeComponent = pair.bucket.craftingRecipeComponent;
      var ingredient = pair.ingredient.craftingItem;
      // Removal is skipped if either the recipe component or the ingredient is marked notConsumed.
      if (!recipeComponent.notConsumed && !ingredient.componentTags.notConsumed) {
        int count = 0;
        // Each unit rolls separately: count 4 with consumeChancePer 0.5 can remove anywhere from 0
        // to 4 units.
        for (int i = 0; i < recipeComponent.count; i++) {
          if (Random.value <= recipeComponent.consumeChancePer) {
            count++;
          }
        }
        Item ingredientItem = ingredient.GetComponent< Item >();
        itemContainer.RemoveItem(ingredientItem, count);
      }
    }
  }

  void AddBuckets(CraftingSort< CraftingSortPassObject > sorter, List< CraftingRecipeComponent > components) {
    foreach (CraftingRecipeComponent recipeComponent in components) {
      List< int > componentIDs = recipeComponent.GetComponentIDArray().ToList();
      // Buckets carry a component and a null item, and ingredients the reverse, which is how
      // AreAnyBucketsRequired tells them apart.
      CraftingSortPassObject passObject = new CraftingSortPassObject(null, recipeComponent);
      sorter.AddBucket(passObject, componentIDs);
    }
  }

  void AddIngredients(CraftingSort< CraftingSortPassObject > sorter, List< CraftingItem > craftingItems) {
    foreach (CraftingItem item in craftingItems) {
      List< int > componentIDs = item.componentTags.GetComponentIDArray().ToList();
      CraftingSortPassObject passObject = new CraftingSortPassObject(item, null);
      sorter.AddIngredient(passObject, componentIDs);
    }
  }

  bool AreAnyBucketsRequired(CraftingSortPassObject[] passObjects)
	{
		foreach(CraftingSortPassObject passObject in passObjects) {
      // A null component marks an ingredient entry, not a recipe bucket.
      if (passObject.craftingRecipeComponent != null) {
        if (!passObject.craftingRecipeComponent.isOptional) {
          return true;
        }
      }
		}
		return false;
	}

	CraftingTreePassObject BuildPassObject(ItemContainer itemContainer)
	{
		CraftingTreePassObject passObject = new CraftingTreePassObject();
    passObject.itemContainer = itemContainer;
		var pairList = BucketIngredientPair.GetListFromCraftingSortPassObjectArray(bucketIngredientPairs);
    foreach (var pair in pairList) {
      var powerList = pair.ingredient.craftingPowers;
      foreach (var power in powerList) {
        // Powers sharing a tag merge: Fire 2 and Fire 3 from two ingredients become one Fire 5.
        bool found = false;
        foreach (var passPower in passObject.powerList) {
          if (passPower.tag == power.tag) {
            passPower.power += power.power;
            found = true;
            break;
          }
        }
        if (!found) {
          // A fresh CraftingPower is used so that summing never changes the ingredient's own power
          // values.
          CraftingPower newPower = new CraftingPower();
          newPower.tag = power.tag;
          newPower.power = power.power;
          passObject.powerList.Add(newPower);
        }
      }
    }
    return passObject;
	}

  void ConsumeComponents(ItemContainer itemContainer) {
    foreach (var craftingItem in itemsToConsume) {
      Item item = craftingItem.GetComponent< Item >();
      if (item) {
        bool destroyItem = true;
        // Stackable items only lose one unit; non-stackable ones are also destroyed.
        if (item.isStackable) {
          destroyItem = false;
        }
        itemContainer.RemoveItem(item, 1);
        if (destroyItem) {
          print("destorying " + item.name);
          Destroy(item.gameObject);
        }
      }
    }
  }
}
