/*
 * Loads the game scene if the current save is valid, else opens the new-game window.
 */
using UnityEngine;

public class PlayButtonAction : MonoBehaviour {
	public GUIWindow newGameWindow;

	public void OnButtonPressed () {
		if (SaveMaster.IsValidSaveID(SaveMaster.currentSaveID)) {
			Application.LoadLevel("AlexsTestScene");
		}
		else {
			newGameWindow.Open();
		}
	}
}
