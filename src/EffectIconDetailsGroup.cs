/*
 * Keeps a list of effect icon details and raises groupUpdatedEvent after each register or
 * unregister, so listeners can rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectIconDetailsGroup : MonoBehaviour {

	public event System.Action groupUpdatedEvent;

	private List<EffectIconDetails> _effectDetails = new List<EffectIconDetails> ();


	public EffectIconDetails[] effectDetails {
		get {
			// ToArray returns a copy, so callers cannot change the registered list.
			return _effectDetails.ToArray ();
		}
	}

	/// <summary>
	/// Duplicates are kept, and Remove takes out only the first matching entry.
	/// </summary>
	public void Register (EffectIconDetails effectIconDetails) {
		_effectDetails.Add (effectIconDetails);
		if (groupUpdatedEvent != null) {
			groupUpdatedEvent();
		}
	}

	public void Unregister (EffectIconDetails effectIconDetails) {
		_effectDetails.Remove (effectIconDetails);

		if (groupUpdatedEvent != null) {
			groupUpdatedEvent();
		}
	}


}
