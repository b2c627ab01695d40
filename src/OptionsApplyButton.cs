/*
 * Apply button that sends OnOptionsApply to its parent and all of the parent's descendants, then
 * saves the global options.
 */
using UnityEngine;

public class OptionsApplyButton : MonoBehaviour
{
	public void OnApply()
	{
		transform.parent.BroadcastMessage("OnOptionsApply");
		
		GameOptionsMaster.instance.saveGlobalOptions();
	}
	
	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<GUIButton>().buttonPressedEvent += OnApply;
	}
}
