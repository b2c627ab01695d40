/*
 * Labels a slider's current step by truncating the slider value to an integer and using it as an
 * index into textValues, so a value of 3 shows "High". The slider's range must stay between 0 and
 * textValues.Length - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderOptionController : MonoBehaviour 
{
	public Text 	optionText;
	public Slider	optionSlider;
	public string[] textValues = new[]{"Off","Low","Medium","High","Very High","Ultra"};

	public void updateText()
	{
		if (optionText == null)
			return;
		
		optionText.text = textValues[(int)optionSlider.value];
	}

	private void Start()
	{
		optionText.text = textValues[(int)optionSlider.value];
	}
}
