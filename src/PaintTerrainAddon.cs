/*
 * Paints a three-layer splatmap of sand, grass and cliff. OnRun registers landTextures as splat
 * prototypes and fills splatmapData on a worker thread, then completes on the main thread.
 * OnFinalize writes the stored data to the terrain, so it must follow the worker's completion.
 */
using UnityEngine;

public class PaintTerrainAddon : IslandGenTreeNode {
  public Texture2D[] landTextures;
  public float grassLevel;
  public float cliffSteepness = 45f;
  
  private TerrainData _terrainData;
  
  public float[,,] splatmapData;
  
  protected override void OnRun() {
    IslandGenerator igen = IslandGenerator.Get(this);
    _terrainData = igen.terrainData;
    CreateSplatmapPrototypes(_terrainData);
    PaintTerrain(igen.terrainData);
  }
  
  protected override void OnFinalize() {
    _terrainData.SetAlphamaps(0, 0, splatmapData);
  }
  
  private void CreateSplatmapPrototypes(TerrainData terrainData) {
    // Cells write layers 0 to 2, so at least three textures are needed.
    SplatPrototype[] prototypes = new SplatPrototype[landTextures.Length];
    for(int i = 0; i < prototypes.Length; i++) {
      prototypes[i] = new SplatPrototype();
      prototypes[i].texture = landTextures[i];
      prototypes[i].tileOffset = Vector2.zero;
      prototypes[i].tileSize = new Vector2(15, 15);
    }
    terrainData.splatPrototypes = prototypes;
  }
    
  private void PaintTerrain(TerrainData terrainData) {
    splatmapData = new float[terrainData.alphamapWidth, terrainData.alphamapHeight, terrainData.alphamapLayers];
    TerrainDataWrapper tData = new TerrainDataWrapper(terrainData);
    SaltLoom.RunAsync(()=> {
      for(int y = 0; y < tData.alphamapResolution; y++) {
        for(int x = 0; x < tData.alphamapResolution; x++) {
          float steepness = HeightmapCalculator.GetSlope(tData, x, y);
          // grassLevel is in world units while the heightmap is normalized; example: grassLevel 30
          // on a terrain 600 high gives a threshold of 0.05.
          if(tData.heightMap[x, y] > grassLevel / tData.dimensions.y) {
            // grass
            splatmapData[x, y, 0] = 0f;
            splatmapData[x, y, 1] = 1f;
            splatmapData[x, y, 2] = 0f;
          } else {
            // sand
            splatmapData[x, y, 0] = 1f;
            splatmapData[x, y, 1] = 0f;
            splatmapData[x, y, 2] = 0f;
          }
          // Checked after the height test, so steep cells become cliff whatever their height.
          if(steepness > cliffSteepness) {
            // cliff
            splatmapData[x, y, 0] = 0f;
            splatmapData[x, y, 1] = 0f;
            splatmapData[x, y, 2] = 1f;
          }
        }
      }
      SaltLoom.QueueOnMainThread(()=> {
        RunComplete();
      });
    });
  }
}
