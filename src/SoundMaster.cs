/*
 * Keeps a static instance, set in Awake, through which other scripts play short sounds on
 * quickSoundSource, music on this object's AudioSource, and positioned sounds on temporary
 * objects. Music stops whenever SaveMaster raises its load event.
 */
using UnityEngine;

public class SoundMaster : MonoBehaviour {

	public AudioSource quickSoundSource;
	public AudioClip pickupSound;
	public AudioClip critSound;
	public AudioClip moneySound;
	public AudioClip itemEquipSound;
	public AudioClip defaultBlockSound;
	public AudioClip questCompleteSound;

	public static SoundMaster instance;

	public static bool isMusicPlaying {
		get { return instance.audio.isPlaying; }
	}

	public static void PlayPickupSound() {
		PlayQuick(instance.pickupSound);
	}


	public static void PlayMusic(AudioClip clip) {
		instance.audio.clip = clip; 
		instance.audio.Play(); 
	}


	/// <summary>
	/// There is one quick source, so a new quick sound cuts off any quick sound still playing.
	/// </summary>
	public static void PlayQuick(AudioClip clip) {
		if(clip == null) {
			return;
		}

		AudioSource source = instance.quickSoundSource;

		if(source.isPlaying) {
			source.Stop();
		}
		source.clip = clip;
		source.Play();
	}
	
	public static void StopMusic() {
		instance.audio.Stop();
	}

	public static void StopMusic(AudioClip clip) {
		if(instance.audio.clip == clip) {
			StopMusic();
		}
	}

	/// <summary>
	/// The clip must not be null, since its length sets the lifetime: the object is removed one
	/// second after the clip would end.
	/// </summary>
	public static void PlayAtLoc(AudioClip clip, Vector3 location) {
		GameObject newObj = new GameObject();
		newObj.transform.position = location;
		DestroyAfterTime destroyAfterTime = newObj.AddComponent<DestroyAfterTime>();
		newObj.AddComponent<AudioSource>();
		newObj.audio.Stop();
		newObj.audio.clip = clip;
		newObj.audio.Play();
		destroyAfterTime.lifetime = clip.length+1f;
		destroyAfterTime.StartCounting();
	}

	void OnLoad() {
		StopMusic();
	}

	void Awake() {
		instance = this;
	}

	void Start() {
		// Needs SaveMaster.instance to exist by the time this Start runs.
		SaveMaster.instance.loadEvent += OnLoad;
	}
}
