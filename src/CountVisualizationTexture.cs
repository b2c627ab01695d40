using UnityEngine;

public class CountVisualizationTexture : MonoBehaviour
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
        // Any toggle of the inspector flag, on or off, rebuilds the texture once.
        if (button != _lastButtonVal)
        {
            _lastButtonVal = button;
            RefreshTexture();
        }
    }

    void RefreshTexture()
    {
        // Reseeding with fixed values makes every refresh draw the same star positions and
        // colours.
        rnd = new RandomLibraryIterator(0, 0);
        // Example: 512 * 512 * 0.02 gives 5242 stars, so the inspector value of starCount is
        // always overwritten.
        starCount = Mathf.FloorToInt((float)texSize * texSize * density);

        SetTexture2(starCount);
    }
    void SetTexture2(int count)
    {
        Texture2D texture = new Texture2D(texSize, texSize);
        Color[] pixels = new Color[texture.width * texture.height];

        // Assigning through renderer.material gives this object its own material instance.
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
            float sample = perlin.SampleNoise(x, y);
            // Shifts the noise sample up by 0.5, so a sample of -0.5 gives zero brightness.
            sample += 0.5f;
            float baseBrightness = rnd.NextRange(minBrightness, 1f) * sample;
            // Color variance is used to override brightness
            float red = rnd.NextRange(baseBrightness, baseBrightness + colorVariance);
            float blue = rnd.NextRange(baseBrightness, baseBrightness + colorVariance);

            Color pixel = new Color(red, baseBrightness, blue);

            // Stars drawn later overwrite earlier ones at the same pixel.
            pixels[(y * texture.width) + x] = pixel;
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
