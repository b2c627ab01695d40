// Stand-in for the Standard Assets image effect SunShafts (Image Effects (Pro Only)): its settings are stored; nothing is drawn.
using UnityEngine;

public class SunShafts : MonoBehaviour
{
	public Transform sunTransform;
	public Color sunColor = Color.white;
	public float sunShaftIntensity = 1.15f;
	public float sunShaftBlurRadius = 2.5f;
	public int radialBlurIterations = 2;
	public float maxRadius = 0.75f;
	public bool useDepthTexture = true;
}
