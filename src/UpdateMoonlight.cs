/*
 * Positions and tints the visible moon each frame. It passes the sun's facing direction to the
 * material as _SunDir and matches the rotation of the body its StayTowardsSun follows, plus a
 * 90-degree yaw. It also blends moon and horizon colors by the moon's angle, sets how far
 * StayTowardsSun keeps it, and fades it out with the sun's angle.
 */
using UnityEngine;

public class UpdateMoonlight : MonoBehaviour {

    public Color moonColor = Color.white;
    public Color horizonColor = Color.cyan;
    public float size = 20;
    public float horizonSize = 15;
    public Transform sun;
    public Sun moon;

    int sunDirIndex;
    public AnimationCurve dayFade = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    public AnimationCurve horizonBlend = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));

    // Use this for initialization
    void Start()
    {
        sunDirIndex = Shader.PropertyToID("_SunDir");
        stayTowardsSun = gameObject.GetComponent<StayTowardsSun>();
    }

    private StayTowardsSun stayTowardsSun;

	// Update is called once per frame
	void Update () {
        Vector3 dir = sun.forward;
        Vector4 rdir = new Vector4(dir.x, dir.y, dir.z, 0.0f);

        renderer.material.SetVector(sunDirIndex, rdir);
        transform.rotation = stayTowardsSun.sun.transform.rotation;

        transform.Rotate(new Vector3(0, 90, 0));
        
		float scalar = horizonBlend.Evaluate(moon.angleFromHorizon);
		gameObject.renderer.material.color = moonColor * (1 - scalar) + horizonColor * scalar;

        // Same blend as the color: with the defaults, scalar 0 gives 20 and scalar 1 gives 15.
        stayTowardsSun.distance = size * (1 - scalar) + horizonSize * scalar;

        // Alpha is written after the color blend because assigning the blended color replaces the
        // alpha.
        Color col = renderer.material.color;
        col.a = dayFade.Evaluate(EnvironmentControl.instance.sun.angleFromHorizon);
        renderer.material.color = col;
	}
}
