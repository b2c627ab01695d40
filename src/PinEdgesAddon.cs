/*
 * Zeroes the outer ring of heightmap cells on a worker thread, then completes on the main thread.
 */
using UnityEngine;

public class PinEdgesAddon : IslandGenTreeNode
{
  protected override void OnRun() {
    IslandGenerator igen = IslandGenerator.Get(this);
    SaltLoom.RunAsync(()=> {
      int gridLength = igen.terrainDataWrapper.alphamapResolution;
      // Each index clears one cell on all four edges, which assumes a square grid.
      for(int x = 0; x < gridLength; x++) {
        igen.heightMap[x,0] = 0;
        igen.heightMap[x, gridLength-1] = 0;
        igen.heightMap[0,x] = 0;
        igen.heightMap[gridLength-1,x] = 0;
      }
      SaltLoom.QueueOnMainThread(()=> {
        RunComplete();
      });
    });
  }
}
