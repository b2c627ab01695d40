/*
 * Pairs an empty button-press handler with a dialog callback that runs SaveMaster.InitialLoad when
 * the answer is true.
 */
using UnityEngine;

public class OptionsWindowButtonAction : MonoBehaviour
{
	public void OnButtonPressed()
	{

	}

	private void DialogCallback( bool answer ) {
		if( answer ) {
			SaveMaster.InitialLoad();	
		}
	}
}
