using UnityEngine;
using System;

/// <summary>
/// The old GUI's number dialog: a label, a number the player edits in numberText, and two buttons.
/// A press stores the number, clamped to 1..maxNumber, in textNumber, runs the button's callback
/// and closes the window.
/// </summary>
public class OptionsWindow : GUIWindow
{
	public GUIObject labelText;
	public GUIObject numberText;
	public GUIButton button1;
	public GUIButton button2;

	public int maxNumber = 1;
	public int textNumber = 1;

	public static OptionsWindow instance;

	Action _button1Action;
	Action _button2Action;

	public static void InitButton1(string label, Action action)
	{
		instance.button1.text.text = label;
		instance._button1Action = action;
	}

	public static void InitButton2(string label)
	{
		InitButton2(label, null);
	}

	public static void InitButton2(string label, Action action)
	{
		instance.button2.text.text = label;
		instance._button2Action = action;
	}

	public static void InitLabelText(string text)
	{
		instance.labelText.text.text = text;
	}

	public static void InitNumberText(int number)
	{
		instance.numberText.text.text = number.ToString();
	}

	public static void OpenWindow()
	{
		instance.Open();
	}

	public static void CloseWindow()
	{
		instance.Close();
	}

	protected override void OnAwake()
	{
		instance = this;
	}

	protected override void OnStart()
	{
		base.OnStart();
		button1.buttonPressedEvent += OnButton1Pressed;
		button2.buttonPressedEvent += OnButton2Pressed;
	}

	void OnButton1Pressed()
	{
		Answer(_button1Action);
	}

	void OnButton2Pressed()
	{
		Answer(_button2Action);
	}

	void Answer(Action action)
	{
		// Text that is not a number keeps the number the caller set.
		int number;
		if(!int.TryParse(numberText.text.text.Trim(), out number))
		{
			number = textNumber;
		}
		textNumber = Mathf.Clamp(number, 1, maxNumber);

		_button1Action = null;
		_button2Action = null;
		if(action != null)
		{
			action();
		}
		Close();
	}
}
