using UnityEngine;
using System;

/// <summary>
/// The old GUI's modal question with two answers. Answering closes it and calls the callback
/// with true for the first answer.
/// </summary>
public class DialogGUI : GUIWindow
{
	public GUIObject messageText;
	public GUIButton trueButton;
	public GUIButton falseButton;

	Action<bool> _callback;

	protected override void OnStart()
	{
		base.OnStart();
		trueButton.buttonPressedEvent += OnTruePressed;
		falseButton.buttonPressedEvent += OnFalsePressed;
	}

	public void Open(string text, string optionTrue, string optionFalse, Action<bool> callback)
	{
		messageText.text.text = text;
		trueButton.text.text = optionTrue;
		falseButton.text.text = optionFalse;
		_callback = callback;
		Open();
	}

	void OnTruePressed()
	{
		Answer(true);
	}

	void OnFalsePressed()
	{
		Answer(false);
	}

	void Answer(bool answer)
	{
		Action<bool> callback = _callback;
		_callback = null;
		Close();
		if(callback != null)
		{
			callback(answer);
		}
	}
}
