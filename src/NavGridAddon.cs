/*
 * Adds a NavGrid to the terrain object, copying settings from a NavGrid on this node when one
 * exists. The grid is sized to the terrain's x and z extent in whole units and may get a
 * NavGridRadiusModifier; the node completes when BuildGrid calls OnGridBuilt.
 */
using UnityEngine;

public class NavGridAddon : IslandGenTreeNode {
  [HideInInspector]
  public NavGrid navGrid;
  
  public bool addRadiusModiferPostprocess = true;
  
  protected override void OnRun() {
    Transform terrainTransform = islandGenScript.terrainTransform;
    TerrainData terrainData = islandGenScript.terrainData;
    NavGrid navGridComponent = GetComponent<NavGrid>();
    navGrid = terrainTransform.gameObject.AddComponent<NavGrid>();
    if(navGridComponent) {
      navGridComponent.Clone(navGrid);
    }
    navGrid.width = (int)terrainData.size.x;
    navGrid.height = (int)terrainData.size.z;
    if(addRadiusModiferPostprocess) {
      navGrid.gameObject.AddComponent<NavGridRadiusModifier>();
    }
    navGrid.BuildGrid(islandGenScript.heightmapCalculator, OnGridBuilt);
  }
  
  public void OnGridBuilt() {
    RunComplete();
  }
}
