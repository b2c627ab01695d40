using System.Collections.Generic;

/// <summary>
/// Matches ingredients to recipe buckets. A bucket and an ingredient fit when their ID lists share
/// a value; each bucket takes at most one ingredient and each ingredient one bucket. The match is a
/// maximum bipartite matching, built bucket by bucket in the order they were added, so when not
/// every bucket can be filled the earlier buckets are the ones filled.
/// </summary>
public class CraftingSort<T>
{
	class Entry
	{
		public T reference;
		public HashSet<int> ids;
		public int match = -1;

		public Entry(T reference, IEnumerable<int> ids)
		{
			this.reference = reference;
			this.ids = new HashSet<int>(ids);
		}
	}

	List<Entry> _buckets = new List<Entry>();
	List<Entry> _ingredients = new List<Entry>();
	bool _solved;
	int _matchCount;

	public void AddBucket(T reference, IEnumerable<int> ids)
	{
		_buckets.Add(new Entry(reference, ids));
		_solved = false;
	}

	public void AddIngredient(T reference, IEnumerable<int> ids)
	{
		_ingredients.Add(new Entry(reference, ids));
		_solved = false;
	}

	/// <summary>
	/// True when every ingredient gets a bucket of its own. Buckets may be left empty.
	/// </summary>
	public bool DoesSolutionExist()
	{
		Solve();
		return _matchCount == _ingredients.Count;
	}

	public T[] GetEmptyBucketReferences()
	{
		Solve();
		List<T> empty = new List<T>();
		foreach(Entry bucket in _buckets)
		{
			if(bucket.match == -1)
			{
				empty.Add(bucket.reference);
			}
		}
		return empty.ToArray();
	}

	/// <summary>
	/// The filled buckets with their ingredients, in bucket order.
	/// </summary>
	public List<CraftingSortBucketIngredientPair<T>> GetBucketIngredientPairs()
	{
		Solve();
		List<CraftingSortBucketIngredientPair<T>> pairs = new List<CraftingSortBucketIngredientPair<T>>();
		foreach(Entry bucket in _buckets)
		{
			if(bucket.match != -1)
			{
				pairs.Add(new CraftingSortBucketIngredientPair<T>(bucket.reference, _ingredients[bucket.match].reference));
			}
		}
		return pairs;
	}

	void Solve()
	{
		if(_solved)
		{
			return;
		}

		foreach(Entry bucket in _buckets)
		{
			bucket.match = -1;
		}
		foreach(Entry ingredient in _ingredients)
		{
			ingredient.match = -1;
		}

		// Kuhn's augmenting paths from each bucket; a bucket once filled stays filled.
		_matchCount = 0;
		for(int b = 0; b < _buckets.Count; b++)
		{
			bool[] visited = new bool[_ingredients.Count];
			if(Augment(b, visited))
			{
				_matchCount++;
			}
		}
		_solved = true;
	}

	bool Augment(int b, bool[] visited)
	{
		Entry bucket = _buckets[b];
		for(int i = 0; i < _ingredients.Count; i++)
		{
			if(visited[i] || !bucket.ids.Overlaps(_ingredients[i].ids))
			{
				continue;
			}
			visited[i] = true;

			int holder = _ingredients[i].match;
			if(holder == -1 || Augment(holder, visited))
			{
				_ingredients[i].match = b;
				bucket.match = i;
				return true;
			}
		}
		return false;
	}
}
