/*
 * Draws two-colour noise into this object's texture and redraws it with the next z slice every
 * framespeed seconds once the GUI button starts the coroutine. Noise hashes integer coordinates,
 * mixed by three adjustable multipliers, into a value in (-1, 1], and SetTexture paints each pixel
 * blue or white against threshhold.
 */
using UnityEngine;
using System.Collections;

public class HashLearn : MonoBehaviour {

	public int z;
	public int width = 512;
	public int height = 512;
	
	public int firstPrime = 1;
	public int secondPrime = 3;
	public int thirdPrime = 8363;
	public float threshhold = .5f;
	public float framespeed = 1.0F;

	public float Noise(int x, int y) {
    	int n = (x * firstPrime + y * secondPrime);
    	n = (n << 13) ^ n;
 		// In default unchecked arithmetic the products wrap, and the mask clears the sign bit. The
 		// quotient is therefore in [0, 2), and the result is in (-1, 1].
 		return (1.0f - ( (n * (n * n * 15731 + 789221) + 1376312589) & 0x7fffffff) / 1073741824.0f);
	}
	
	public float Noise(int x, int y, int z) {
    	int n = (x * firstPrime + y * secondPrime + z * thirdPrime);
    	n = (n << 13) ^ n;
 		return (1.0f - ( (n * (n * n * 15731 + 789221) + 1376312589) & 0x7fffffff) / 1073741824.0f);
	}
	
	Texture2D _texture;

	void SetTexture(int width, int height)
	{
		Texture2D tx = new Texture2D(width, height);
		Color[] pix = new Color[tx.width * tx.height];
		
		// The last drawing's texture goes as this one replaces it, so redraws do not pile up.
		if (_texture)
			Destroy(_texture);
		_texture = tx;
		renderer.material.mainTexture = tx;
	
		for (int i = 0; i < tx.height; i++)
		{	
			for (int j = 0; j < tx.width; j++)
			{	
			
				
				
				// Shifts noise into (0, 1] so it can be compared with threshhold; for example,
				// -0.2 becomes 0.4.
				float noise = (Noise(j, i, z) + 1) /2;
				
				
				float red;
				float green;
				
				if (noise > threshhold)
				{
					red = 0.0f;
					green = 0.0f;
				}
				else
				{
					red = 1.0f;
					green = 1.0f;
				}
				
				// Rows are stored one after another, so pixel (j, i) sits at i * width + j.
				pix[i * tx.width + j] = new Color(red, green, 1.0f);
				
			}	
		}
	
		tx.SetPixels(pix);
	    tx.Apply();
		
	}


	public IEnumerator TextureCo()
	{
		
		while (true)
		{
			SetTexture(width, height);
			z++;
			yield return new WaitForSeconds(framespeed);
		
		}
		
	}
	// Use this for initialization
	void Start () {
	
		
	}
		
		void OnGUI()
		{
			
			if (GUI.Button (new Rect (10f, 70f, 50f, 30f), "Click"))
			{
				// Every click starts another loop, and each loop increments z and redraws on its
				// own.
				StartCoroutine(TextureCo());
			}
			
		}
}
