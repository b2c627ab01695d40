/*
 * Logs flagKey and its saved int whenever the button value toggles.
 */
using UnityEngine;

public class CheckIntFlagValue : BooleanSwitch
{
	public string flagKey;

	protected override void OnButtonPressed()
	{
		int val = SaveFlags.instance.GetInt(flagKey);
		print(flagKey + ": " + val);
		
	}
}
