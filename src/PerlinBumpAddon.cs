/*
 * Overwrites the island heightmap with a blend of two Perlin noises, weighted per cell by a third
 * mask noise. Samples use the cell position in world units plus the island's virtual position, so
 * the same world spot always yields the same sample. OnRun fills the map on a worker thread and
 * completes on the main thread. BumpCoroutine does the same work on the main thread, yielding
 * whenever PerformanceMaster withholds permission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
	
public class PerlinBumpAddon : IslandGenTreeNode {
  public bool randomize = false;
  
  public PerlinNoiseParameters perlin1;
  public PerlinNoiseParameters perlin2;
  public PerlinNoiseParameters mixMask;
  
  private TerrainDataWrapper _tDataWrapper;
  
  protected override void OnRun() {
    Vector3 position = transform.WorldToVirtual();
	  if(randomize) {
	    RandomizePerlins(position);
	  }
	  IslandGenerator igen = IslandGenerator.Get(this);
	  _tDataWrapper = IslandGenerator.GetTerrainDataWrapper(this);
	  // Example: a 1000-unit terrain at resolution 500 gives 2 world units per cell.
	  float localUnitsPerGridUnit = _tDataWrapper.dimensions.x / _tDataWrapper.alphamapResolution;
	  
	  SaltLoom.RunAsync(()=> {
	    for(int y = 0; y < _tDataWrapper.alphamapResolution; y++) {
        for(int x = 0; x < _tDataWrapper.alphamapResolution; x++) {
          float xMod = x * localUnitsPerGridUnit + position.x;
          float yMod = y * localUnitsPerGridUnit + position.z;
          float sample1 = perlin1.SampleNormalizedNoise(xMod, yMod);
          float sample2 = perlin2.SampleNormalizedNoise(xMod, yMod);
          float maskSample = mixMask.SampleNormalizedNoise(xMod, yMod);
          // Example: samples 0.8 and 0.4 with mask 0.25 give (0.2 + 0.3) / 2 = 0.25. The blend
          // never exceeds the larger sample, so halving keeps it at most half of that.
          igen.heightMap[x,y] = (sample1 * maskSample + sample2 * (1 - maskSample)) / 2f;
        }
      }
      SaltLoom.QueueOnMainThread(()=> {
        RunComplete();
      });
	  });
  }
  
	private IEnumerator BumpCoroutine() {
    // we need to round everything so flat is pixel perfect flat
    Vector3 position = transform.WorldToVirtual();
    position = new Vector3(Mathf.Round(position.x), Mathf.Round(position.y), Mathf.Round(position.z));
	  if(randomize) {
	    RandomizePerlins(position);
	  }
	  IslandGenerator igen = IslandGenerator.Get(this);
	  _tDataWrapper = IslandGenerator.GetTerrainDataWrapper(this);
	  float localUnitsPerGridUnit = _tDataWrapper.dimensions.x / _tDataWrapper.alphamapResolution;
    for(int y = 0; y < _tDataWrapper.alphamapResolution; y++) {
      for(int x = 0; x < _tDataWrapper.alphamapResolution; x++) {
        float xMod = x * localUnitsPerGridUnit + position.x;
        float yMod = y * localUnitsPerGridUnit + position.z;
        float sample1 = perlin1.SampleNormalizedNoise(xMod, yMod);
        float sample2 = perlin2.SampleNormalizedNoise(xMod, yMod);
        float maskSample = mixMask.SampleNormalizedNoise(xMod, yMod);
        igen.heightMap[x,y] = (sample1 * maskSample + sample2 * (1 - maskSample)) / 2f;
        if(!PerformanceMaster.PermissionForOperation(PerformanceMaster.ExpensiveOperations.Other)) {
          yield return null;
        }
      }
    }
    
    RunComplete();
  }
  
  /// <summary>
  /// Changes the shared perlin1, perlin2 and mixMask settings in place, so a later run without
  /// randomize keeps these values.
  /// </summary>
  private void RandomizePerlins(Vector3 position) {
    // Seeded from position, so octaves, persistance, zoom and shifts repeat for the same place.
    RandomLibraryIterator rand = new RandomLibraryIterator(position.x, position.z);
    // octaves
    perlin1.octaves = rand.NextRange(1, 5);
    perlin2.octaves = rand.NextRange(3, 6);
    
    // persistance
    perlin1.persistance = rand.NextRange(.3f, .5f);
    perlin2.persistance = rand.NextRange(.4f, .6f);
    
    // zoom
    perlin1.zoom = rand.NextRange(20f, 40f);
    perlin2.zoom = rand.NextRange(10f, 30f);
    mixMask.zoom = rand.NextRange(25f, 55f);
    
    // shifts
    perlin1.shift.x = rand.NextRange(-10000, 10000);
    perlin2.shift.y = rand.NextRange(-10000, 10000);
    mixMask.shift.x = rand.NextRange(-10000, 10000);
  }
}
