/*
 * Shows the configured info text or, when none is set, the argument as a string; if that argument
 * is not a string it returns false and shows nothing.
 */
using UnityEngine;

public class InfoTextAction : MonoBehaviour, IAction {
	public string infoText;

	public bool DoAction(object o) {
		string messageToDisplay;

		if(string.IsNullOrEmpty(infoText)) {
			messageToDisplay = o as string;
			if(messageToDisplay == null) {
				return false;
			}
		}
		else {
			messageToDisplay = infoText;
		}
		
		GUIMaster.ShowInfoText(messageToDisplay);

		return true;
	}
}
