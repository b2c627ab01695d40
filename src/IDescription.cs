using UnityEngine;

/// <summary>
/// Something that adds a line to an item's description.
/// </summary>
public interface IDescription
{
	string description { get; }
	Transform transform { get; }
}
