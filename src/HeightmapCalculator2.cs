/*
 * Samples the height, normal and slope of a Terrain from a cached copy of its heights. A global
 * position becomes local by subtracting position alone, then becomes a fractional grid position by
 * dividing by the cell size. Heights come from bilinear interpolation of the four surrounding
 * samples. Normals come from one of two triangles per cell and are stored in normalmap the first
 * time they are asked for. An instance made with the empty constructor needs heightmap,
 * dimensions, resolution and position set before any query.
 */
using UnityEngine;

public class HeightmapCalculator2
{
    //a [y, x] array, to match with the Unity GetHeights signature
    public float [,] heightmap;
    //a [y, x, z] array
    public Vector3[,,] normalmap;
    public Vector3 dimensions;
    public int resolution;
    public Vector3 position;

    public HeightmapCalculator2() { }

    public float HeightAtGlobal(Vector3 globalPos)
    {
        Vector3 localPos = InverseTransformPoint(globalPos);
        return HeightAtLocal(localPos);
    }
    public float HeightAtLocal(Vector3 localPos)
    {
        Vector3 gridPos = LocalToGrid(localPos);
        float normalizedHeight = BilinearInterpolation(gridPos);
        // The interpolated value runs 0 to 1, so it is scaled by dimensions.y and shifted by
        // position.y, which gives a global height even for local input.
        return normalizedHeight * dimensions.y + position.y;
    }
    
    public Vector3 NormalAtGlobal(Vector3 globalPos)
    {
        Vector3 localPos = InverseTransformPoint(globalPos);
        return NormalAtLocal(localPos);
    }
    public Vector3 NormalAtLocal(Vector3 localPos)
    {
        Vector2 gridPos = LocalToGrid(localPos);
        // Plane 0 is the half holding corner (x, y+1), matching slot 0 in SampleNormalMap; e.g.
        // remainders 0.2 and 0.7 pick 0.
        float xRemainder = gridPos.x % 1;
        float yRemainder = gridPos.y % 1;
        //0 for the configuration where 2 is in the top-left, and 1 for 2 in the bottom-right
        int plane = (yRemainder > xRemainder) ? 0 : 1;

        int originX = Mathf.FloorToInt(gridPos.x);
        int originY = Mathf.FloorToInt(gridPos.y);
        return SampleNormalMap(originX, originY, plane);
    }

    public float SlopeAtGlobal(Vector3 globalPos)
    {
        Vector3 normal = NormalAtGlobal(globalPos);
        return Vector3.Angle(Vector3.up, normal);
    }
    public float SlopeAtLocal(Vector3 localPos)
    {
        Vector3 normal = NormalAtLocal(localPos);
        return Vector3.Angle(Vector3.up, normal);
    }

    public static HeightmapCalculator2 GenerateFromTerrain(Terrain terrain)
    {
        TerrainData td = terrain.terrainData;
        HeightmapCalculator2 hmc2 = new HeightmapCalculator2();
        hmc2.dimensions = td.size;
        // Counts cells, one fewer than samples; e.g. size 1000 with 513 samples gives 512 cells of
        // 1.953125 units.
        hmc2.resolution = td.heightmapResolution - 1;
        hmc2.position = terrain.transform.position;

        hmc2.heightmap = new float[td.heightmapResolution, td.heightmapResolution];
        float[,] heightmap = td.GetHeights(0, 0, td.heightmapResolution, td.heightmapResolution);
        //Flip the x and y axes here to make grid queries more intuitive
        for (int y = 0; y < td.heightmapResolution; y++)
        {
            for (int x = 0; x < td.heightmapResolution; x++)
            {
                // GetHeights returns [z, x]; after this copy the first index follows local x and
                // the second local z, as HeightAtGrid reads it.
                hmc2.heightmap[x, y] = heightmap[y, x];
            }
        }
        return hmc2;
    }
    
