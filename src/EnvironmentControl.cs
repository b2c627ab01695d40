/*
 * Drives scene-wide lighting from the sky each frame. It sums ambient light from every registered
 * celestial body, blends fog between a day and a night color, and sets the camera tonemapper's
 * middle grey and white points. Fog and tonemapping both key off the sun's angle above the
 * horizon. LateUpdate caches that angle before calling the three update steps. Running in
 * LateUpdate lets it read colors that other components, such as the sunlight updater, write during
 * Update in the same frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvironmentControl : MonoBehaviour {

    public Sun sun;
    public Sun moon;
    public float moonPower;
    public List<CelestialBody> celestialbodies;
    public static EnvironmentControl instance;
    private Tonemapping _tonemapper;
    private float _ambientLightPower;
    public Color dayFogColor = new Color(1, 1, 1, 1);
    public Color nightFogColor = new Color(1, 1, 1, 1);
    public AnimationCurve ambientLightGraph = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    public AnimationCurve fogGraph = new AnimationCurve(new Keyframe(-10, 0), new Keyframe(45, 1));
    public AnimationCurve tonemappingMiddleGreyGraph = new AnimationCurve(new Keyframe(-10, 0.1f), new Keyframe(45, 0.4f));
    public AnimationCurve tonemappingWhiteGraph = new AnimationCurve(new Keyframe(-10, 0.1f), new Keyframe(45, 0.4f));
    private Color _ambientColor;
    private Color _fogColor;
    private float _sunAngle;
    private float _fogScalar;

    public void registerCB(CelestialBody cb)
    {
        celestialbodies.Add(cb);
    }

    public void unregisterCB(CelestialBody cb)
    {
        celestialbodies.Remove(cb);
    }

    void Awake()
    {
        instance = this;
        // The list is created here, so bodies must register after this Awake; any entries added
        // earlier are discarded when it is replaced.
        celestialbodies = new List<CelestialBody>();
    }

    public float ambientLightPower
    {
        get
        {
            return _ambientLightPower;
        }
        set
        {
            _ambientLightPower = value;
        }
    }

    public float ambientLightPercentage
    {
        get
        {
            Debug.LogError("maxAmbientLight no longer exists!");
            return 0;
        }
    }

	void LateUpdate ()
    {
        // Looked up lazily from the main camera and retried every frame until found.
        if (!_tonemapper)
        {
            _tonemapper = Framework.mainCamera.GetComponent<Tonemapping>();
        }
        // Cached first because updateFogColor and updateToneMapping both read it.
        _sunAngle = sun.angleFromHorizon;
        updateAmbientLight();
        updateFogColor();
        updateToneMapping();
	}


    void updateAmbientLight()
    {
        _ambientColor = new Color(0, 0, 0);
        for (int i = 0; i < celestialbodies.Count; i++)
        {
            // Each body contributes its own color, scaled by its own curve evaluated at its own
            // angle; with no registered bodies the ambient light is black.
            _ambientColor += celestialbodies[i].ambientLightColor
                * celestialbodies[i].ambientLightGraph.Evaluate(celestialbodies[i].angleFromHorizon);
        }
        RenderSettings.ambientLight = _ambientColor;
    }

    void updateFogColor()
    {
        _fogScalar = fogGraph.Evaluate(_sunAngle);
        // The scalar weights day against night: with the default curve a sun angle of -10 gives 0
        // (pure night fog) and 45 gives 1 (pure day fog).
        _fogColor = (dayFogColor * _fogScalar) + (nightFogColor * (1 - _fogScalar));
        RenderSettings.fogColor = (_fogColor);
    }

    void updateToneMapping()
    {
        _tonemapper.middleGrey = tonemappingMiddleGreyGraph.Evaluate(_sunAngle);
        _tonemapper.white = tonemappingWhiteGraph.Evaluate(_sunAngle);
    }

}
