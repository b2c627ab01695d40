using UnityEngine;

/// <summary>
/// Extensions for virtual position.
/// </summary>
public static class VirtualPositionTransformExtensions
{
    

    /// <summary>
    /// Gets the objects virtual position.
    /// </summary>
    public static Vector3 GetVirtualPosition(this Transform transform)
    {
        // Virtual is world minus the shared offset: world (10,0,0) with offset (4,0,0) gives
        // (6,0,0).
        return transform.position - VirtualPosition.position;
    }

    /// <summary>
    /// Returns the inverse of the virtual position.
    /// </summary>
    public static Vector3 GetInverseVirtualPosition(this Transform transform)
    {
        // Adds the offset instead; with the same numbers this gives (14,0,0).
        return transform.position + VirtualPosition.position;
    }

    /// <summary>
    /// Use to set position as virtual rather than actual.
    /// </summary>
    public static void SetVirtualPosition(this Transform transform, Vector3 virtualPosition)
    {
        transform.position = VirtualPosition.VirtualToWorld(virtualPosition);
    }

    /// <summary>
    /// Use to set position as virtual rather than actual.
    /// </summary>
    public static void SetVirtualPosition(this Transform transform, float x, float y, float z)
    {
        transform.SetVirtualPosition(new Vector3(x, y, z));
    }

    /// <summary>
    /// Returns the transform's position in virtual space.
    /// </summary>
    public static Vector3 WorldToVirtual(this Transform transform)
    {
        return VirtualPosition.WorldToVirtual(transform.position);
    }


    /// <summary>
    /// Transforms position from local space to world space, then to virtual space.
    /// </summary>
    public static Vector3 VirtualTransformPoint(this Transform transform, Vector3 position)
    {
        // position is local to this transform, so rotation and scale apply before the offset is
        // removed.
        var worldPos = transform.TransformPoint(position);
        return VirtualPosition.WorldToVirtual(worldPos);
    }

    /// <summary>
    /// Returns the virtual position relative to this transform's virtual position.
    /// </summary>
    public static Vector3 VirtualInverseTransformPoint(this Transform transform, Vector3 position)
    {
        // Only subtracts positions; unlike InverseTransformPoint, this transform's rotation and
        // scale are not applied.
        var virtualPos = transform.GetVirtualPosition();
        return position - virtualPos;
    }
}
