/*
 * While activated, brightens the material colour and a light in proportion to the environment's
 * moonPower. Example: glow 1 and moonPower 0.5 give a colour of baseColor times 1.5 and a light
 * intensity of 0.5 times lightIntensity. After deactivation the last values stay.
 */
using UnityEngine;

public class MoonrockSword : MonoBehaviour {

	public Color baseColor;

	public float glow = 1;

	public float lightIntensity = 1;

	public Light glowLight;

	private float _currentGlow;

	private bool _active;
	
	
	public void OnActivated()
	{
		_active = true;
	}
	
	public void OnDeactivated()
	{
		_active = false;
	}

	private void Start()
	{
		// The inspector value is replaced by the material's own colour at Start.
		baseColor = renderer.material.color;
	}
	
	private void Update ()
	{
		if(_active)
		{
			_currentGlow = glow * EnvironmentControl.instance.moonPower;
		
			renderer.material.color = baseColor * (1 + _currentGlow);

			glowLight.intensity = _currentGlow * lightIntensity;
		}
	}
}
