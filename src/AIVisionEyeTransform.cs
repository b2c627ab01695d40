using UnityEngine;

/// <summary>
/// This script simply reports the location of the AI's eyes so that the vision script can detect concealment.
/// For example, in tall grass sniping, normal creatures only see the player when hes really close. This implementation
/// allows you to get to the creature's vision center so that the concealment math can work.
/// Without the eye, we'd get the center of the creature, which is often a little higher then the eye level of ground creatures.
/// </summary>
public class AIVisionEyeTransform : MonoBehaviour {
	void Start () {
		// Searching ancestors lets the eye sit anywhere under the creature; if several exist, the
		// last to start wins.
		AIVision vision = transform.GetComponentInAncestors<AIVision>();
		if(vision)
		{
			vision.eye = transform;
		}
	}
}
