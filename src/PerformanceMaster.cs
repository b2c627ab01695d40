using UnityEngine;

/// <summary>
/// A per-frame work budget for code that spreads big jobs (island generation, nav grids,
/// spawning and despawning) over several frames. A caller asks before or after each step and
/// yields a frame when refused. The budget refills every frame, and the first request of a frame
/// is always granted, so every caller moves on at least one step a frame.
/// </summary>
public static class PerformanceMaster
{
	public enum OperationType
	{
		Fast
	}

	public enum ExpensiveOperations
	{
		Destroys,
		Other
	}

	/// <summary>
	/// Units of work allowed in one frame. An ordinary step costs 2, a fast one 1, an expensive
	/// one 10.
	/// </summary>
	const int budgetPerFrame = 20000;

	static int _frame = -1;
	static int _spent;

	public static bool PermissionForOperation()
	{
		return PermissionForOperation(2);
	}

	public static bool PermissionForOperation(OperationType type)
	{
		return PermissionForOperation(1);
	}

	public static bool PermissionForOperation(ExpensiveOperations type)
	{
		return PermissionForOperation(10);
	}

	public static bool PermissionForOperation(int cost)
	{
		if(_frame != Time.frameCount)
		{
			_frame = Time.frameCount;
			_spent = 0;
		}
		if(_spent > 0 && _spent + cost > budgetPerFrame)
		{
			return false;
		}
		_spent += cost;
		return true;
	}
}
