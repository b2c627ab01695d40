using UnityEngine;

/// <summary>
/// Something that can report a position.
/// </summary>
public interface IPosition
{
	Vector3 GetPosition();
}
