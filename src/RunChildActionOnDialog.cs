/*
 * Opens a two-choice dialog and, on a true answer, runs every IAction on the immediate children
 * with a null argument.
 */
using UnityEngine;

public class RunChildActionOnDialog : MonoBehaviour, IAction {
	public string dialogText;
	public string dialogTrue = "Yes";
	public string dialogFalse = "No";

	public bool DoAction(object o) {
		GUIMaster.OpenDialog(dialogText, dialogTrue, dialogFalse, OnDialog);
		// The answer comes later through OnDialog, so this true reports only that the dialog
		// opened, not the children's results.
		return true;
	}

	void OnDialog(bool dialogAnswer) {
		if(dialogAnswer) {
			IAction[] actions = gameObject.GetInterfacesInImmediateChildren<IAction>();
			foreach(IAction a in actions) {
				a.DoAction(null);
			}
		}
	}
}
