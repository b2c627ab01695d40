/*
 * Carves valleys by subtracting a scaled Perlin grid from a square heightmap in place; a disabled
 * addon leaves it unchanged.
 */
using UnityEngine;

public class ValleysAddon : MonoBehaviour
{
  public float persistance;
  public int octaves;
  public float zoom;
  public float xOrg;
  public float yOrg;
  public float scale;
  public bool addonEnabled = true;
  
  public void RunTerrainAddon(float[,] grid) {
    if(!addonEnabled){
      return;
    }
    // Side length from total cell count: a 513 by 513 grid holds 263169 cells, whose root is 513.
    int size = (int)Mathf.Sqrt(grid.Length);
    float[,] pNoise = PerlinNoise.BuildGrid(size, persistance, octaves, zoom, xOrg, yOrg);
    for(int y = 0; y < size; y++) {
      for(int x = 0; x < size; x++) {
        grid[x, y] -= pNoise[x, y] * scale;
      }
    }
  }
}
