using UnityEngine;

/// <summary>
/// This automatically registers this gameobject with the VirtualPosition singleton.
/// </summary>
public class VirtualPositionGameObject : MonoBehaviour {
	/// <summary>
	/// Registration happens in Awake so the transform is known to VirtualPosition before any Start
	/// runs; OnDestroy removes it again.
	/// </summary>
	private void Awake() {
		VirtualPosition.RegisterTransform(transform);
	}
	
	private void OnDestroy() {
		VirtualPosition.UnregisterTransform(transform);
	}
}
