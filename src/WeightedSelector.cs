using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks one of the added entries with a chance proportional to its weight. An empty selector
/// selects default(T).
/// </summary>
public class WeightedSelector<T>
{
	List<T> _items = new List<T>();
	List<float> _weights = new List<float>();
	float _totalWeight;

	public void Add(T item, float weight)
	{
		_items.Add(item);
		_weights.Add(weight);
		_totalWeight += weight;
	}

	public float GetTotalWeight()
	{
		return _totalWeight;
	}

	/// <summary>
	/// r is a point in 0..GetTotalWeight(): the entry whose share of the running total holds r is
	/// chosen, so with weights 1, 2 and 3, r = 2.5 gives the second. r at or past the total gives
	/// the last entry that has a weight, since Random.Range can return its maximum.
	/// </summary>
	public T Select(float r)
	{
		if(_items.Count == 0)
		{
			return default(T);
		}

		float cumulative = 0f;
		int last = _items.Count - 1;
		for(int i = 0; i < _items.Count; i++)
		{
			cumulative += _weights[i];
			if(r < cumulative)
			{
				return _items[i];
			}
			if(_weights[i] > 0f)
			{
				last = i;
			}
		}
		return _items[last];
	}

	public T Select()
	{
		return Select(Random.Range(0f, _totalWeight));
	}
}
