using UnityEngine;


public class MapTextureGenerator : MonoBehaviour {

    public int islandResolution = 4; // how many pixels should each "square" be?
    [Tooltip("The number of squares of one side of the map")]
    public int mapSize = 20; // in squares, assumed to be square. Everything assumes a square map.
                             // But we should increment both width and height if we want to support rectangular maps.

    public int startX = -10; // the x-offset from which the map begins
    public int startY = -10; // the y-offset from which the map begins

    public int boarderWidth = 3; // the width of the white boarder

    public Color islandColor = Color.green; // color of islands in the texture
    public Color waterColor = Color.blue; // to set the "background color" of the texture

    private int textureWidth; // the width of the texture in pixels
    private Color[] pix;

    void Start () {

        renderer.material.mainTexture = SetTexture2();

    }

    Texture2D SetTexture2()
    {
        // Texture is square, islandResolution * mapSize pixels per side; with the defaults 4 * 20
        // gives 80x80.
        textureWidth = islandResolution * mapSize;
        Texture2D texture = new Texture2D(textureWidth, textureWidth);
        pix = new Color[texture.width * texture.height];

        // Fill with water first so every pixel not covered by an island keeps the background
        // color.
        BucketFill(waterColor);

        for (int y = 0; y < mapSize; y++)
        {
            for (int x = 0; x < mapSize; x++)
            {
                // The spawn check uses world coordinates offset by startX/startY, but the
                // constraints and drawing below use the raw grid index.
                if (IslandPlacement.instance.IsIslandSpawnOrigin(x + startX, y + startY))
                {
                    IslandSpawnConstraints constraints = IslandPlacement.instance.GetConstraintsForGridLoc(new GridPosition(x, y));
                    DrawIsland(x, y, constraints.size);
                }
            }
        }

        // apply
        texture.SetPixels(pix);

        texture.Apply();
        return texture;
    }

    void DrawPixel(int x, int y, Color c)
    {
        // Row-major index: pixel (3, 2) in an 80-wide texture is 2 * 80 + 3 = 163. A pixel past
        // the row's end is skipped rather than wrapped into the next row.
        int index = y * textureWidth + x;
        if (x < textureWidth && index < pix.Length)
        {
            pix[index] = c;
        }
    }

    Color GetColor(int x, int y)
    {
        int index = y * textureWidth + x;
        if (x < textureWidth && index < pix.Length)
        {
            return pix[index];
        }
        // Out-of-range reads return black, which never equals islandColor unless islandColor is
        // black.
        return Color.black;
    }

    void DrawIsland(int x, int y, int size)
    {
        // Convert grid squares to pixels before drawing an island of size squares.
        x *= islandResolution;
        y *= islandResolution;

        for (int dx = 0; dx < islandResolution * size; dx++)
        {
            for (int dy = 0; dy < islandResolution * size; dy++)
            {
                int pixelX = x + dx;
                int pixelY = y + dy;

                // A pixel already drawn as island is painted red, so overlapping islands show up
                // red on the map.
                if (GetColor(pixelX, pixelY) == islandColor)
                {
                    DrawPixel(pixelX, pixelY, Color.red);
                }
                else
                {
                    DrawPixel(pixelX, pixelY, islandColor);
                }
            }
        }
    }

    void BucketFill(Color c)
    {
        for (int j = 0; j < textureWidth; j++)
        {
            for (int i = 0; i < textureWidth; i++)
            {
                DrawPixel(j, i, c);
            }
        }
    }

    /// <summary>
    /// Draws an x/y gradient into its own local pixel array; nothing calls it.
    /// </summary>
    Texture2D SetTexture(int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        Color[] pix = new Color[texture.width * texture.height];

        for (int y = 0; y < texture.height; y++)
        {
            for (int x = 0; x < texture.width; x++)
            {
                pix[y * texture.width + x] = new Color((float)x / texture.width, 0, (float)y / texture.height);
            }
        }

        // apply
        texture.SetPixels(pix);

        texture.Apply();
        return texture;
    }

}
