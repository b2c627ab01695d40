/*
 * Drives the line's second tightness from the tether's difference each frame.
 */
using UnityEngine;

[RequireComponent(typeof(TetherToTransform))]
[RequireComponent(typeof(LineRendererUpdater))]
public class TightenLineWhenFarAway : MonoBehaviour {
	LineRendererUpdater line;
	TetherToTransform tether;

	public float tightenGive = 25f;
	
	void Start() {
		line = GetComponent<LineRendererUpdater>();
		tether = GetComponent<TetherToTransform>();
	}

	void Update() {
		// With a give of 25, a difference of -25 gives 0, -12.5 gives 0.5, and 0 or more clamps to
		// 1.
		line.secondTightness = Mathf.Lerp(0f, 1f, (tether.difference + tightenGive) / tightenGive);
	}
}
