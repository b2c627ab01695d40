// Stand-in for the Standard Assets image effect Bloom (Image Effects (Pro Only)): its settings are stored; nothing is drawn.
using UnityEngine;

public class Bloom : MonoBehaviour
{
	public float bloomIntensity = 0.5f;
	public float bloomThreshold = 0.5f;
	public int bloomBlurIterations = 2;
	public float sepBlurSpread = 2.5f;
}
