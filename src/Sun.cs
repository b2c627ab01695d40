/*
 * A celestial body whose Light intensity and LensFlare brightness follow curves of its angle above
 * the horizon, scaled by per-object maxima. It also exposes a sunshaft intensity curve and a shaft
 * color that other components set and read.
 */
using UnityEngine;

public class Sun : CelestialBody
{
    /// <summary>
    /// Set at creation when a Light is attached; it is not serialized, so its value comes only from
    /// that check.
    /// </summary>
    [System.NonSerialized]
    public bool givesLight;
    [Range(0, 5)]
    public float maxLightBrightness = 0.5f;
    [Range(0, 2)]
    public float maxFlareBrightness = 1f;
    public AnimationCurve lightGraph = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    public AnimationCurve flareGraph = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    public AnimationCurve sunshaftGraph = new AnimationCurve(new Keyframe(-10, 0.1f), new Keyframe(45, 0.4f));
    private Color _shaftColor = Color.white;

    override public void onCreate()
    {
        if (GetComponent<Light>() != null)
        {
            givesLight = true;
        }
    }

    /// <summary>
    /// With the default curve this returns 0.1 at -10 degrees and 0.4 at 45.
    /// </summary>
    public float getSunshaftIntensity()
    {
        return sunshaftGraph.Evaluate(angleFromHorizon);
    }

    /// <summary>
    /// Requires both a Light and a LensFlare on this object; either missing throws every update.
    /// The graphs' factors scale the maximum brightnesses.
    /// </summary>
    override public void afterUpdate()
    {
        gameObject.GetComponent<Light>().intensity = lightGraph.Evaluate(angleFromHorizon) * maxLightBrightness;
        gameObject.GetComponent<LensFlare>().brightness = flareGraph.Evaluate(angleFromHorizon) * maxFlareBrightness;
    }

    public Color shaftColor
    {
        get { return _shaftColor; }
        set { _shaftColor = value; }
    }
}
