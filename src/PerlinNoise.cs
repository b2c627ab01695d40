using UnityEngine;

public class PerlinNoise : MonoBehaviour
{
    public PerlinNoise()
    { }
    //Quick vector2 to act as an offset for all perlin composition algorithms. 
    //Used so that we can develop with a static seed and easily replicate terrains
    //whose grid snapshots we've saved. 
    public static Vector2 seed = new Vector2(0, 0);

    /// <summary>
    /// Builds a grid of noise values sampled with the smooth noise function and normalized to the range 0 to 1.
    /// </summary>
    /// <param name="size"></param>
    /// <param name="persistance"></param>
    /// <param name="octaves"></param>
    /// <param name="zoom"></param>
    /// <param name="xOrg"></param>
    /// <param name="yOrg"></param>
    /// <returns></returns>
    public static float[,] BuildGrid(int size, float persistance, int octaves, float zoom, float xOrg, float yOrg)
    {
        float[,] grid = new float[size, size];

        // SampleNoise adds the static seed, so the same seed and origin reproduce the same
        // terrain.
        // Iterate through each x, y point on our grid
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                float noise = SampleNoise((j / zoom) + xOrg, (i / zoom) + yOrg, persistance, octaves);
                //Normalize the range so that it fits on the terrain without us having to do it
                noise = (noise + 1.0f) / 2.0f;
                grid[j, i] = noise;
            }
        }

        return grid;
    }

    /// <summary>
    /// Samples the noise of a given point enough times as to smooth the terrain while keeping the critical topographic features roughly the same. 
    /// Takes in a float for persistance for the way we have set up our noisemap. We changed how much the topographic features decrease in flatness 
    /// as we go down the scale, as well as the maximum number of octaves we see. 
    /// </summary>
    /// <param name="x">X.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="persistance">Persistance.</param>
    /// <param name="octaves">Octaves.</param>
    public static float SampleNoise(float x, float y, float persistance, int octaves)
    {
        float total = 0.0f;
        x += seed.x;
        y += seed.y;

        // For the number of octaves we are viewing, add up the smooth noise at that octave and frequency
        for (int i = 0; i < octaves; i++)
        {
            // Each octave doubles frequency and scales amplitude by persistance; with 0.5 and 3
            // octaves the weights are 1, 0.5, 0.25.
            float frequency = Mathf.Pow(2, i);
            float amplitude = Mathf.Pow(persistance, i);

            // At each successive layer, smoothness becomes the same multiplier that frequency does.
            // Increasing smoothness and decreasing persistance keeps the topology in check.
            total += InterpolatedNoise(x * frequency, y * frequency) * amplitude;
        }
        return total;
    }

    public static float SampleNormalizedNoise(float x, float y, float persistance, int octaves)
    {
        float sample = SampleNoise(x, y, persistance, octaves);

        // Maps -1..1 to 0..1 without clamping.
        sample = (sample + 1f) / 2f;
        return sample;
    }

    /// <summary>
    /// Smooths the noise by subdividing the scale and then sampling around a given point.
    /// We are heavily utilizing the deterministic nature of the random number generator for efficient development
    /// as well as working on allowing for player seeding and stability of the procedural algorithms. We'll be able to save
    /// and store terrains, as well as let players use the same seeds for their universes. 
    /// 
    /// Smooth noise is comprised of randomly generated numbers from [-1, 1], which produces spikes at each random value. Not 
    /// generally desireable in visualizing planetary topography where we want a gradient/curve. 
    /// 
    /// This method uses the neighboring random valules (around a factor of x - 1, x + 1, y - 1, y + 1) to create a smooth gradient
    /// until it reaches the next generator. The lost average distances can be filled back in by taking the average distance.
    /// </summary>
    /// <param name="x">X.</param>
    /// <param name="y">The y coordinate.</param>
    private static float SmoothNoise(float x, float y)
    {
        //NOTE!!! It's really important that EVERY location in the grid has a random seed generated around it. This means that 
        //at lower scales of the octave (such as 0 where we get one point per grid unit) there might be points there. This
        //might be why we're getting unevenness. 

        // By unit circle logic, we need to weight each value by what's closest. Taking the average of the diagonal points,
        // the directly adjacent points, and the midpoint makes each value's contribution lessen as it gets further from the
        // mid point in any direction.

        // Diagonal values have a 1 in 16 or 6.25% weight
        float diagVal = (RandomLibrary.Rand(x - 1, y - 1) +
            RandomLibrary.Rand(x + 1, y - 1) +
            RandomLibrary.Rand(x - 1, y + 1) +
            RandomLibrary.Rand(x + 1, y + 1)) / 16;

        // 1 in 8 or 12.5% weight
        float adjVal = RandomLibrary.Rand(x - 1, y) +
            RandomLibrary.Rand(x + 1, y) +
            RandomLibrary.Rand(x, y - 1) +
            RandomLibrary.Rand(x, y + 1);
        adjVal = adjVal / 8;

        // 1 in 4 or 25% weight
        float mainVal = RandomLibrary.Rand(x, y) / 4;

        return diagVal + adjVal + mainVal;
    }

    /// <summary>
    /// Interpolates the smooth noise. 
    /// x and y are both large numbers, we don't want a random seed to begin there, we want to keep everything consistent relative
    /// to the position in space.
    /// 
    /// Interpolation gets the remainder of any decimal x and y, floors them, then interpolates them.
    /// The result is a blend of variables which build a more smooth noise because they are completely dependent on the input data.
    /// It's using the distances between the seed points in order to determine what that 
    /// space in between should look like, which is heavily inspired by a weighted distance equation.
    /// </summary>
    /// <param name="x">X.</param>
    /// <param name="y">The y coordinate.</param>
    private static float InterpolatedNoise(float x, float y)
    {
        //Find the fractional component to determine where it lays in the plane. 
        float intX = Mathf.Floor(x);
        // The fractional part selects the position between the four integer lattice points.
        float remainderX = x - intX;

        float intY = Mathf.Floor(y);
        float remainderY = y - intY;

        //Gather the noise from the floored x and y and their adjacent smooth noise.
        float bottomLeft = SmoothNoise(intX, intY);
        float bottomRight = SmoothNoise(intX + 1, intY);
        float topLeft = SmoothNoise(intX, intY + 1);
        float topRight = SmoothNoise(intX + 1, intY + 1);

        //Interpolate them as to keep everything smooth. 
        float bottom = Interpolate(bottomLeft, bottomRight, remainderX);
        float top = Interpolate(topLeft, topRight, remainderX);
        return Interpolate(bottom, top, remainderY);
    }

    /// <summary>
    /// Cosine interpolation between a and b at x.
    /// </summary>
    /// <param name="a">Minimum value</param>
    /// <param name="b">Maximum value</param>
    /// <param name="x">Point in between to find.</param>
    private static float Interpolate(float a, float b, float x)
    {
        float ft = x * Mathf.PI;
        // Cosine easing: at x = 0.5 f is 0.5, with zero slope at both ends.
        float f = (1 - Mathf.Cos(ft)) * 0.5f;

        return a * (1 - f) + b * f;
    }

    /// <summary>
    /// Normalizes the values of the noise map so that it fits on the terrain and monitors for outliers. 
    /// </summary>
    /// <param name="grid">Grid.</param>
    /// <param name="size">Size.</param>
    private static void NormalizeGrid(float[,] grid, int size)
    {
        //Find the largest index.
        int largestX = 0;
        int largestY = 0;
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                // Finds the value with the largest magnitude, negative values included.
                if (Mathf.Abs(grid[i, j]) > Mathf.Abs(grid[largestX, largestY]))
                {
                    largestX = i;
                    largestY = j;
                }
            }
        }

        float largestVal = Mathf.Abs(grid[largestX, largestY]);

        // Only grids exceeding magnitude 1 are scaled, so all values end up within -1..1.
        if (largestVal > 1)
        {
            // get the multiplied amount we need to get every value to fit between 0 and 1, then multiply everything in our grid by that value
            // to produce new values which are all within that range. 
            float multiplier = 1 / largestVal;

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    grid[i, j] = grid[i, j] * multiplier;
                }
            }
        }
    }
}
