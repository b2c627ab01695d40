/// <summary>
/// The layer masks that LayerMaskMaster gives out; CastCollider picks one in the inspector.
/// </summary>
public enum LayerMaskType
{
	Physical,
	PhysicalMinusPlayer,
	Interactable
}
