/*
 * Sets the master and music volume sliders from GameOptionsMaster's stored volumes in Start and
 * whenever RefreshOptions is called, which also raises the sliders' change events.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundMenuRefresher : MonoBehaviour 
{
	public Slider 	masterVolumeSlider;
	public Slider 	musicVolumeSlider;

	public void RefreshOptions()
	{
		masterVolumeSlider.value = GameOptionsMaster.instance.masterVolume;
		musicVolumeSlider.value = GameOptionsMaster.instance.musicVolume;
	}
	
	private void Start()
	{
		RefreshOptions();
	}
}
