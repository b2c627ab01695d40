using UnityEngine;

/// <summary>
/// Targets the player with the AITarget component this object contains
/// </summary>
[RequireComponent(typeof(AITarget))]
public class TargetPlayerOnStart : MonoBehaviour {
	/// <summary>
	/// Player.instance must already be set when this Start runs, since the target is read once and
	/// never refreshed.
	/// </summary>
	void Start () {
		AITarget aiTarget = GetComponent<AITarget>();
		aiTarget.target = Player.instance.transform;
	}
}