    private Vector2 LocalToGrid(Vector3 localPos)
    {
        return new Vector2(localPos.x / xUnitsPerGridUnit, localPos.z / zUnitsPerGridUnit);
    }
    private Vector3 GridToGlobal(Vector2 gridPos)
    {
        float localX = gridPos.x * xUnitsPerGridUnit;
        float localY = 0;
        float localZ = gridPos.y * zUnitsPerGridUnit;
        Vector3 localPos = new Vector3(localX, localY, localZ);
        Vector3 globalPos = TransformPoint(localPos);
        // At integer grid points, bilinear weighting puts all weight on one sample, so this is the
        // stored height.
        float globalY = HeightAtGlobal(globalPos);
        return new Vector3(globalPos.x, globalY, globalPos.z);
    }
    private Vector3 GridToGlobal(int x, int y)
    {
        return GridToGlobal(new Vector2(x, y));
    }

    /// <summary>
    /// Translation only; the terrain's rotation and scale are not applied.
    /// </summary>
    private Vector3 TransformPoint(Vector3 localPos)
    {
        return localPos + position;
    }

    private Vector3 InverseTransformPoint(Vector3 globalPos)
    {
        return globalPos - position;
    }

    private float HeightAtGrid(int x, int y)
    {
        // Samples run 0 to resolution inclusive; outside reads as 0.
        if (x >= resolution + 1 || y >= resolution + 1 || x < 0 || y < 0)
        {
            return 0.0f;
        }
        return heightmap[x, y];
    }

    private float BilinearInterpolation(Vector2 gridPos)
    {
        float x = gridPos.x;
        float y = gridPos.y;
        int x1 = Mathf.FloorToInt(gridPos.x);
        int x2 = x1 + 1;
        int y1 = Mathf.FloorToInt(gridPos.y);
        int y2 = y1 + 1;
        float fQ00 = HeightAtGrid(x1, y1);
        float fQ01 = HeightAtGrid(x1, y2);
        float fQ10 = HeightAtGrid(x2, y1);
        float fQ11 = HeightAtGrid(x2, y2);
        // x2 - x1 and y2 - y1 are always 1. E.g. grid (2.25, 3.5) weights fQ00, fQ10, fQ01 and
        // fQ11 by 0.375, 0.125, 0.375 and 0.125.
        float multiplier = (x2 - x1) * (y2 - y1);
        float fxy = (x2 - x) * (y2 - y) / multiplier * fQ00;
        fxy += (x - x1) * (y2 - y) / multiplier * fQ10;
        fxy += (x2 - x) * (y - y1) / multiplier * fQ01;
        fxy += (x - x1) * (y - y1) / multiplier * fQ11;
        return fxy;
    }

	private Vector3 SampleNormalMap(int x, int y, int z)
	{
        if (normalmap == null)
        {
            // One slot per cell and triangle; nothing here clears it, so later heightmap changes
            // keep old normals.
            normalmap = new Vector3[resolution, resolution, 2];
        }
        if (x >= resolution || x < 0 || y >= resolution || y < 0 || z < 0 || z > 1)
        {
            //no normal map here, give a default normal of UP
            Debug.Log("Sampled normal map outside of bounds. Returning default of UP");
            return Vector3.up;
        }
        // A zero vector marks a slot not yet computed.
        if (normalmap[x, y, z] != Vector3.zero)
        {
            return normalmap[x, y, z];
        }
        //determine the four corner vectors
        Vector3 TL = GridToGlobal(x, y);
        Vector3 TR = GridToGlobal(x + 1, y);
        Vector3 BL = GridToGlobal(x, y + 1);
        Vector3 BR = GridToGlobal(x + 1, y + 1);

        Vector3 rightEdge = TR - TL;
        Vector3 leftEdge = BL - TL;
        Vector3 hypEdge = BR - TL;

        // Both triangles fill at once: slot 0 from TL, BL, BR and slot 1 from TL, BR, TR, each
        // crossed so it points up on flat ground.
        normalmap[x, y, 0] = Vector3.Cross(leftEdge, hypEdge).normalized;
        normalmap[x, y, 1] = Vector3.Cross(hypEdge, rightEdge).normalized;
        return normalmap[x, y, z];
	}

    private float xUnitsPerGridUnit
    {
        get
        {
            return dimensions.x / resolution;
        }
    }
    private float zUnitsPerGridUnit
    {
        get
        {
            return dimensions.z / resolution;
        }
    }
}
