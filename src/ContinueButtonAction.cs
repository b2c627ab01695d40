/*
 * Loads the game scene when the current save ID is valid; otherwise the press does nothing.
 */
using UnityEngine;

public class ContinueButtonAction : MonoBehaviour
{
	public GUIWindow newGameWindow;

	public void OnButtonPressed()
	{
		if( SaveMaster.IsValidSaveID( SaveMaster.currentSaveID ) )
		{
			Application.LoadLevel("JohnsTestScene");
		}
		else // No valid save
		{
		}
	}
}
