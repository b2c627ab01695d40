/*
 * Plays its AudioSource once each time the float point's depth plus offset rises above zero, and
 * is ready to play again only after that value falls back to zero or below.
 */
using UnityEngine;

[RequireComponent(typeof(FloatPoint2))]
[RequireComponent(typeof(AudioSource))]
public class SoundOnFloatpointUnderwater : MonoBehaviour {
	public float offsetAboveWater;

	FloatPoint2 floatPoint;

	bool _readyToPlay = true;

	void Start () {
		floatPoint = GetComponent<FloatPoint2>();
	}

	void Update () {
		if(floatPoint.currentDepth + offsetAboveWater > 0f) {
			if(_readyToPlay) {
				audio.Play();
				_readyToPlay = false;
			}
		}
		else {
			_readyToPlay = true;
		}
	}
}
