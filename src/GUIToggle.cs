using UnityEngine;

/// <summary>
/// A GUIButton that steps through values on each press; index 1 means "on" for two-valued toggles.
/// </summary>
public class GUIToggle : GUIButton
{
	public int currentIndex;
	public string[] values = new[] { "Off", "On" };

	protected override void Start()
	{
		base.Start();
		buttonPressedEvent += NextIndex;
	}

	void NextIndex()
	{
		currentIndex = values.Length > 0 ? (currentIndex + 1) % values.Length : 1 - currentIndex;
		OnIndexChange();
	}

	protected virtual void OnIndexChange()
	{
	}
}
