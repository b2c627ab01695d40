using UnityEngine;

/// <summary>
/// This is just a class used to toggle the boolean on and off.
/// Used for testing.
/// </summary>
public class DebugSetAnimationBool : MonoBehaviour {
	public string boolName;

	int _boolID;
	bool currentVal;

	void Start () {
		// The hash is cached once, so changing boolName after Start has no effect.
		_boolID = Animator.StringToHash(boolName);
		InputMaster.Register(InputActionType.Debg, OnDebugPressed);
	}

	void OnDestroy () {
		InputMaster.Unregister(InputActionType.Debg, OnDebugPressed);
	}

	void OnDebugPressed() {
		currentVal = !currentVal;
		Animator anim = GetComponent<Animator>();
		anim.SetBool(_boolID, currentVal);
	}
}
