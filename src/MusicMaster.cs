/*
 * Plays background music on one AudioSource, reached through a static instance set in Awake and
 * cleared in OnDestroy. Play swaps clips at once, and without interrupt it skips the change while
 * music is playing. FadeIn restarts the source at zero volume, raises it toward normalVolume in a
 * coroutine and schedules OnMusicDone for when the clip ends. FadeOut lowers the current volume to
 * zero and then stops the source. The _fadingOut flag lets FadeIn tell a clip that is fading out
 * from one that should keep playing.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class MusicMaster : MonoBehaviour {


	public static MusicMaster instance;

	[Range(0f, 1f)]
	public float normalVolume;
	/// <summary>
	/// A fade ends when t reaches 1, and t grows by deltaTime times speed each frame, so a speed of
	/// .5 gives a fade of about two seconds.
	/// </summary>
	public float fadeInSpeed = .5f;
	public float fadeOutSpeed = .5f;


	public static void Play(AudioClip clip) {
		Play(clip, false);
	}
	public static void Play(AudioClip clip, bool interrupt) {
		if(instance) {
			//Are we prepared to interrupt the music?
			if(!interrupt && instance.audio.isPlaying) {
				return;
			}
			
			instance.audio.Stop();
			instance.audio.clip = clip;
			instance.audio.Play();
		}
	}

	public static void FadeOut() {
		if(instance) {
			instance.StartCoroutine(instance.FadeOutCoroutine());
		}
	}
	public static void FadeOut(AudioClip clip) {
		// Fades only when the given clip is the one loaded in the source.
		if(clip == instance.clip) {
			FadeOut();
		}
	}

	public static void FadeIn(AudioClip clip) {
		if(instance) {
			// Only the same clip, playing and not fading out, goes on as it is
			if(instance.audio.isPlaying && instance.audio.clip == clip && !instance._fadingOut) { 
				return;
			}
			// A fade still running would stop or fade the new clip
			instance.StopAllCoroutines();
			instance._fadingOut = false;
			
			instance.audio.volume = 0f;
			instance.audio.clip = clip;
			instance.audio.Play();
			//Make sure we subscribe in case we need to loop
			instance.Invoke("OnMusicDone", clip.length + .01f);
			instance.StartCoroutine(instance.FadeInCoroutine());
		}
	}


	float _volume = 1f;
	bool _fadingOut;
    /// <summary>
    /// Writes straight to the source, so a fade that runs afterwards replaces this value.
    /// </summary>
    public float volume {
		get { return _volume;}
		set {
			_volume = value;
			audio.volume = value;
		}
	}
    public bool loop {
        get { return instance.audio.loop; }
        set { instance.audio.loop = value; }
    }
	public AudioClip clip {
		get { return audio.clip; }
	}



	void Awake() {
		instance = this;
	}
	void Start() {
		// Scales the inspector value by the music option only once; later option changes do not
		// reach normalVolume.
		normalVolume = GameOptionsMaster.instance.musicVolume*normalVolume;
	}

	void OnDestroy() {
		instance = null;
	}

	void OnMusicDone() {
		if(loop) {
			FadeIn(audio.clip);
		}
	}

	IEnumerator FadeInCoroutine() {
		float t = 0f;
		while(t < 1f) {
			t += Time.deltaTime*fadeInSpeed;
			audio.volume = Mathf.Lerp(0f, normalVolume, t);
			yield return null;
		}
	}

	IEnumerator FadeOutCoroutine() {
		if(audio.isPlaying) {
			// Stays true until the fade finishes, unless FadeIn stops this coroutine and clears
			// the flag first.
			_fadingOut = true;
			float t = 0f;
			float startVolume = audio.volume;
			while(t < 1f) {
				t += Time.deltaTime*fadeOutSpeed;
				audio.volume = Mathf.Lerp(startVolume, 0f, t);
				yield return null;
			}
			audio.Stop();
			_fadingOut = false;
			// Restores normalVolume after the stop, so a later Play is not left silent.
			audio.volume = normalVolume;
		}
	}
}
