/*
 * Copies a TerrainData's heights, size and alphamap and detail resolutions into fields for
 * HeightmapCalculator's overloads.
 */
using UnityEngine;

public class TerrainDataWrapper
{
    //Variables unavailable post v5.1 from TerrainData
    public float[,] heightMap;
    public Vector3 dimensions;
    public int alphamapResolution;
    public int detailResolution;

    public TerrainData terrainData;

    public TerrainDataWrapper(TerrainData terrainData)
    {
        BuildFromTerrainData(terrainData);
    }

    public void BuildFromTerrainData(TerrainData terrainData)
    {
        // The height grid is read at alphamap width and height, so its size follows
        // alphamapResolution.
        heightMap = terrainData.GetHeights(0, 0, terrainData.alphamapWidth, terrainData.alphamapHeight);
        dimensions = terrainData.size;
        alphamapResolution = terrainData.alphamapResolution;
        detailResolution = terrainData.detailResolution;
        this.terrainData = terrainData;
    }
}
