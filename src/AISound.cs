using UnityEngine;

/// <summary>
/// Stores information about a sound.
/// </summary>
public class AISound
{
	/// <summary>
	/// Position copied when heard; transform may have moved since.
	/// </summary>
	public Vector3 location;
	public Transform transform;
	public AISoundType type;
}
