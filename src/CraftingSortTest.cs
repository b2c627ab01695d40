/*
 * Fills a string-keyed crafting sort from two inspector lists, adding the buckets before the
 * ingredients, then prints whether a solution exists and the names of the buckets left empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class CraftingSortTest : MonoBehaviour {
	public List<CraftingSortTestObject> ingredients = new List<CraftingSortTestObject>(); 
	public List<CraftingSortTestObject> buckets = new List<CraftingSortTestObject>(); 
	
	// Use this for initialization
	void Start () {
		CraftingSort<string> sort = new CraftingSort<string>();
		
		AddBuckets(sort);
		AddIngredients(sort);
		
		print(sort.DoesSolutionExist());
		
		print("leftover buckets are : ");
		string[] results = sort.GetEmptyBucketReferences();
		
		foreach(string bucketName in results){
			print(bucketName);
		}
	}
	
	void AddBuckets(CraftingSort<string> sort){
		foreach(CraftingSortTestObject bucket in buckets){
			// Each test object's name becomes the key under which its values are registered.
			sort.AddBucket(bucket.name,bucket.values);
		}
	}
	
	void AddIngredients(CraftingSort<string> sort){
		foreach(CraftingSortTestObject ingredient in ingredients){
			sort.AddIngredient(ingredient.name,ingredient.values);
		}
	}
}
