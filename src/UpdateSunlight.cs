/*
 * Derives the sun's look from its angle above the horizon each frame and spreads it. One blended
 * color goes to this object's material, the sun's Light, its ambient light color and its shaft
 * color. The skysphere material receives the sun's direction, color, glow size, glow strength and
 * raw angle. Start caches shader property IDs, the skysphere's material and the Sun on the tracked
 * transform, so Skysphere must have set its instance before this Start.
 */
using UnityEngine;

public class UpdateSunlight : MonoBehaviour {

    public Color sunColor = Color.white;
    public Color horizonColor = Color.cyan;
    public float size = 20;
    public float horizonSize = 15;
    public float sunGlowSize = 30;
    public float horizonSunGlowSize = 15;
    public Transform sun;

    int sunDirIndex;
    int sunColorIndex;
    int sunGlowSizeIndex;
    int sunBrightnessIndex;
    int sunStrengthIndex;
    int angleIndex;
    public AnimationCurve horizonBlend = new AnimationCurve(new Keyframe(0, 1), new Keyframe(30, 0));
    public AnimationCurve sunBrightnessGraph = new AnimationCurve(new Keyframe(0, 1), new Keyframe(30, 0));
    public AnimationCurve horizonGlowBlend = new AnimationCurve(new Keyframe(0, 1), new Keyframe(15, 0));
    public AnimationCurve horizonGlowSize = new AnimationCurve(new Keyframe(0, 1), new Keyframe(15, 0));
    public AnimationCurve glowStrengthGraph = new AnimationCurve(new Keyframe(0, 1), new Keyframe(15, 0));
    private StayTowardsSun stayTowardsSun;
    private Sun _sun;
    private Material _skysphereMat;

    // Use this for initialization
    void Start()
    {
        sunDirIndex = Shader.PropertyToID("_SunDir");
        sunColorIndex = Shader.PropertyToID("_SunColor");
        sunGlowSizeIndex = Shader.PropertyToID("_SunGlowSize");
        sunBrightnessIndex = Shader.PropertyToID("_Brightness");
        sunStrengthIndex = Shader.PropertyToID("_Strength");
        angleIndex = Shader.PropertyToID("_AngleFromHorizon");
        stayTowardsSun = gameObject.GetComponent<StayTowardsSun>();
        _skysphereMat = Skysphere.instance.renderer.material;
        _sun = sun.GetComponent<Sun>();
    }

	// Update is called once per frame
	void Update () {

		// Default curve: 1 at the horizon, giving horizonColor, falling to 0 by 30 degrees, giving
		// sunColor.
		float scalar = horizonBlend.Evaluate(_sun.angleFromHorizon);
        Color blendedColor = sunColor * (1 - scalar) + horizonColor * scalar;
		gameObject.renderer.material.color = blendedColor;
        _sun.light.color = blendedColor;
        // EnvironmentControl reads this in its LateUpdate, so ambient light uses this frame's
        // color.
        _sun.ambientLightColor = blendedColor;
        _sun.shaftColor = blendedColor;

        stayTowardsSun.distance = size * (1 - scalar) + horizonSize * scalar;
        renderer.material.SetFloat(sunBrightnessIndex, sunBrightnessGraph.Evaluate(_sun.angleFromHorizon));

        Vector3 dir = sun.forward;
        Vector4 rdir = new Vector4(dir.x, dir.y, dir.z, 0.0f);

        scalar = horizonGlowBlend.Evaluate(_sun.angleFromHorizon);

        _skysphereMat.SetVector(sunDirIndex, rdir);
        _skysphereMat.SetColor(sunColorIndex, blendedColor);
        // The glow size blends between the horizon and normal sizes, then the size curve scales
        // it; with the defaults an angle of 0 gives 15 × 1 = 15, and 15 degrees or more gives 30 ×
        // 0 = 0.
        float sunGlow = (scalar * horizonSunGlowSize + (1 - scalar) * sunGlowSize);
        sunGlow = horizonGlowSize.Evaluate(_sun.angleFromHorizon) * sunGlow;
        _skysphereMat.SetFloat(sunGlowSizeIndex, sunGlow);
        _skysphereMat.SetFloat(sunStrengthIndex, glowStrengthGraph.Evaluate(_sun.angleFromHorizon));
        _skysphereMat.SetFloat(angleIndex, _sun.angleFromHorizon);
	}
}
