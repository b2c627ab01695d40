using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On-screen hints, each under a key so the script that added it can take it away again. All
/// current hints are shown together, one per line, in the order they were first added. Showing
/// and hiding the whole element (Show/Hide, the HUD toggle) works as for any GUIObject.
/// </summary>
public class HelpText : GUIObject
{
	public static HelpText instance;

	List<string> _keys = new List<string>();
	Dictionary<string, string> _texts = new Dictionary<string, string>();

	/// <summary>
	/// A key already shown gets the new text in its old place.
	/// </summary>
	public void AddHelpText(string key, string helpText)
	{
		if(!_texts.ContainsKey(key))
		{
			_keys.Add(key);
		}
		_texts[key] = helpText;
		UpdateText();
	}

	public void RemoveHelpText(string key)
	{
		if(_texts.Remove(key))
		{
			_keys.Remove(key);
			UpdateText();
		}
	}

	protected override void OnAwake()
	{
		instance = this;
		UpdateText();
	}

	void UpdateText()
	{
		List<string> lines = new List<string>();
		foreach(string key in _keys)
		{
			lines.Add(_texts[key]);
		}
		text.text = string.Join("\n", lines.ToArray());
	}
}
