/*
 * Closes the enclosing window and asks for confirmation. A yes clears all saves. Either answer
 * reopens the enclosing window.
 */
using UnityEngine;

public class MainMenuClearSavesButtonAction : MonoBehaviour {
	
	public string dialogMessage = "This will erase all saved data. Are you sure?";

	public void OnButtonPressed () {
		GUIWindow thisWindow = transform.GetComponentInAncestors<GUIWindow>();
		thisWindow.Close();
		GUIMaster.OpenDialog(dialogMessage, "Yes", "No", DialogCallback);
	}

	private void DialogCallback(bool answer) {
		if (answer) {
			SaveMaster.ClearSaves();
		}
		// don't know which window is currently open
		GUIWindow thisWindow = transform.GetComponentInAncestors<GUIWindow>();
		thisWindow.Open();
	}
}
