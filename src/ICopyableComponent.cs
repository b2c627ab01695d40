using UnityEngine;

/// <summary>
/// A component that can add a copy of itself to another object.
/// </summary>
public interface ICopyableComponent
{
	void CopyTo(GameObject go);
}
