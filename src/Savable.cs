/*
 * Stores one object's virtual position and rotation in PlayerPrefs under a caller-given prefix,
 * and reads or deletes them again. At Awake it targets its own GameObject. When useSaver is set,
 * it registers with the PrefabSaver that PrefabMaster returns for its prefab type, and it
 * unregisters on destroy. Save, Load and DeleteSave are virtual, so subclasses can store more
 * under the same prefix.
 */
using UnityEngine;

public class Savable : MonoBehaviour 
{
	public SavablePrefabs prefab;
	public PrefabSaver saver;
	public GameObject objToSave;
	public bool saveLocation = true;

	//objects that are not part of the prefab master (like the inventory or whatever) should not be registered with the saver
	public bool useSaver = true;

	public virtual void Save( string prefix ) 
	{
		if ( saveLocation )
		{
			Vector3 pos = objToSave.transform.GetVirtualPosition();
			PlayerPrefs.SetFloat(prefix + "Positionx", pos.x);
			PlayerPrefs.SetFloat(prefix+ "Positiony", pos.y );
			PlayerPrefs.SetFloat(prefix + "Positionz", pos.z );
			// The rotation is stored as the four raw quaternion components, so Load can rebuild it
			// exactly.
			PlayerPrefs.SetFloat(prefix + "Rotationx", objToSave.transform.rotation.x);
			PlayerPrefs.SetFloat(prefix + "Rotationy", objToSave.transform.rotation.y);
			PlayerPrefs.SetFloat(prefix + "Rotationz", objToSave.transform.rotation.z);
			PlayerPrefs.SetFloat(prefix + "Rotationw", objToSave.transform.rotation.w);
		}
	}
	
	public virtual void Load( string prefix ) 
	{
		// Only the x position key is checked. An object with no saved entry keeps its current
		// placement.
		if ( PlayerPrefs.HasKey( prefix+"Positionx" ) )
		{
			float posX = PlayerPrefs.GetFloat(prefix+"Positionx");
			float posY = PlayerPrefs.GetFloat(prefix+"Positiony");
			float posZ = PlayerPrefs.GetFloat(prefix+"Positionz");
			float rotX = PlayerPrefs.GetFloat(prefix+"Rotationx");
			float rotY = PlayerPrefs.GetFloat(prefix+"Rotationy");
			float rotZ = PlayerPrefs.GetFloat(prefix+"Rotationz");
			float rotW = PlayerPrefs.GetFloat(prefix+"Rotationw");
			objToSave.transform.SetVirtualPosition( new Vector3(posX,posY,posZ) );
			objToSave.transform.rotation = new Quaternion( rotX, rotY, rotZ, rotW );
		}
	}

	public virtual void DeleteSave( string prefix )
	{
		// All seven keys are removed regardless of saveLocation.
		PlayerPrefs.DeleteKey(prefix+"Positionx");
		PlayerPrefs.DeleteKey(prefix+"Positiony");
		PlayerPrefs.DeleteKey(prefix+"Positionz");
		PlayerPrefs.DeleteKey(prefix+"Rotationx");
		PlayerPrefs.DeleteKey(prefix+"Rotationy");
		PlayerPrefs.DeleteKey(prefix+"Rotationz");
		PlayerPrefs.DeleteKey(prefix+"Rotationw");

	}

	void Awake()
	{
		objToSave = gameObject;
		if ( useSaver )
		{
			// The saver must have run its own Awake first, since Register adds to a list created
			// there.
			saver = PrefabMaster.instance.GetSaver( prefab );
			saver.Register(this);
		}
	}

	void OnDestroy()
	{
		// saver stays null when useSaver is off, so only registered objects unregister.
		if ( saver != null )
		{
			saver.UnRegister(this);
		}
	}

}
