using UnityEngine;

public class GUIToggleButton : GUIToggle
{
	//Update the text based on the current index.
	protected override void OnIndexChange()
	{
		text.text = values[currentIndex];
	}

	protected override void Start()
	{
		base.Start();
		// Without this call the label would show no value until the index first changes.
		OnIndexChange();	//This is done to update the starting text.
	}
}
