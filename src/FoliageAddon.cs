/*
 * Paints terrain detail layers, such as grass, on the island's terrain. On run it builds Unity
 * detail prototypes from detailPrototypes. For every prototype it then fills a grid the size of
 * the detail resolution with random densities wherever the terrain is high and flat enough. The
 * grids are gathered in _detailValues and written to the terrain only after all are built,
 * followed by RefreshPrototypes and RunComplete so the addon graph continues. GenerateFoliage
 * builds the grids on a worker thread; GenerateFoliageCoroutine builds them on the main thread in
 * slices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FoliageAddon : IslandGenTreeNode 
{
    public IslandGenDetail[] detailPrototypes;
    private TerrainData _terrainData;
    private DetailPrototype[] _prototypes;
    public float maxSteepness = 45;
    public float minHeight = 60;
    /// <summary>
    /// Holds one finished grid per prototype; cleared at the start of each generation so an earlier
    /// run's layers are not written again.
    /// </summary>
    List<DetailValuesWrapper> _detailValues = new List<DetailValuesWrapper>();

    /// <summary>
    /// Pairs a copied density grid with the prototype index it belongs to.
    /// </summary>
    class DetailValuesWrapper
    {
        public int[,] detailValues;
        public int index;

        public DetailValuesWrapper(int index, int[,] values, int length)
        {
            detailValues = new int[length, length];
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < length; j++)
                {
                    detailValues[j, i] = values[j, i];
                }
            }
            this.index = index;
        }
    }

    protected override void OnRun()
    {
        _terrainData = IslandGenerator.Get(this).terrainData;
        // Only the coroutine form is started here.
        StartCoroutine(GenerateFoliageCoroutine(_terrainData));
    }
    
    protected override void OnFinalize()
    {
    }

    void GenerateFoliage(TerrainData terrainData)
    {
        _prototypes = new DetailPrototype[detailPrototypes.Length];
        var tdataWrapper = new TerrainDataWrapper(_terrainData);
        for(int i = 0; i < _prototypes.Length; i++)
        {
            _prototypes[i] = detailPrototypes[i].CreateDetailPrototype();
            _prototypes[i].renderMode = DetailRenderMode.Grass;
            _prototypes[i].renderMode = detailPrototypes[i].renderMode;
        }
        // Prototypes are assigned before any layer is written, since SetDetailLayer addresses
        // layers by index into this array.
        _terrainData.detailPrototypes = _prototypes;
        var rand = new RandomLibraryIterator(transform.position.x, transform.position.z);

        _detailValues.Clear();
        SaltLoom.RunAsync(() =>
        {
            for (int i = 0; i < _prototypes.Length; i++)
            {
                int length = tdataWrapper.detailResolution;
                int[,] detailValues = new int[length, length];

                for (int gridY = 0; gridY < length; gridY++)
                {
                    for (int gridX = 0; gridX < length; gridX++)
                    {
                        Vector2 alphaLoc = HeightmapCalculator.DetailToAlpha(gridX, gridY, tdataWrapper);
                        Vector2 heightSteep = HeightmapCalculator.GetLocalHeightAndSlope(tdataWrapper, alphaLoc.x, alphaLoc.y);
                        if (heightSteep.x > minHeight && heightSteep.y < maxSteepness)
                        {
                            // Cells that fail the test keep the default 0, meaning no detail
                            // there.
                            detailValues[gridX, gridY] = rand.NextRange(0, detailPrototypes[i].maxPerBlock);
                        }
                    }
                }
                _detailValues.Add(new DetailValuesWrapper(i, detailValues, length));
            }

            // Unity terrain calls belong on the main thread, so the layer writes are queued there
            // after every grid is built.
            SaltLoom.QueueOnMainThread(() =>
            {
                foreach (DetailValuesWrapper detailValue in _detailValues)
                {
                    // Each grid is written from the terrain's origin and, being detailResolution
                    // square, covers the whole layer.
                    _terrainData.SetDetailLayer(0, 0, detailValue.index, detailValue.detailValues);
                }
                _terrainData.RefreshPrototypes();
                RunComplete();
            });
        });
    }

    IEnumerator GenerateFoliageCoroutine(TerrainData terrainData)
    {
        _prototypes = new DetailPrototype[detailPrototypes.Length];
        var tdataWrapper = new TerrainDataWrapper(_terrainData);
        for (int i = 0; i < _prototypes.Length; i++)
        {
            _prototypes[i] = detailPrototypes[i].CreateDetailPrototype();
            _prototypes[i].renderMode = DetailRenderMode.Grass;
            _prototypes[i].renderMode = detailPrototypes[i].renderMode;
        }
        _terrainData.detailPrototypes = _prototypes;
        var rand = new RandomLibraryIterator(transform.position.x, transform.position.z);
        
        _detailValues.Clear();
        for (int i = 0; i < _prototypes.Length; i++)
        {
            // With a detail resolution of 512, each prototype's grid has 262,144 cells, each
            // checked once.
            int length = tdataWrapper.detailResolution;
            int[,] detailValues = new int[length, length];

            for (int gridY = 0; gridY < length; gridY++)
            {
                for (int gridX = 0; gridX < length; gridX++)
                {
                    Vector2 alphaLoc = HeightmapCalculator.DetailToAlpha(gridX, gridY, tdataWrapper);
                    Vector2 heightSteep = HeightmapCalculator.GetLocalHeightAndSlope(tdataWrapper, alphaLoc.x, alphaLoc.y);
                    if(heightSteep.x > minHeight && heightSteep.y < maxSteepness)
                    {
                        detailValues[gridX, gridY] = rand.NextRange(0, detailPrototypes[i].maxPerBlock);
                    }
                    // Checked after every cell, so a frame ends whenever PerformanceMaster refuses
                    // more work, and the loop resumes on the next frame.
                    if (!PerformanceMaster.PermissionForOperation())
                        yield return null;
                }
            }
            _detailValues.Add(new DetailValuesWrapper(i, detailValues, length));
        }

        foreach(DetailValuesWrapper detailValue in _detailValues)
        {
            _terrainData.SetDetailLayer(0, 0, detailValue.index, detailValue.detailValues);
        }
        _terrainData.RefreshPrototypes();
        RunComplete();
    }
}
