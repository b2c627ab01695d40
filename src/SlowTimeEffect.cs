using UnityEngine;

/// <summary>
/// Shifts both the time scale and the fixed step by the same amount, and removal reverses both.
/// </summary>
public class SlowTimeEffect : DurationEffect {

	public float timescaleMod = -.1f;
	
	protected override void OnApply() {
		Time.timeScale += timescaleMod;
		Time.fixedDeltaTime += timescaleMod;
	}

	protected override void OnRemove() {
		Time.timeScale -= timescaleMod;
		Time.fixedDeltaTime -= timescaleMod;
	}

}
