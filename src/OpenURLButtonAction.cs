/*
 * Opens the configured URL in an external browser, but only after the player accepts a
 * confirmation dialog that uses the configured message and button labels.
 */
using UnityEngine;

public class OpenURLButtonAction : MonoBehaviour
{
	public string URL;
	public string dialogText = "This will open an external web browser. Is this ok?";
	public string yesText = "Yes";
	public string noText = "Cancel";

	public void OnButtonPressed()
	{
		GUIMaster.OpenDialog( dialogText, yesText, noText, OnDialogCallback );
	}

	private void OnDialogCallback( bool answer ) {
		if( answer ) {
			Application.OpenURL( URL );	
		}
	}
}
