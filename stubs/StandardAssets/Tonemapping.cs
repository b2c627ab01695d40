// Stand-in for the Standard Assets image effect Tonemapping (Image Effects (Pro Only)): its settings are stored; nothing is drawn.
using UnityEngine;

public class Tonemapping : MonoBehaviour
{
	public enum TonemapperType { SimpleReinhard, UserCurve, Hable, Photographic, OptimizedHejiDawson, AdaptiveReinhard, AdaptiveReinhardAutoWhite }

	public TonemapperType type = TonemapperType.Photographic;
	public float exposureAdjustment = 1.5f;
	public float middleGrey = 0.4f;
	public float white = 2f;
	public float adaptionSpeed = 1.5f;
}
