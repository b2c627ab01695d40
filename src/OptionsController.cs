/*
 * Holds an editable copy of the game options for the options menu and writes it back on demand.
 * Start fills the copy from GameOptionsMaster's instance through ResetOptions, and the menu
 * changes it through the properties. ApplyOptions copies it back and saves the global options. The
 * two volumes are not written there; ApplySoundOptions writes them, saves each one under its own
 * key and applies the sound settings. Until ResetOptions runs, the fields keep the defaults set
 * here.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour {
	
	/// <summary>
	/// ApplySoundOptions does nothing until this is set to true through sliderInitialized.
	/// </summary>
	private bool _sliderInitialized = false; 
	
	private bool _oldOceanGraphics;
	private bool _forwardRendering;
	private bool _sunshafts = true;
	private bool _bloom = true;
	private bool _hdr = true;
	private bool _shadows = true;
	/// <summary>
	/// Shadow resolution, shadow distance and island spawn distance are kept as whole numbers,
	/// although their properties take and return floats.
	/// </summary>
	private int _shadowResolution = 2;
	private int _shadowDistance = 2;
	private int _islandSpawnDistance = 2;
	private float _masterVolume = 1.0f;
	private float _musicVolume = 1.0f;
	
	private bool _invertYAxis;
	private float _fieldOfView = 60f;
	private float _mouseSensitivity = 2f;
	private bool _controllerEnabled;
	private bool _fastLoadMode;
	
	/// <summary>
	/// Copies back every field except the two volumes, then calls saveGlobalOptions.
	/// </summary>
	public void ApplyOptions()
	{
		GameOptionsMaster.instance.oldOceanGraphics = _oldOceanGraphics;
		GameOptionsMaster.instance.forwardRendering = _forwardRendering;
		GameOptionsMaster.instance.sunshafts = _sunshafts;
		GameOptionsMaster.instance.bloom = _bloom;
		GameOptionsMaster.instance.hdr = _hdr;
		GameOptionsMaster.instance.shadows = _shadows;
		GameOptionsMaster.instance.shadowResolution = _shadowResolution;
		GameOptionsMaster.instance.shadowDistance = _shadowDistance;
		GameOptionsMaster.instance.invertYAxis = _invertYAxis;
		GameOptionsMaster.instance.fieldOfView = _fieldOfView;
		GameOptionsMaster.instance.mouseSensitivity = _mouseSensitivity;
		GameOptionsMaster.instance.controllerEnabled = _controllerEnabled;
		GameOptionsMaster.instance.fastLoadMode = _fastLoadMode;
		GameOptionsMaster.instance.islandSpawnDistance = _islandSpawnDistance;

        GameOptionsMaster.instance.saveGlobalOptions();
    }
	
	/// <summary>
	/// Reloads every field, volumes included, from the stored options, which throws away any edits
	/// not yet applied.
	/// </summary>
	public void ResetOptions()
	{
		_oldOceanGraphics= GameOptionsMaster.instance.oldOceanGraphics;
		_forwardRendering = GameOptionsMaster.instance.forwardRendering;
		_sunshafts = GameOptionsMaster.instance.sunshafts;
		_bloom = GameOptionsMaster.instance.bloom;
		_hdr = GameOptionsMaster.instance.hdr;
		_shadows = GameOptionsMaster.instance.shadows;
		_shadowResolution = GameOptionsMaster.instance.shadowResolution;
		_shadowDistance = GameOptionsMaster.instance.shadowDistance;
		_masterVolume = GameOptionsMaster.instance.masterVolume;
		_musicVolume = GameOptionsMaster.instance.musicVolume;
        _invertYAxis = GameOptionsMaster.instance.invertYAxis;
		_fieldOfView = GameOptionsMaster.instance.fieldOfView;
		_mouseSensitivity = GameOptionsMaster.instance.mouseSensitivity;
		_controllerEnabled = GameOptionsMaster.instance.controllerEnabled;
		_fastLoadMode = GameOptionsMaster.instance.fastLoadMode;
		_islandSpawnDistance = GameOptionsMaster.instance.islandSpawnDistance;
	}

	public bool sliderInitialized
	{
		get
		{
			return _sliderInitialized;
		}
		set
		{
			_sliderInitialized = value;
		}
	}
	
	public bool oldOceanGraphics
	{
		get
		{
			return _oldOceanGraphics;
		}
		
		set
		{
			_oldOceanGraphics = value;
		}
	}
	
	public bool forwardRendering
	{
		get
		{
			return _forwardRendering;
		}
		
		set
		{
			_forwardRendering = value;
		}
	}
	
	public bool sunshafts
	{
		get
		{
			return _sunshafts;
		}
		
		set
		{
			_sunshafts = value;
		}
	}
	
	public bool bloom
	{
		get
		{
			return _bloom;
		}
		
		set
		{
			_bloom = value;
		}
	}
	
	public bool hdr
	{
		get
		{
			return _hdr;
		}
		
		set
		{
			_hdr = value;
		}
	}
	
	public bool shadows
	{
		get
		{
			return _shadows;
		}
		
		set
		{
			_shadows = value;
		}
	}
	
	/// <summary>
	/// The setter truncates toward zero, so 2.7 is stored as 2 and read back as 2.0.
	/// </summary>
	public float shadowResolution
	{
		get
		{
			return _shadowResolution;
		}
		
		set
		{
			_shadowResolution = (int) value;
		}
	}
	
	public float shadowDistance
	{
		get
		{
			return _shadowDistance;
		}
		
		set
		{
			_shadowDistance = (int) value;
		}
	}
	
	public float masterVolume
	{
		get
		{
			return _masterVolume;
		}
		
		set
		{
			_masterVolume = value;
		}
	}
	
	public float musicVolume
	{
		get
		{
			return _musicVolume;
		}
		
		set
		{
			_musicVolume = value;
		}
	}
	
	public bool invertYAxis
	{
		get
		{
			return _invertYAxis;
		}
		
		set
		{
			_invertYAxis = value;
		}
	}
	
	/// <summary>
	/// Besides storing the value, the setter changes the main camera's field of view at once when a
	/// main camera exists, so the change shows before ApplyOptions runs.
	/// </summary>
	public float fieldOfView
	{
		get
		{
			return _fieldOfView;
		}
		
		set
		{
			_fieldOfView = value;
			if (Camera.main)
			{
				Camera.main.fieldOfView = value;
			}
		}
	}
	
	public float mouseSensitivity
	{
		get
		{
			return _mouseSensitivity;
		}
		
		set
		{
			_mouseSensitivity = value;
		}
	}
	
	public bool controllerEnabled
	{
		get
		{
			return _controllerEnabled;
		}
		
		set
		{
			_controllerEnabled = value;
		}
	}

	public bool fastLoadMode
	{
		get
		{
			return _fastLoadMode;
		}
		set
		{
			_fastLoadMode = value;
		}
	}

	/// <summary>
	/// Truncated like shadowResolution, so 3.9 is kept as 3.
	/// </summary>
	public float islandSpawnDistance
	{
		get
		{
			return _islandSpawnDistance;
		}

		set
		{
			_islandSpawnDistance = (int) value;
		}
	}
	
	/// <summary>
	/// Returns early until sliderInitialized is true, or when GameOptionsMaster has no instance;
	/// otherwise it writes both volumes, saves each under its own key and applies them.
	/// </summary>
	public void ApplySoundOptions()
	{
		if (!sliderInitialized)
			return;
		
		if (GameOptionsMaster.instance == null)
			return;
		
        GameOptionsMaster.instance.masterVolume = _masterVolume;
		GameOptionsMaster.instance.musicVolume = _musicVolume;
        GameOptionsMaster.instance.saveOption(_masterVolume, "masterVolume");
		GameOptionsMaster.instance.saveOption(_musicVolume, "musicVolume");
		GameOptionsMaster.instance.ApplySoundOptions();
	}

    /// <summary>
    /// GameOptionsMaster's instance must already exist here, because its stored values are read in
    /// Start.
    /// </summary>
    private void Start()
    {
		ResetOptions();
    }
}
