/*
 * Colors the sky dome each frame from the sun's angle: one curve blends a day and a night color
 * into the material's _Color, and a second curve drives _HorizonFade alongside a fixed fade color.
 */
using UnityEngine;

public class Skysphere : MonoBehaviour 
{
    public static Skysphere instance;
    public Color dayColor;
    public Color nightColor;
    public Color HorizonFadeColor;
    public Sun sun;
    public AnimationCurve colorGraph = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    public AnimationCurve horizonFadeGraph = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    private Color tempColor;
    private float scalar;

    void Awake()
    {
        instance = this;
    }

    void Start() 
    {
        // Relies on EnvironmentControl having set its instance in Awake, which runs before Start
        // for objects loaded together.
        sun = EnvironmentControl.instance.sun;
    }

    void Update()
    {
        updateSkyColor();
    }

    void updateSkyColor()
    {
        scalar = colorGraph.Evaluate(sun.angleFromHorizon);
        tempColor = dayColor * scalar + nightColor * (1 - scalar);
        renderer.material.SetColor("_Color", tempColor);
        renderer.material.SetColor("_HorizonFadeColor", HorizonFadeColor);
        renderer.material.SetFloat("_HorizonFade", horizonFadeGraph.Evaluate(sun.angleFromHorizon));
    }
}
