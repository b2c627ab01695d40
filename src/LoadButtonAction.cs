/*
 * Asks for confirmation in GUIMaster's dialog and runs SaveMaster.InitialLoad only when the answer
 * is Yes.
 */
using UnityEngine;

public class LoadButtonAction : MonoBehaviour
{
	public string dialogMessage = "Are you sure you want to load? You will lose any unsaved progress";

	public void OnButtonPressed()
	{
		GUIMaster.OpenDialog( dialogMessage, "Yes", "No", DialogCallback );
	}

	private void DialogCallback( bool answer ) {
		if( answer ) {
			SaveMaster.InitialLoad();	
		}
	}
}
