using System.Collections.Generic;

/// <summary>
/// The items bound to one hotkey. Each press uses the next one, wrapping around.
/// </summary>
public class HotkeyItemSet
{
	public List<Item> items = new List<Item>();
	int _nextIndex;

	public void RemoveItem(Item item)
	{
		items.Remove(item);
	}

	/// <summary>
	/// Returns null when the set is empty. Destroyed items (left behind by a load or a used-up
	/// stack) are dropped from the set first.
	/// </summary>
	public Item NextItem()
	{
		items.RemoveAll(i => i == null);
		if(items.Count == 0)
		{
			_nextIndex = 0;
			return null;
		}

		if(_nextIndex >= items.Count)
		{
			_nextIndex = 0;
		}
		Item item = items[_nextIndex];
		_nextIndex = (_nextIndex + 1) % items.Count;
		return item;
	}
}
