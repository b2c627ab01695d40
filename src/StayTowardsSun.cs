using UnityEngine;
using System.Collections;

public class StayTowardsSun : MonoBehaviour {

    // To give the effect of parallax, anchor shouldn't be the camera, it should be an empty object at the
    // bottom of the screen. clouds will appear to be like 4900 meters away.

	public Transform anchor;
    public Transform sun;
    public float distance;

    void Start()
    {
        if (anchor && sun)
        {
            StartCoroutine(SetPosition());
        }
        else
        {
            Debug.LogError("StayTowardsSun: needs all variables populated", this);
        }
    }

    IEnumerator SetPosition()
    {
        while (true)
        {
            // The sun's light points away from it, so the reverse of its forward points at the
            // sun.
            Vector3 direction = -sun.forward;

            // Kept at a fixed distance from the anchor every frame.
            transform.position = anchor.position + (direction * distance);
            yield return null;
        }
    }
}
