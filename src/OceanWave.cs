using System;
using UnityEngine;

/// <summary>
/// One sine wave of the ocean surface, with the same parameters OceanMaster gives the water
/// shader: a wave slot's _Speed, _Frequency, _Scale (times the group scale) and _Direction, with
/// _SyncedTime = Time.time and _WorldPosition = the ocean's virtual position. The wave runs along
/// direction's x and z at speed units per second; frequency is in radians per unit.
/// </summary>
[Serializable]
public class OceanWave
{
	public float speed;
	public float frequency;
	public float scale;
	public Vector4 direction = new Vector4(1f, 0f, 0f, 0f);

	/// <summary>
	/// Height above the ocean plane at a point given in the ocean's local space. Adding the ocean's
	/// virtual position measures the wave in virtual space, so it does not jump when the world
	/// shifts. Includes OceanMaster.scale, as the shader's scale does.
	/// </summary>
	public float GetHeight(Vector3 oceanLocal, Vector3 oceanVirtualPos)
	{
		float px = oceanLocal.x + oceanVirtualPos.x;
		float pz = oceanLocal.z + oceanVirtualPos.z;
		float along = direction.x * px + direction.z * pz;
		return scale * OceanMaster.scale * Mathf.Sin(frequency * (along - speed * Time.time));
	}
}
