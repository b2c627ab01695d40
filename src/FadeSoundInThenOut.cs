using UnityEngine;

/// <summary>
/// Fades out an audiosource, fades it back in, then returns
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class FadeSoundInThenOut : FadeOutThenIn {
	float initialVolume;

	protected override void Start() {
		// The volume is captured before base.Start, which may begin fading, so the full volume is
		// recorded.
		initialVolume = audio.volume;
		base.Start();
	}

	protected override void OnFade(float t, bool toIntermediate) {
		if(toIntermediate) {
			audio.volume = Mathf.Lerp(0f, initialVolume, t);
		}
		else {
			audio.volume = Mathf.Lerp(initialVolume, 0f, t);
		}
    }

	/// <summary>
	/// Overridden with an empty body so the base class setup step does nothing for audio.
	/// </summary>
	protected override void InitializeFade(bool toIntermediate) {
		//we intentionally do nothing here.
	}
}
