/*
 * Every frame while drawn, sets the texture color either to color1 alone or to a smooth
 * sine-driven blend between color1 and color2.
 */
using UnityEngine;
using System.Collections;

public class GUIColorAlternator : GUIObject
{
	public Color color1 = Color.black;
	public Color color2 = Color.white;
	public float speed = 1.0f;
	public bool alternate = true;

	protected override void OnAwake()
	{
		StartCoroutine(AlternateColors());
	}

	IEnumerator AlternateColors()
	{
		while(true)
		{
			if(appearance.draw)
			{
				if(alternate)
				{
					// blend swings between 0 and 1: with Time.time * speed at pi/2 it is 1, giving
					// pure color1, and at 3pi/2 it is 0, giving pure color2.
					float blend = (Mathf.Sin(Time.time * speed) + 1) / 2;
					Color c1 = color1 * blend;
					Color c2 = color2 * (1.0f - blend);
					appearance.textureColor = c1 + c2;
				}
				else
				{
					appearance.textureColor = color1;
				}
			}
			yield return null;
		}
	}
}
