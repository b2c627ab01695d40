/*
 * Freezes game time while the attached sliding window is open and restores normal speed when it
 * slides closed.
 */
using UnityEngine;

[RequireComponent(typeof(GUISlidingWindow))]
public class PauseOnWindowSlideOpen : MonoBehaviour {
	void Start () {
		GetComponent<GUISlidingWindow>().WindowSlidOpenEvent += OnWindowSlide;
	}
	
	void OnWindowSlide(bool isOpen)
	{
		if(isOpen)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
}
