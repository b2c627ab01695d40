/*
 * Holds one static instance, set in Awake, through which the static properties expose wind
 * direction, degrees and strength. When noise based, each frame samples Perlin noise along the
 * wrapped primary time for the direction and for two strength terms.
 */
using UnityEngine;

public class WindMaster : MonoBehaviour {
	
	public static WindMaster instance;

	float _windDirectionDegrees;

	public bool isNoiseBased = true;
	public float directionTransitionVolatility = .00001f;
	public float strengthTransitionVolatility = .001f;
	public float gustVolatility = 1f;

	Vector3 _windDirection = new Vector3 (0, 0, 0);

	public float windStrengthMultiplier = 1;
	public float gustMultiplier = 1;
	public float currentStrength = 1;

	float _strength = 1;

	public static Vector3 windDirection {
		get { return instance._windDirection; }
	}
	public static float windDirectionDegrees {
		get { return instance._windDirectionDegrees; }
	}
	public static float strength {
		get { return instance._strength; }
	}

	void Awake() {
		instance = this;
	}

	void Update () {
		if (isNoiseBased) {
			float time = (float)(TimeMaster.primaryTime % 315360000d);
			// Noise in 0..1 times 3 spans up to three full turns. Example: turns 0.25 gives
			// direction (1,0,0) and 90 degrees.
			float turns = 3 * Mathf.PerlinNoise (time * directionTransitionVolatility, 0);
			float x = Mathf.Sin (turns * 2 * Mathf.PI);
			float z = Mathf.Cos (turns * 2 * Mathf.PI);
			// Sine drives x and cosine drives z, so turns 0 points along +z at 0 degrees.
			_windDirection = Vector3.Normalize (new Vector3 (x, 0, z));
			_windDirectionDegrees = turns * 360;
			// Noise rows 0, 100 and 200 keep direction, base strength and gusts from moving
			// together; with noise values 0.5 and 0.2 and both multipliers at 1, strength is 0.7.
			_strength = windStrengthMultiplier * Mathf.PerlinNoise (time * strengthTransitionVolatility, 100) + gustMultiplier * Mathf.PerlinNoise(time * gustVolatility, 200);
			currentStrength = _strength;
		}
	}


}
