/*
 * Lowers the island heightmap toward its rim so the edges sit low. OnRun picks a random safe
 * radius on the main thread. A worker thread then either applies an IslandGenGradientMask or
 * multiplies each cell by gradientCurve at its normalized distance from the center. RunComplete is
 * finally queued back on the main thread.
 */
using UnityEngine;
	
public class CircularGradientMaskAddon : IslandGenTreeNode {
  // hides edges of island
  public bool old = true;
  
  /// <summary>
  /// Overwritten by CalculateSafeRadiusScalar on every run, so this starting value never reaches
  /// the mask.
  /// </summary>
  private float radiusScalar = .6f; // its calculated
  public float maxHeight = 1.0f;
  public float minEdgeHeight = 60f;
  public float maxEdgeHeight = 150f;
  
  public AnimationCurve gradientCurve = new AnimationCurve(
                                       new Keyframe(0, 1), 
                                       new Keyframe(1, 0));
  protected override void OnRun() {
    IslandGenerator igen = IslandGenerator.Get(this);
    TerrainDataWrapper tDataWrapper = igen.terrainDataWrapper;
    IslandGenGradientMask mask = new IslandGenGradientMask();
    radiusScalar = CalculateSafeRadiusScalar(tDataWrapper, igen);
    SaltLoom.RunAsync(()=> {
      int resolution = tDataWrapper.alphamapResolution;
      // Integer division: a resolution of 512 gives a center of 255, not 255.5.
      float center = (resolution - 1) / 2;
      mask.radius = resolution * radiusScalar;
      mask.center = new Vector2(center, center);
      mask.gridSize = tDataWrapper.alphamapResolution;
      mask.min = 0;
      mask.max = maxHeight;
      
      if(old) {
        mask.Apply(igen.heightMap);
      } else {
        ApplyCustomGradient(igen.heightMap, tDataWrapper.alphamapResolution, gradientCurve);
      }
      
      SaltLoom.QueueOnMainThread(()=> {
        RunComplete();
      });
    });
  }
  
  // its critical the edges are very low
  private float CalculateSafeRadiusScalar(TerrainDataWrapper tDataWrapper, IslandGenerator igen) {
    float originalRadius = tDataWrapper.alphamapResolution / 2f; // since its 2:1 ratio
    float heightRange = igen.terrainDimensions.y;
    
    float safeMaxYValue = rand.NextRange(minEdgeHeight, maxEdgeHeight);
    
    // Example: resolution 512 gives originalRadius 256. With a terrain height of 600 and a random
    // edge height of 120, 1 - 120/600 = 0.8, so the radius grows to 320 and the returned scalar is
    // 320/512 = 0.625. OnRun multiplies it back into a mask radius of 320 cells.
    float unityUnitRadius = (originalRadius) / (1 - safeMaxYValue / heightRange);
    float patchQuiltMaskUnitlRadius = unityUnitRadius / (originalRadius * 2);             // /2 since its 2:1 and *2 because sides are 0 to 1

    return patchQuiltMaskUnitlRadius;
  }
  
  private void ApplyCustomGradient(float[,] grid, int gridSize, AnimationCurve animCurve) {
    int coor = gridSize / 2;
    Vector2 center = new Vector2(coor, coor);
    for(int y = 0; y < gridSize; y++) {
      for(int x = 0; x < gridSize; x++) {
        float dist = Vector2.Distance(new Vector2(x,y), center);
        // The center gives 0 and the middle of an edge gives 1; corners reach about 1.41.
        float percentAlongRadius = dist / coor;
        float curveEval = gradientCurve.Evaluate(percentAlongRadius);
        grid[x, y] *= curveEval;
      }
    }
  }
}
