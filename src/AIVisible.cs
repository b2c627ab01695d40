using System;
using UnityEngine;
using BTree;

/// <summary>
/// AIVisible is attached to anything the AIVision script can see.
/// AIVision on the enemy stops at its concealment
/// </summary>
public class AIVisible : MonoBehaviour 
{
	public float concealment;
	public float camo;

	//camouflage that can be common to a set of visibles
	[NonSerialized]
	public float baseCheckFrequency = 0.5f;
	
	public float GetCheckFrequency()
	{
		// Camo lengthens the check interval: base 0.5 with camo 1 checks every 1 second.
		return baseCheckFrequency * (camo + 1);
	}
	
	public float GetConcealment()
	{
		return concealment;
	}

    void Start()
    {
        AIVision.RegisterVisible(this);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        AIVision.UnregisterVisible(this);
    }
}
