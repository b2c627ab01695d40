/// <summary>
/// A bucket and the ingredient that CraftingSort put in it.
/// </summary>
public class CraftingSortBucketIngredientPair<T>
{
	public T bucket;
	public T ingredient;

	public CraftingSortBucketIngredientPair(T bucket, T ingredient)
	{
		this.bucket = bucket;
		this.ingredient = ingredient;
	}
}
