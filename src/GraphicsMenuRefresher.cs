/*
 * Copies the current values from GameOptionsMaster's instance into the graphics and controls menu,
 * so its toggles and sliders show the stored settings each time RefreshOptions is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicsMenuRefresher : MonoBehaviour {

	public Toggle 	oldOceanGraphics;
	public Toggle 	forwardRendering;
	public Toggle 	sunshafts;
	public Toggle 	bloom;
	public Toggle 	hdr;
	public Toggle 	shadows;
	public Toggle 	invertYAxis;
	public Toggle 	controllerEnabled;
	public Toggle 	fastLoadMode;
	public Slider 	shadowResolution;
	public Slider 	fieldOfView;
	public Slider 	mouseSensitivity;
	public Slider	islandSpawnDistance;
	
	/// <summary>
	/// Setting isOn or value from code raises the controls' change events, so any handlers bound to
	/// these toggles and sliders also run with the stored values.
	/// </summary>
	public void RefreshOptions()
	{
		oldOceanGraphics.isOn = GameOptionsMaster.instance.oldOceanGraphics;
		forwardRendering.isOn = GameOptionsMaster.instance.forwardRendering;
		sunshafts.isOn = GameOptionsMaster.instance.sunshafts;
		bloom.isOn = GameOptionsMaster.instance.bloom;
		hdr.isOn = GameOptionsMaster.instance.hdr;
		shadows.isOn = GameOptionsMaster.instance.shadows;
		invertYAxis.isOn = GameOptionsMaster.instance.invertYAxis;
		shadowResolution.value = GameOptionsMaster.instance.shadowResolution;
		fieldOfView.value = GameOptionsMaster.instance.fieldOfView;
		mouseSensitivity.value = GameOptionsMaster.instance.mouseSensitivity;
		controllerEnabled.isOn = GameOptionsMaster.instance.controllerEnabled;
		fastLoadMode.isOn = GameOptionsMaster.instance.fastLoadMode;
		islandSpawnDistance.value = GameOptionsMaster.instance.islandSpawnDistance;
	}
	

}
