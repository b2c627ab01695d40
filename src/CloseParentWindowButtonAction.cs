/*
 * Closes the nearest GUIWindow among this object's ancestors, if there is one.
 */
using UnityEngine;

public class CloseParentWindowButtonAction : MonoBehaviour
{
	public void OnButtonPressed() {
		GUIWindow window = transform.GetComponentInAncestors<GUIWindow>();

		if( window ) {
			window.Close();	
		}
	}
}
