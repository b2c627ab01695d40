using UnityEngine;

/// <summary>
/// Drains SaltLoom's main-thread queue once a frame. SaltLoom creates it on first use and keeps it
/// through scene loads.
/// </summary>
public class MainThreadDispatcher : MonoBehaviour
{
	void Update()
	{
		SaltLoom.RunQueued();
	}

	void OnDestroy()
	{
		SaltLoom.DispatcherDestroyed(this);
	}
}
