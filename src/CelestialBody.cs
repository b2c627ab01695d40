/*
 * Turns this object through a daily cycle driven by the game clock, and registers it with
 * EnvironmentControl from Start until it is destroyed. Each frame Update calls the virtual
 * beforeUpdate, then updateRotation, then updatePosition, then afterUpdate, so subclasses can hook
 * in around the motion. updateRotation builds rotation from TimeMaster's primaryTime plus a
 * persistent offset, and updatePosition turns rotation, tilt and direction into the transform's
 * orientation.
 */
using UnityEngine;

public class CelestialBody : MonoBehaviour {

	public float rotationSpeed = 1;
	public AnimationCurve ambientLightGraph = new AnimationCurve(
		new Keyframe(-10, 0),
		new Keyframe(45, 1)
	);
	public Color ambientLightColor = new Color(1,1,1);
	
	[Range(0, 360)]
	public float rotation;
	
	[Range(-1, 1)]
	public float tilt;
	
	[Range(0, 360)]
	public float direction; //compass direction along the XZ plane
	
	/// <summary>
	/// Recomputed every frame from the transform, so it is not saved.
	/// </summary>
	[System.NonSerialized]
	public float angleFromHorizon;
	
	TimeObject currentTime;
	public float rotationOffset;
	
	float rotationCarry;
	// Use this for initialization
	void Start () {
		// Seeding the carry makes the first updateRotation see no manual change, so rotationOffset
		// starts unchanged.
		rotationCarry = rotation;
		EnvironmentControl.instance.registerCB(this);
		onCreate();
	}
	
	public virtual void beforeUpdate() { }
	public virtual void afterUpdate() { }
	public virtual void onCreate() { }
	
	// Update is called once per frame
	void Update () {
		beforeUpdate();
		updateRotation();
		updatePosition();
		afterUpdate();
	}
	
	void OnDestroy() {
		EnvironmentControl.instance.unregisterCB(this);
	}
	
	void updatePosition() {
		// Shrinks the horizontal part of the axis as tilt grows: tilt 0 gives a level axis, and
		// tilt ±1 gives a vertical one.
		float wideTilt = 1-Mathf.Abs(tilt);
		gameObject.transform.rotation = Quaternion.Euler(0, direction, 0);
		Quaternion rot = Quaternion.AngleAxis(rotation, new Vector3(wideTilt*Mathf.Cos(Mathf.Deg2Rad*direction), tilt, wideTilt*-1*Mathf.Sin(Mathf.Deg2Rad*direction))) * Quaternion.AngleAxis(direction, Vector3.up);
		gameObject.transform.rotation = rot;
	}
	
	void updateRotation() {
		if(!TimeMaster.instance) {
			return;
		}
		
		// Any change to rotation since the last frame, for example from the inspector or
		// beforeUpdate, is kept as an offset over the clock value.
		rotationOffset += rotation - rotationCarry;
		
		// One full turn per 86400 units of primaryTime at rotationSpeed 1; for example 21600 × 1 ×
		// 360 / 86400 = 90 degrees.
		rotation = (float)((TimeMaster.GetInstance().time.primaryTime*rotationSpeed*360.0/(3600.0*24.0))%360.0);
		rotation += rotationOffset;
		if(rotation >= 360) {
			rotation = rotation%360;
		} else if(rotation < 0) {
			// Wraps negatives into range, for example -30 becomes 360 - 30 = 330.
			rotation = 360-Mathf.Abs(rotation % 360);
		}
		
		if(rotationOffset >= 360) {
			rotationOffset = rotationOffset%360;
		} else if(rotationOffset < 0) {
			rotationOffset = 360-Mathf.Abs(rotationOffset % 360);
		}
		
		rotationCarry = rotation;
		
		// Elevation of -forward above the horizon plane: 90 when it points straight up, 0 when
		// level.
		angleFromHorizon = 90 - Vector3.Angle(Vector3.up, -gameObject.transform.forward);
	}
}
