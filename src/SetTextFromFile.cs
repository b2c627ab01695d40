/*
 * Sets a sibling GUIObject's text to element 1 of the pages JournalFileReader returns for the
 * assigned text asset.
 */
using UnityEngine;

public class SetTextFromFile : MonoBehaviour {
	public TextAsset textfile;

	void Start () {
		if(textfile)
		{
			GUIObject gui = GetComponent<GUIObject>();
			if(gui)
			{
				gui.text.text = JournalFileReader.GetPages(textfile)[1];	
			}
		}
	}
}
