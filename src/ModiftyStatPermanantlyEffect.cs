/*
 * A BuffStats with an empty removal, so the applied stat changes stay.
 */
using UnityEngine;

public class ModiftyStatPermanantlyEffect : BuffStats {

	protected override void OnRemove () {
	}

}
