/*
 * Central ocean surface. A static singleton answers height, normal and underwater queries by
 * summing each OceanWave's height in the ocean's local space. Every physics step it pushes wave
 * parameters, virtual world position, texture offsets, time and rim colour into the ocean
 * material. ScaleWaves eases a global multiplier that UpdateWaves applies to each wave's shader
 * scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OceanMaster : MonoBehaviour
{
	public float planeXWidth = 600.0f;
    public float planeYWidth = 600.0f;
    public float bumpMoveScalr = 600.0f;
	
	[Range(0,1)]
	public float rimColorScalar = 1.0f;
    public Color RimColor;
	public bool scaleRimWithAmbient = false;
	
	public OceanWave[] waves;
   
	/// <summary>
	/// Set in Awake; the static queries and properties read it, so they need an awake ocean in the
	/// scene.
	/// </summary>
	public static OceanMaster instance;
   
	private float[] originalScales;
	/// <summary>
	/// Shader property IDs for three wave slots. UpdateWaves indexes these by wave, so waves must
	/// hold at most three entries.
	/// </summary>
	private int[] _speedID = new int[3];
	private int[] _frequencyID = new int[3];
	private int[] _scaleID = new int[3];
	private int[] _directionID = new int[3];
	private int _syncedTimeID;
	private int _worldPositionID;
	private int _rimColorID;
   
	#region water information queries
	/// <summary>
	/// Get the world height of the ocean plane at <globalLoc>
	/// </summary>
	/// <returns>
	/// A <see cref="System.Single"/>
	/// </returns>
	public static float HeightAtGlobalLoc(Vector3 globalLoc)
	{
		
		// The result is the ocean's own y plus each wave's offset, so flat water returns seaLevel.
		float totalHeight = 0;
		foreach(var wave in instance.waves)
		{
			Vector3 pos = instance.transform.InverseTransformPoint(globalLoc);
			totalHeight += wave.GetHeight(pos,VirtualPosition.WorldToVirtual(instance.transform.position));
		}
		
		return instance.transform.position.y + totalHeight;
	}
	
	/// <summary>
	/// Samples the height 0.1 units along x and along z, then crosses the two tangent vectors as z
	/// × x to get an upward normal; on flat water both height differences are 0 and the result is
	/// (0,1,0). heightAtPoint must be the height at globalLoc.
	/// </summary>
	public static Vector3 NormalAtGlobalLoc(Vector3 globalLoc, float heightAtPoint)
	{
		//CALCULATE NORMAL BASED ON 2 LOCATIONS
		
		//z
		//|
		//|
		//|
		//|
		//|______________x
		//center
		
		//calculate x vector
		float smallDist = 0.1f;
		globalLoc.x += smallDist;
		
		float heightAtNewLoc = HeightAtGlobalLoc(globalLoc);
		Vector3 xVector = new Vector3(smallDist,heightAtNewLoc-heightAtPoint,0);
		
		// x is restored before the z sample so that this sample moves along z alone.
		globalLoc.x -= smallDist;
		
		//calculate z vector
		globalLoc.z += smallDist;
		
		heightAtNewLoc = HeightAtGlobalLoc(globalLoc);
		Vector3 zVector = new Vector3(0,heightAtNewLoc-heightAtPoint,smallDist);
		
		globalLoc.z -= smallDist;

		//calculate perpendicualar vector
		return Vector3.Cross(zVector,xVector).normalized;
	}
	
	/// <summary>
	/// Determines if underwater <globalLoc>
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is under water the specified globalLoc; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='globalLoc'>
	/// Global location.
	/// </param>
	public static bool IsLocUnderwater(Vector3 globalLoc)
	{
		float height = HeightAtGlobalLoc(globalLoc);
		
		// A point exactly at the surface counts as underwater.
		if(globalLoc.y <= height)
		{
			return true;
		}
		
		return false;
	}
	#endregion
	
	public static void ScaleWaves(float scale, float time)
	{
		instance.StartCoroutine(instance.ScaleWavesCoroutine(scale,time));
	}
	
	private int _scaleCallID;
	private IEnumerator ScaleWavesCoroutine(float scale, float time)
	{
		// Each call takes a new ID, and an older coroutine stops when it sees the mismatch. The
		// latest call therefore wins and starts from the current scale without a jump.
		_scaleCallID++;
		int callID = _scaleCallID;
		// A zero duration becomes 0.1 to avoid dividing by zero. With time 2, t reaches 1 after
		// about 2 seconds, and Lerp clamps the last step to exactly scale.
		if(time == 0f) time = 0.1f;
		float t=0;
		float initialScale = _scale;
		while(t < 1f && callID == _scaleCallID)
		{
			t += Time.deltaTime/time;
			_scale = Mathf.Lerp(initialScale,scale,t);
			yield return null;
		}
	}
	
	private void UpdateWorldPosition()
	{
		Vector3 virtualPos = VirtualPosition.WorldToVirtual(transform);
		renderer.material.SetVector(_worldPositionID,new Vector4(virtualPos.x,virtualPos.y,virtualPos.z,0));
		// The offsets move opposite to the virtual position, one full texture repeat per
		// planeXWidth or planeYWidth units.
		renderer.material.mainTextureOffset = new Vector2(-virtualPos.x/planeXWidth,-virtualPos.z/planeYWidth);
		renderer.material.SetTextureOffset("_BumpMap",new Vector2(-virtualPos.x/bumpMoveScalr,-virtualPos.z/bumpMoveScalr));
		renderer.material.SetFloat(_syncedTimeID,Time.time);
	}
	
	private void UpdateWaves()
	{
		for(int i=0;i<waves.Length;i++)
		{
			renderer.material.SetFloat(_speedID[i],waves[i].speed);
			renderer.material.SetFloat(_frequencyID[i],waves[i].frequency);
			// The inspector scale is multiplied by the global multiplier from ScaleWaves.
			renderer.material.SetFloat(_scaleID[i],waves[i].scale*_scale);
			renderer.material.SetVector(_directionID[i],waves[i].direction);
		}
	}

	private void UpdateRimColor()
	{
		if(scaleRimWithAmbient)
		{
			// Overwrites the inspector value on every step while this option is enabled.
			rimColorScalar = RenderSettings.ambientLight.grayscale;
		}

		Color rimWithScalar = RimColor*rimColorScalar;
		renderer.material.SetColor(_rimColorID, rimWithScalar);
	}

	private void InitializeShaderPropertyIDs()
	{
		//speed
		_speedID[0] = Shader.PropertyToID("_Speed");
		_speedID[1] = Shader.PropertyToID("_Speed2");
		_speedID[2] = Shader.PropertyToID("_Speed3");
		//frequency
		_frequencyID[0] = Shader.PropertyToID("_Frequency");
		_frequencyID[1] = Shader.PropertyToID("_Frequency2");
		_frequencyID[2] = Shader.PropertyToID("_Frequency3");
		//scale
		_scaleID[0] = Shader.PropertyToID("_Scale");
		_scaleID[1] = Shader.PropertyToID("_Scale2");
		_scaleID[2] = Shader.PropertyToID("_Scale3");
		//direction
		_directionID[0] = Shader.PropertyToID("_Direction");
		_directionID[1] = Shader.PropertyToID("_Direction2");
		_directionID[2] = Shader.PropertyToID("_Direction3");
		
		_syncedTimeID = Shader.PropertyToID("_SyncedTime");
		_worldPositionID = Shader.PropertyToID("_WorldPosition");
		_rimColorID = Shader.PropertyToID("_RimColor");
    }
	
	public static float seaLevel
	{
		get
		{
			return instance.transform.position.y;
		}
	}
	
	private float _scale = 1.0f;
	public static float scale
	{
		get
		{
			return instance._scale;
		}
	}
   
    private void Start()
    {
        originalScales = new float[waves.Length];
        for (int i = 0; i < originalScales.Length; i++)
        {
            originalScales[i] = waves[i].scale;
        }
       
       InitializeShaderPropertyIDs();
       
        UpdateWaves();
    }
	
	private void Awake()
	{
		OceanMaster.instance = this;
	}
   
    private void FixedUpdate()
    {
        UpdateWorldPosition();
        UpdateWaves();
		
		UpdateRimColor();
    }
}
