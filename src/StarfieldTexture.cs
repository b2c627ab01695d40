using UnityEngine;

public class StarfieldTexture : MonoBehaviour
{
    public bool perlinOnly = false;
    public float density = 0.02f;
    public int starCount = 5242;
    public int texSize = 512;
    public bool button = false;
    public PerlinNoiseParameters perlin;
    [Range(0, 1)]
    public float colorVariance;
    [Range(0, 1)]
    public float minBrightness;
    [Range(0, 1)]
    public float LargeBrightnessThreshold = 0.95f;

    private bool _lastButtonVal = false;

    private RandomLibraryIterator rnd = new RandomLibraryIterator(0, 0);
    // Use this for initialization
    void Start()
    {
        RefreshTexture();
    }

    // Update is called once per frame
    void Update()
    {
        if (button != _lastButtonVal)
        {
            _lastButtonVal = button;
            RefreshTexture();
        }
    }

    void RefreshTexture()
    {
        // Reseeding with fixed values makes each refresh reproduce the same field.
        rnd = new RandomLibraryIterator(0, 0);
        // Example: 512 * 512 * 0.02 gives 5242 stars; the inspector value of starCount is always
        // overwritten.
        starCount = Mathf.FloorToInt((float)texSize * texSize * density);

        // In the noise-only view no stars are drawn, only the raw noise.
        if (perlinOnly)
        {
            SetPerlinTexture();
        }
        else
        {
            SetTexture2(starCount);
        }
    }

    void SetTexture2(int count)
    {
        Texture2D texture = new Texture2D(texSize, texSize);
        Color[] pixels = new Color[texture.width * texture.height];

        renderer.material.mainTexture = texture;
        BucketFill(pixels, Color.black);
        for (int i = 0; i < count; i++)
        {
            int x = rnd.NextRange(0, texSize - 1);
            int y = rnd.NextRange(0, texSize - 1);

            // Brightness - takes a perlin noise value (-1 to 1) and outputs a brightening modifier (x ranges 0.5 to 1.5). 
            // Perlin noise by default tends to be low-frequency (most sample points are near the
            // average of surrounding noise points). This applies a bias that more often, 
            // chooses high-frequency sample points. As a result, the noise used might see more contrast
            // then what might be expected. The resolution should be high enough to attenuate this.

            // Build a "star". A 3x3 cross takes up 5 pixels and makes the star look brighter.
            // If the brightness is too dim, there will just be a single pixel. A small threshold
            // does not allow for this smaller star to get too large.

            // Only use the diamond pattern if it will not bleed off of the textue.
            float sample = perlin.SampleNoise(x, y);
            // The shift puts a sample of -0.5 at zero brightness and +0.5 at full brightness.
            sample += 0.5f;
            float baseBrightness = rnd.NextRange(minBrightness, 1f) * sample;
            // Color variance is used to override brightness
            float red = rnd.NextRange(baseBrightness, baseBrightness + colorVariance);
            float blue = rnd.NextRange(baseBrightness, baseBrightness + colorVariance);

            Color pixel = new Color(red, baseBrightness, blue);

            // Stars brighter than the threshold are drawn as a five-pixel cross centred at (x+1,
            // y+1); the bounds check keeps x+2 and y+2 inside the texture.
            if (baseBrightness > LargeBrightnessThreshold && y < texSize - 2 && x < texSize - 2)
            {
                pixels[((y + 1) * texture.width) + x] = pixel;
                pixels[((y + 1) * texture.width) + (x+1)] = pixel;
                pixels[((y + 1) * texture.width) + (x + 2)] = pixel;
                pixels[(y * texture.width) + (x + 1)] = pixel;
                pixels[((y + 2) * texture.width) + (x + 1)] = pixel;
            }
            else
            {
                // Dimmer stars, and bright ones too near the top or right edge, are drawn as a
                // single pixel.
                pixels[(y * texture.width) + x] = pixel;
            }
        }

        texture.SetPixels(pixels);
        texture.Apply();
    }

    void SetPerlinTexture()
    {
        Texture2D texture = new Texture2D(texSize, texSize);
        Color[] pixels = new Color[texture.width * texture.height];

        renderer.material.mainTexture = texture;
        // Every pixel is written here, so no black fill is needed first.
        for (int i = 0; i < texture.height; i++)
        {
            for (int j = 0; j < texture.width; j++)
            {
                // Brightness - takes a perlin noise value (-1 to 1) and outputs a brightening modifier (x ranges 0.5 to 1.5). 
                // Perlin noise by default tends to be low-frequency (most sample points are near the
                // average of surrounding noise points). This applies a bias that more often, 
                // chooses high-frequency sample points. As a result, the noise used might see more contrast
                // then what might be expected. The resolution should be high enough to attenuate this.
                // We may be oversampling.
                float sample = perlin.SampleNoise(j, i);
                // Normalize
                sample += 0.5f;
                // Grey value equals the shifted sample, with no clamping.
                pixels[(i * texture.width) + j] = new Color(sample, sample, sample);
            }
        }

        texture.SetPixels(pixels);
        texture.Apply();
    }

    void BucketFill(Color[] cArray, Color c)
    {
        for (int i = 0; i < cArray.Length; i++)
        {
            cArray[i] = c;
        }
    }
}
