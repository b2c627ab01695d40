/*
 * Holds the CraftingRecipe components under this object and finds the recipes an ingredient list
 * satisfies. FindMatchingRecipe returns the first match in hierarchy order, or null.
 * FindMatchingRecipes returns every match. Each test calls HaveRequiredItems, which also stores
 * that recipe's matched pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecipeBook : MonoBehaviour
{
  List< CraftingRecipe > _recipeList;
  public List< CraftingRecipe > recipeList {
    get {
      // Gathered once on first access and cached, so recipes added to the children later are not
      // seen.
      if(_recipeList == null) {
        CraftingRecipe[] childRecipes = GetComponentsInChildren< CraftingRecipe >();
        _recipeList = new List< CraftingRecipe >(childRecipes);
      }
      return _recipeList;
    }
  }

  public CraftingRecipe FindMatchingRecipe (List< CraftingItem > requiredComponents)
  {
    foreach (var recipe in recipeList) {
      if (recipe.HaveRequiredItems(requiredComponents)) {
        return recipe;
      }
    }
    return null;
  }

  public List< CraftingRecipe > FindMatchingRecipes(List< CraftingItem > requiredComponents) {
    List< CraftingRecipe > results = new List< CraftingRecipe >();
    foreach(var recipe in recipeList) {
      if(recipe.HaveRequiredItems(requiredComponents)) {
        results.Add(recipe);
      }
    }
    return results;
  }
}
