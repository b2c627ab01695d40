/*
 * Switches the new-game form between default and custom seed: it stores the choice, sets the
 * animator's Custom flag and changes the seed-type label.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewgameController : MonoBehaviour {
	
	public bool _isCustomSeed = false;
	public Text SeedTypeLabel;
	public Animator worldSeedAnimator;
	
	public void ToggleSeedType(bool custom) 
	{
		_isCustomSeed = custom;
		worldSeedAnimator.SetBool("Custom", custom);
		if(custom) 
		{
			SeedTypeLabel.text = "Custom";
		}
		else
		{
			SeedTypeLabel.text = "Default";
		}
	}

	void Start () {
	
	}
}
