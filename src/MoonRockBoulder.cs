using UnityEngine;

public class MoonRockBoulder : MonoBehaviour
{
	
	private float _currentGlow;
	public float glow = 1.0f;

	private int emissionPowerIndex;
	
	// Use this for initialization
	void Start ()
	{
		emissionPowerIndex = Shader.PropertyToID("_EmissionPower");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Glow follows the moon every frame: at glow 2 and moonPower 0.5 the emission power is 1.
		_currentGlow = glow*EnvironmentControl.instance.moonPower;
		renderer.material.SetFloat(emissionPowerIndex,_currentGlow);
	}
}
