/*
 * Returns the scene ambient light's grayscale value as the update scalar; initialisation does
 * nothing.
 */
using UnityEngine;

public class ScaleParticleWithAmbientLight : ParticleColorScalar {

    protected override void OnInitialize()
    {
    }

	protected override float OnUpdateScalar()
    {
        return RenderSettings.ambientLight.grayscale;
    }
}
