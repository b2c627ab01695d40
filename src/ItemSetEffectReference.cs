using UnityEngine;
using System;

/// <summary>
/// One set bonus: the Effects on effectsTransform apply once requiredSetCount items of the set are
/// equipped. count is the number currently equipped, kept by ItemSetMaster.
/// </summary>
[Serializable]
public class ItemSetEffectReference
{
	public ItemSetEnum itemSetID;
	public int requiredSetCount;
	public string effectDescription;
	public Transform effectsTransform;
	public string applyMessage;
	public string removeMessage;
	[HideInInspector]
	public int count;
}
