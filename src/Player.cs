/*
 * Awake registers the player for saving, records the starting local poses of the hand and offhand
 * anchors as defaults, and publishes itself and its sibling components through static fields. The
 * static hand helpers read and write those anchors through instance, and a zero vector means
 * "restore the default". OnSave, OnLoad and OnDeleteSave store, restore and clear the position and
 * rotation under prefixed PlayerPrefs keys. Position goes through the virtual-position extension
 * methods.
 */
using UnityEngine;

[RequireComponent (typeof (CombatStaminaController))]
[RequireComponent (typeof (UnitStats))]
public class Player : MonoBehaviour, ISavable
{
	public Animator cameraAnimator;
	public Transform startingPosition;
	public Transform hand;
	public Transform handPosition;
	public Transform offhand;
	public Transform offhandPosition;
	public Vector3 defaultHandPosition;
	public Vector3 defaultOffhandPosition;
	public HandheldAnimationEventCatcher handAnimationEventCatcher;
	/// <summary>
	/// SetMouseLookStates enables or disables these all together.
	/// </summary>
	public MouseLook[] mouselookScripts;
	private Vector3 defaultHandRotation;
	private Vector3 defaultOffhandRotation;

	/// <summary>
	/// These statics are assigned in Awake and stay null until then; the last Player to wake
	/// overwrites them.
	/// </summary>
	public static CombatStaminaController combatStaminaController;
	public static UnitStats unitStats;
	public static PlayerUnit gameUnit;
	public static Player instance;
	public static PlayerMovement playerMovement;

	public float sprintBonus = 3f;

	public void SetMouseLookStates(bool newState)
	{
		foreach(MouseLook ml in mouselookScripts)
		{
			ml.enabled = newState;
		}

	}
	public static Transform GetHandTransform()
	{
		return instance.hand;
	}

	public static Transform GetOffhandTransform()
	{
		return instance.offhand;
	}

	public static Transform GetHandPositionTransform()
	{
		return instance.handPosition;
	}

	public static Transform GetOffhandPositionTransform()
	{
		return instance.offhandPosition;
	}

	public static GhettoAnimator GetHandGhettoAnimator()
	{
		return instance.handPosition.GetComponent<GhettoAnimator>();
	}

	public static GhettoAnimator GetOffhandGhettoAnimator()
	{
		return instance.offhandPosition.GetComponent<GhettoAnimator>();
	}

	/// <summary>
	/// A zero vector means reset, so this method cannot place the anchor exactly at its local
	/// origin; any other value is applied as the local position.
	/// </summary>
	public static void SetHandPosition(Vector3 pos)
	{
		if(pos == Vector3.zero)
		{
			instance.handPosition.localPosition = instance.defaultHandPosition;
		}
		else
		{
			instance.handPosition.localPosition = pos;
		}
	}
	public static void SetOffhandPosition(Vector3 pos)
	{
		if(pos == Vector3.zero)
		{
			instance.offhandPosition.localPosition = instance.defaultOffhandPosition;
		}
		else
		{
			instance.offhandPosition.localPosition = pos;
		}
	}

	/// <summary>
	/// Rotation follows the same rule: zero restores the Euler angles recorded in Awake.
	/// </summary>
	public static void SetHandRotation(Vector3 rot)
	{
		if(rot == Vector3.zero)
		{
			rot = instance.defaultHandRotation;
		}
		instance.handPosition.localEulerAngles = rot;
	}

	public static void SetOffhandRotation(Vector3 rot)
	{
		if(rot == Vector3.zero)
		{
			rot = instance.defaultOffhandRotation;
		}
		instance.offhandPosition.localEulerAngles = rot;
	}

	public void OnSave(string prefix)
	{
		// Position is saved in virtual coordinates rather than world ones, and rotation as the raw
		// quaternion components x, y, z and w.
		Vector3 pos = transform.GetVirtualPosition();
		Quaternion rot = transform.rotation;

		PlayerPrefs.SetFloat(prefix + "PlayerX", pos.x);
		PlayerPrefs.SetFloat(prefix + "PlayerY", pos.y);
		PlayerPrefs.SetFloat(prefix + "PlayerZ", pos.z);
		PlayerPrefs.SetFloat(prefix + "PlayerRotX", rot.x);
		PlayerPrefs.SetFloat(prefix + "PlayerRotY", rot.y);
		PlayerPrefs.SetFloat(prefix + "PlayerRotZ", rot.z);
		PlayerPrefs.SetFloat(prefix + "PlayerRotW", rot.w);
	}
	
	public void OnLoad(string prefix)
	{
		// Only the X key is checked, and the other six are read as if they were present with it.
		// With no save, the player is placed at virtual (256, 300, 256) and rotation is left
		// unchanged.
		if(PlayerPrefs.HasKey(prefix + "PlayerX")){
			float x = PlayerPrefs.GetFloat(prefix + "PlayerX");
			float y = PlayerPrefs.GetFloat(prefix + "PlayerY");
			float z = PlayerPrefs.GetFloat(prefix + "PlayerZ");
			
			float rx = PlayerPrefs.GetFloat(prefix + "PlayerRotX");
			float ry = PlayerPrefs.GetFloat(prefix + "PlayerRotY");
			float rz = PlayerPrefs.GetFloat(prefix + "PlayerRotZ");
			float rw = PlayerPrefs.GetFloat(prefix + "PlayerRotW");

			Vector3 pos = new Vector3(x, y, z);
			Quaternion rot = new Quaternion (rx, ry, rz, rw);
			transform.SetVirtualPosition(pos);
			transform.rotation = rot;
		}else{
			transform.SetVirtualPosition(new Vector3(256f, 300f, 256f));
		}

		// This check runs after either branch: if the player's grid cell has no island, the
		// position is reset to the same default and the rotation is kept.
		GridPosition gp = IslandPlacement.instance.GetPlayerGridLoc();
		if(!IslandPlacement.instance.DoesContainIsland(gp.x, gp.y)){
			transform.SetVirtualPosition(new Vector3(256f, 300f, 256f));
		}
	}

	public void OnDeleteSave(string prefix)
	{
		PlayerPrefs.DeleteKey(prefix + "PlayerX");
		PlayerPrefs.DeleteKey(prefix + "PlayerY");
		PlayerPrefs.DeleteKey(prefix + "PlayerZ");
		PlayerPrefs.DeleteKey(prefix + "PlayerRotX");
		PlayerPrefs.DeleteKey(prefix + "PlayerRotY");
		PlayerPrefs.DeleteKey(prefix + "PlayerRotZ");
		PlayerPrefs.DeleteKey(prefix + "PlayerRotW");
	}

	void Awake()
	{
		SaveMaster.RegisterSavable(this);

		// The defaults come from the anchors' scene poses; the SetHand and SetOffhand helpers fall
		// back to these values when given zero.
		defaultHandPosition = handPosition.localPosition;
		defaultOffhandPosition = offhandPosition.localPosition;
		defaultHandRotation = handPosition.localEulerAngles;
		defaultOffhandRotation = offhandPosition.localEulerAngles;
		combatStaminaController = GetComponent<CombatStaminaController>();
		unitStats = GetComponent<UnitStats>();
		gameUnit = GetComponent<PlayerUnit>();
		instance = this;
		playerMovement = GetComponent<PlayerMovement>();
		// This replaces any Inspector value with the component found on the hand.
		handAnimationEventCatcher = hand.GetComponent<HandheldAnimationEventCatcher>();
	}

	void Start()
	{
	}
}
