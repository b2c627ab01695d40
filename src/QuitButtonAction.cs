/*
 * After a Yes in GUIMaster's confirmation dialog, this either quits the application or loads the
 * MainMenu scene, depending on quitToDesktop; No does nothing.
 */
using UnityEngine;

public class QuitButtonAction : MonoBehaviour
{
	public bool quitToDesktop = true;
	public string dialogMessage = "Are you sure you want to quit? You will loose any unsaved progress.";

	public void OnButtonPressed()
	{
		GUIMaster.OpenDialog( dialogMessage, "Yes", "No", DialogCallback );
	}

	private void DialogCallback( bool answer ) {
		if( answer ) {
			if( quitToDesktop ) {
				Application.Quit();	
			}
			else {
				Application.LoadLevel("MainMenu");	
			}
		}
	}
}
