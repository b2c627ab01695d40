/*
 * The world is kept near the origin by shifting. This object's transform is the root for global
 * content, and Reposition moves it and every registered transform by the character's horizontal
 * position. World and virtual coordinates are converted through this transform, so content
 * parented under it keeps its virtual position across shifts. Reposition runs when its conditions
 * pass: after a load, before a save, and whenever forceShiftButton flips. Before and after events
 * fire around the move, and the root's position is saved and restored under prefixed keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VirtualPosition : Conditional, ISavable
{
	public static VirtualPosition instance;
	
	public float shiftThreshold = 5000;
	public float checkDelay = 10;
	
	public bool forceShiftButton = false;
	public event System.Action beforeRepositionEvent;
	public event System.Action postRepositionEvent;
	public static Vector2 shift = Vector2.zero;
	
	public Transform target;
	public Transform characterTransform;
	public List<Transform> transformList = new List<Transform>();
	
	public static Vector3 WorldToVirtual(Transform t)
	{
		return WorldToVirtual(t.position);
	}
	
	public static Vector3 WorldToVirtual(Vector3 pos)
	{
		// Virtual coordinates are the root's local space. For example, with an unrotated, unscaled
		// root moved to (-6000, 0, 0), the world origin reads as virtual (6000, 0, 0).
		return instance.transform.InverseTransformPoint(pos);
	}
	
	public static Vector3 VirtualToWorld(Vector3 pos)
	{
		return instance.transform.TransformPoint(pos);
	}
	
	public static void RegisterTransform(Transform t)
	{
		instance.transformList.Add(t);
	}
	
	public static void UnregisterTransform(Transform t)
	{
		if(instance)
		instance.transformList.Remove(t);
	}
	
	/// <summary>
	/// The copy is parented under the root before its world position and rotation are set, so it
	/// moves with later shifts.
	/// </summary>
	public static GameObject InstantiateGlobal(GameObject go, Vector3 position, Quaternion rotation)
	{
		GameObject copy = Instantiate(go) as GameObject;
		copy.transform.parent = instance.transform;
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}
	
	public static GameObject InstantiateGlobal(GameObject go)
	{
		return InstantiateGlobal(go, Vector3.zero, Quaternion.identity);
	}
	
	public void Reposition()
	{
		if(!CheckConditions())
		{
			return;
		}
		
		if(beforeRepositionEvent != null)
			beforeRepositionEvent();

		// Y is zeroed so that only the horizontal offset is removed; for example, a character at
		// (7000, 40, -200) shifts everything by (-7000, 0, 200).
		Vector3 playerpos = new Vector3(characterTransform.position.x, 0, characterTransform.position.z);
		transform.position = transform.position - playerpos;
		foreach(Transform t in transformList)
		{
			t.position -= playerpos;
		}
		
		if(postRepositionEvent != null)
			postRepositionEvent();
	}

	public void OnSave(string prefix)
	{
		// Keys take the form prefix + "VP" + "PosX", and likewise for Y and Z.
		prefix += "VP";
		PlayerPrefs.SetFloat(prefix + "PosX", transform.position.x);
		PlayerPrefs.SetFloat(prefix + "PosY", transform.position.y);
		PlayerPrefs.SetFloat(prefix + "PosZ", transform.position.z);
	}

	public void OnLoad(string prefix)
	{
		prefix += "VP";
		if(PlayerPrefs.HasKey(prefix + "PosX")){
			float x = PlayerPrefs.GetFloat(prefix + "PosX");
			float y = PlayerPrefs.GetFloat(prefix + "PosY");
			float z = PlayerPrefs.GetFloat(prefix + "PosZ");
			
			Vector3 pos = new Vector3(x, y, z);
			transform.position = pos;
		}
	}

	public void OnDeleteSave(string prefix)
	{
		prefix += "VP";
		PlayerPrefs.DeleteKey(prefix + "PosX");
		PlayerPrefs.DeleteKey(prefix + "PosY");
		PlayerPrefs.DeleteKey(prefix + "PosZ");
	}

	/// <summary>
	/// The squared horizontal distance is compared with the squared threshold, which avoids a
	/// square root. With the default of 5000, the target must be more than 5000 units from the
	/// vertical axis through the origin.
	/// </summary>
	bool NeedsReposition()
	{
		if(new Vector2(target.position.x, target.position.z).sqrMagnitude > shiftThreshold * shiftThreshold)
		{
			return true;
		}
		return false;
	}
	
	void CheckForReposition()
	{
		if(NeedsReposition())
		{
			StartCoroutine("Reposition");
		}
	}

	IEnumerator MoveCoroutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(3);
			Reposition();
		}
	}
	
	IEnumerator EnablePlayerMovingPlatform()
	{
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// When a SaveMaster exists, a shift runs after each load completes and before each save.
	/// </summary>
	protected override void Start()
	{

		if(SaveMaster.instance){
			SaveMaster.instance.loadCompleteEvent += Reposition;
			SaveMaster.instance.preSaveEvent += Reposition;
		}
	}

	protected override void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// A change in either direction triggers one Reposition, so flipping the flag on or off forces
	/// a shift.
	/// </summary>
	protected void Update()
	{
		if(forceShiftButton != _lastButton)
		{
			_lastButton = forceShiftButton;
			Reposition();
		}
	}

	private bool _lastButton = false;

	/// <summary>
	/// Returns the root's world position, or zero when there is no instance.
	/// </summary>
	public static Vector3 position{
		get{
			if(instance)
				return instance.transform.position;
			else
				return Vector3.zero;
		}
	}
}
