using UnityEngine;

/// <summary>
/// Shifts the time scale by timescaleMod and scales the fixed step with it, so physics keeps its
/// steps per scaled second; removal reverses both.
/// </summary>
public class SlowTimeEffect : DurationEffect {

	public float timescaleMod = -.1f;
	
	protected override void OnApply() {
		Time.fixedDeltaTime *= (Time.timeScale + timescaleMod) / Time.timeScale;
		Time.timeScale += timescaleMod;
	}

	protected override void OnRemove() {
		Time.fixedDeltaTime *= (Time.timeScale - timescaleMod) / Time.timeScale;
		Time.timeScale -= timescaleMod;
	}

}
