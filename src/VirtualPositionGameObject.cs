using UnityEngine;

/// <summary>
/// This automatically registers this gameobject with the VirtualPosition singleton.
/// </summary>
public class VirtualPositionGameObject : MonoBehaviour {
	/// <summary>
	/// Registration happens in Start, once every Awake of the scene has run, so VirtualPosition's
	/// instance is set whichever object wakes first; OnDestroy removes it again.
	/// </summary>
	private void Start() {
		VirtualPosition.RegisterTransform(transform);
	}
	
	private void OnDestroy() {
		VirtualPosition.UnregisterTransform(transform);
	}
}
