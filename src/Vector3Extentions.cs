/*
 * Vector3 helpers for squared distance and for projecting onto the XZ plane as a Vector2, where z
 * becomes y.
 */
using UnityEngine;

public static class Vector3Extentions
{
	public static float SqareDistance(this Vector3 v1, Vector3 pos)
	{
		return (pos - v1).sqrMagnitude;
	}

	public static Vector2 ToVector2(this Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}
}
