/*
 * Hands shadow casting between the sun and moon lights: the sun casts while above the horizon, the
 * moon otherwise. Each light's inspector-set shadow type is cached in Awake, so switching can turn
 * the inactive light's shadows off and restore the active one's. Just after sunset, the moon's
 * shadows fade in over the sun's first ten degrees below the horizon.
 */
using UnityEngine;

public class SunShadowController : MonoBehaviour {

    public Sun sun;
    public Sun moon;
    /// <summary>
    /// Pairs a light with its original shadow type; copies are compared with Equals, which for a
    /// struct matches field by field.
    /// </summary>
    struct caster
    {
        public Sun sun;
        public LightShadows cache;
    }
    caster sunStruct;
    caster moonStruct;
    caster currentShadowCaster;

	void Awake ()
    {
        sunStruct.sun = sun;
        sunStruct.cache = sun.gameObject.light.shadows;
        moonStruct.sun = moon;
        moonStruct.cache = moon.gameObject.light.shadows;
        // Starting from the moon makes the first switch turn moon shadows off and sun shadows on.
        currentShadowCaster = moonStruct;
        switchShadows(sunStruct);
    }
	
	
	void Update ()
    {
        if (sunStruct.sun.angleFromHorizon > 0)
        {
            if (currentShadowCaster.Equals(moonStruct))
            {
                switchShadows(sunStruct);
            }
        }
        else
        {
            if (currentShadowCaster.Equals(sunStruct))
            {
                switchShadows(moonStruct);
            }
            if (sunStruct.sun.angleFromHorizon > -10)
            {
                shadowFade(moonStruct);
            }
            else
            {
                moonStruct.sun.gameObject.light.shadowStrength = 1;
            }
        }
	}

    void switchShadows(caster shadowCaster)
    {
        currentShadowCaster.sun.gameObject.light.shadowStrength = 0;
        currentShadowCaster.sun.gameObject.light.shadows = LightShadows.None;
        shadowCaster.sun.gameObject.light.shadowStrength = 1;
        shadowCaster.sun.gameObject.light.shadows = shadowCaster.cache;
        currentShadowCaster = shadowCaster;
    }

    void shadowFade(caster shadowCaster)
    {
        // Strength comes from the sun's angle: -5 degrees gives 0.5, and it reaches 1 at -10.
        shadowCaster.sun.gameObject.light.shadowStrength = Mathf.Abs(sun.angleFromHorizon/10);
    }
}
