/*
 * Keeps the game's global settings, saves them to PlayerPrefs under keys prefixed with
 * "SaltGlobalOptions", and notifies listeners through two events. Awake sets the static instance
 * and loads any saved values. saveGlobalOptions writes every setting field and then raises
 * onOptionsUpdated. ApplyOptions and ApplySoundOptions raise their events without saving anything.
 */
using UnityEngine;

public class GameOptionsMaster : MonoBehaviour {
	public static GameOptionsMaster instance;

	public bool forwardRendering;
	public bool sunshafts = true;
	public bool bloom = true;
	public bool shadows = true;
	public bool hdr = true;
	public bool invertYAxis;

	public int shadowResolution = 2;
	public int shadowDistance = 2;
	public int islandSpawnDistance = 2;
	public bool oldOceanGraphics;
	public float masterVolume = 1f;
	public float musicVolume = 1f;
	public float fieldOfView = 60f;
	public float mouseSensitivity = 2f;

	public bool controllerEnabled;
	public bool fastLoadMode;

	public event System.Action onOptionsUpdated;
	public event System.Action onSoundOptionsUpdated;

	public void saveGlobalOptions() {
		saveOption(forwardRendering, "ForwardRendering");
		saveOption(sunshafts, "sunshafts");
		saveOption(bloom, "bloom");
		saveOption(hdr, "hdr");
		saveOption(shadows, "shadows");
		saveOption(shadowResolution, "shadowResolution");
		saveOption(shadowDistance, "shadowDistance");
		saveOption(invertYAxis, "InvertYAxis");
		saveOption(oldOceanGraphics, "OldOceanGraphics");
		saveOption(masterVolume, "masterVolume");
		saveOption(musicVolume, "musicVolume");
		saveOption(fieldOfView, "fieldOfView");
		saveOption(mouseSensitivity, "mouseSensitivity");
		saveOption(controllerEnabled, "controllerEnabled");
		saveOption(fastLoadMode, "fastLoadMode");
		saveOption(islandSpawnDistance, "islandSpawnDistance");

		if(onOptionsUpdated != null) {
			onOptionsUpdated();
		}
	}

	public void loadGlobalOptions() {
		// The ForwardRendering key is the marker for whether options were ever saved. When it is
		// absent, every field keeps its initializer value.
		if(!PlayerPrefs.HasKey("SaltGlobalOptionsForwardRendering")) {
			print("loading default options");
		}
		else {
			// A bool whose own key is missing loads as false, even when its initializer is true.
			forwardRendering = loadBoolOption("ForwardRendering");
			sunshafts = loadBoolOption("sunshafts");
			bloom = loadBoolOption("bloom");
			hdr = loadBoolOption("hdr");
			shadows = loadBoolOption("shadows");
			shadowResolution = loadIntOption("shadowResolution");
			shadowDistance = loadIntOption("shadowDistance");
			invertYAxis = loadBoolOption("InvertYAxis");
			oldOceanGraphics = loadBoolOption("OldOceanGraphics");
			controllerEnabled = loadBoolOption("controllerEnabled");
			fastLoadMode = loadBoolOption("fastLoadMode");

			masterVolume = loadFloatOption("masterVolume");
			// -1 is loadFloatOption's missing-key value. The volumes reset to 1 in that case,
			// while field of view and mouse sensitivity keep their current values.
			if(masterVolume == -1f) {
				masterVolume = 1f;
			}
			musicVolume = loadFloatOption("musicVolume");
			if(musicVolume == -1f) {
				musicVolume = 1f;
			}
			float fov = loadFloatOption("fieldOfView");
			if(fov != -1f) {
				fieldOfView = fov;
			}
			float mouseSens = loadFloatOption("mouseSensitivity");
			if(mouseSens != -1f) {
				mouseSensitivity = mouseSens;
			}
			int spawnDistance = loadIntOption("islandSpawnDistance");
			if(spawnDistance != -1) {
				islandSpawnDistance = spawnDistance;
			}
		}
	}

	public void ApplyOptions() {
		if(onOptionsUpdated != null) {
			onOptionsUpdated();
		}
	}

	public void ApplySoundOptions() {
		if(onSoundOptionsUpdated != null) {
			onSoundOptionsUpdated();
		}
	}

	/// <summary>
	/// Loading in Awake sets the fields before this object's Start runs, and it raises no
	/// onOptionsUpdated event.
	/// </summary>
	void Awake() {
		instance = this;
		loadGlobalOptions();
	}

	void Start() {
		
	}

	/// <summary>
	/// PlayerPrefs has no bool type, so a bool is stored as int 1 or 0, and loadBoolOption reads
	/// only 1 as true.
	/// </summary>
	public void saveOption(bool option, string optionName) {
		int opt = (option == true) ? 1 : 0;
		PlayerPrefs.SetInt("SaltGlobalOptions" + optionName, opt);
	}

	public void saveOption(int option, string optionName) {
		PlayerPrefs.SetInt("SaltGlobalOptions" + optionName, option);
	}

	public void saveOption(float option, string optionName) {
		PlayerPrefs.SetFloat("SaltGlobalOptions" + optionName, option);
	}
	
	private bool loadBoolOption(string optionName) {
		if(PlayerPrefs.HasKey("SaltGlobalOptions"+ optionName)) {
			int opt = PlayerPrefs.GetInt("SaltGlobalOptions" + optionName);
			return opt == 1;
		}
		return false;
	}

	/// <summary>
	/// Returns -1 for a missing key, which callers treat as "not saved"; a stored -1 looks the same
	/// as a missing key.
	/// </summary>
	private int loadIntOption(string optionName) {
		if(PlayerPrefs.HasKey("SaltGlobalOptions" + optionName)) {
			return PlayerPrefs.GetInt("SaltGlobalOptions" + optionName);
		}
		return -1;
	}

	private float loadFloatOption(string optionName) {
		if(PlayerPrefs.HasKey("SaltGlobalOptions" + optionName)) {
			return PlayerPrefs.GetFloat("SaltGlobalOptions" + optionName);
		}
		return -1f;
	}
}
