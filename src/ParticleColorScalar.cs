/*
 * Each frame, or every updateInterval seconds when that is positive, sets the particle system's
 * start color to the base color with RGB (and alpha too when scaleAlpha is set) multiplied by
 * scalar times scalar2. Subclasses can supply scalar through OnUpdateScalar, after OnInitialize
 * has run once in Start.
 */
using UnityEngine;
using System.Collections;

public class ParticleColorScalar : MonoBehaviour
{
	public ParticleSystem particles;
	public bool scaleAlpha = false;
	public Color color = Color.white;
	[Range(0,1)]
	public float scalar = 1;
	public float scalar2 = 1;
	public float updateInterval = -1;
	
	protected virtual float OnUpdateScalar() { return scalar; }
	protected virtual void OnInitialize() {}
	
	void Start()
	{
		if (!particles)
		{
			particles = GetComponent<ParticleSystem>();
			// Without a particle system the coroutine is never started, so the color is never
			// updated.
			if (!particles) { Debug.LogError("ParticleColorScalar needs particle system reference"); return; }
		}
		
		OnInitialize();
		StartCoroutine(UpdateColor());
	}
	
	IEnumerator UpdateColor()
	{
		while (true)
		{
			scalar = OnUpdateScalar();
			
			float r = color.r*scalar*scalar2;
			float g = color.g*scalar*scalar2;
			float b = color.b*scalar*scalar2;
			float a = color.a;
			// With scalar 0.5 and scalar2 2 the factor is 1, so the base color is used unchanged.
			if (scaleAlpha) { a *= scalar*scalar2; }
			particles.startColor = new Color(r,g,b,a);
			
			if (updateInterval > 0) 
			{
				yield return new WaitForSeconds(updateInterval);
			}
			else { yield return null; }
		}
	}
}
