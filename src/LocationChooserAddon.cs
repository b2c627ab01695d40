/*
 * Chooses spawn positions that fit height and slope limits, for subclasses to place objects at.
 * OnRun calls GenerateLocations, which samples one set around the terrain middle, or one set
 * around each location of centerLocs. Each set is sampled on a worker thread and then hands
 * control to SetGenerated on the main thread, which starts the next center or calls RunComplete.
 * All sets append to the shared _spawnPointLocRots list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationChooserAddon : IslandGenPossibleNode {
  /// <summary>
  /// Returns the live list itself; GenerateLocations replaces it with a fresh one.
  /// </summary>
  public List<LocRot> locations {
    get {
      return _spawnPointLocRots;
    }
  }
  public bool debug = false;
  public LocationChooserAddon centerLocs;
  
  public float minHeight = 60f;
  public float maxHeight = 10000f;
  public float minSlope = -1f;
  public float maxSlope = 40f;
  
  public int minSpawnPointCount;
  public int maxSpawnPointCount;
  
  public float radiusFromCenter;
  
  public bool orientToSlope;
  
  public float leanScalar;
  
  public Vector3 spawnLocOffset = Vector3.zero;
  
  public float exclusiveRadius = 0f;
  
  /// <summary>
  /// Negative values keep the default of 20 tries per point. Start copies zero or higher into
  /// _spawnAttemptsBeforeFailure, and zero yields no locations.
  /// </summary>
  public int chooseLocationAttempts = -1;
  
  public string randomizeString = string.Empty;
  
  protected List<LocRot> _spawnPointLocRots = new List<LocRot>();
  private int _centerIndex;
  /// <summary>
  /// Stays 1 when there is no centerLocs, so SetGenerated completes after the first set.
  /// </summary>
  private int _centerCount = 1;
  private int _spawnAttemptsBeforeFailure = 20;
  
  protected override void OnRun() {
    GenerateLocations();
  }
  
  public override void Start() {
    _centerIndex = 0;
    base.Start();
    if(chooseLocationAttempts > -1) {
      _spawnAttemptsBeforeFailure = chooseLocationAttempts;
    }
  }
  
  private Vector2 GlobalV3ToLocalV2(Vector3 v3) {
    Vector3 localPos = transform.InverseTransformPoint(v3);
    return new Vector2(localPos.x, localPos.z);
  }
  
  /// <summary>
  /// With three center locations, sets run for indexes 0, 1 and 2, and the third call here raises
  /// the index to 3 and completes the node.
  /// </summary>
  private void SetGenerated() {
    _centerIndex++;
    if(_centerIndex < _centerCount) {
      Vector3 centerVector3 = centerLocs.locations[_centerIndex].location;
      Vector2 center = new Vector2(centerVector3.x, centerVector3.z);
      GenerateLocationSet(center);
    } else {
      RunComplete();
    }
  }
  
  protected void GenerateLocations() {
    TerrainDataWrapper td = new TerrainDataWrapper(islandGenScript.terrainData);
    // The default is written back into the field, so it also holds for later runs.
    if(radiusFromCenter <= 0f) {
      radiusFromCenter = td.dimensions.x / 2f;
    }
    Vector2 center = new Vector2(td.dimensions.x / 2f, td.dimensions.x / 2f);
    _spawnPointLocRots = new List<LocRot>();
    _centerIndex = 0;
    if(!centerLocs) {
      GenerateLocationSet(center);
    } else {
      if(centerLocs.locations != null && centerLocs.locations.Count > 0) {
        _centerCount = centerLocs.locations.Count;
        Vector3 centerVector3 = centerLocs.locations[0].location;
        Vector2 firstCenter = new Vector2(centerVector3.x, centerVector3.z);
        GenerateLocationSet(firstCenter);
      } else {
        RunComplete();
      }
    }
  }
  
  private void GenerateLocationSet(Vector2 center) {
    RandomLibraryIterator rand;
    // create a randomizer, seeded from the randomizeString
    if(randomizeString.Length > 1) {
      int halfPoint = randomizeString.Length / 2;
      string halfString = randomizeString.Substring(halfPoint);
      Vector3 virtualPosition = transform.GetVirtualPosition();
      rand = new RandomLibraryIterator(Animator.StringToHash(randomizeString) + virtualPosition.x, Animator.StringToHash(halfString) + virtualPosition.z);
    } else {
      rand = islandGenScript.randomIterator;
    }    
    HeightmapCalculator2 hc = islandGenScript.heightmapCalculator;
    
    // places we cannot spawn, if any
    ExclusivePositions exclusivePositions = islandGenScript.GetComponent<ExclusivePositions>();
    // Accepted points are appended to this list, so later points and later sets also keep clear of
    // them.
    List<RadiusPosition> radPosList = new List<RadiusPosition>();
    if(exclusivePositions) {
      radPosList = exclusivePositions.positions;
    }
    
    int spawnPointCount = rand.NextRange(minSpawnPointCount, maxSpawnPointCount);
    SaltLoom.RunAsync(()=> {
      for(int i = 0; i < spawnPointCount; i++) {
        // how far out in the random direction it is
        for(int attempt = 0; attempt < _spawnAttemptsBeforeFailure; attempt++) {
          Vector3 spawnPoint;
          Vector2 locAxisLocal = rand.NextInUnitCircle() * radiusFromCenter;  // bounded by circle
          locAxisLocal += center;
          spawnPoint = new Vector3(locAxisLocal.x, 0, locAxisLocal.y);        // flipped from x,y coordinates to x,z
          
          // y height does not matter, its actually sampled in the HeightAtLocal method
          float height = hc.HeightAtLocal(spawnPoint);
          float slope = hc.SlopeAtLocal(spawnPoint);
          
          if(height >= minHeight && height <= maxHeight &&
             slope <= maxSlope && slope >= minSlope) {
            LocRot locRot = new LocRot();
            locRot.rotation = Vector3.zero;

            // calculate rotation
            if(orientToSlope) {
              Vector3 forward = hc.NormalAtLocal(spawnPoint);
              Quaternion rot = Quaternion.LookRotation(forward);
              // LookRotation points local forward along the normal. Turning 90 degrees about local
              // x then brings local up onto the normal, and the spin below turns around that up
              // axis.
              rot *= Quaternion.AngleAxis(90f, Vector3.right);                              // correct for perpendicular up
              rot *= Quaternion.AngleAxis(rand.NextNormalized() * 360, Vector3.up);         // y spin
              locRot.rotation = rot.eulerAngles;
            } else {
              // Without slope orientation, the x and z lean follow a normal distribution scaled by
              // leanScalar, and yaw is uniform over 0 to 360 degrees.
              locRot.rotation += new Vector3(rand.NextNormalDistribution() * leanScalar,
                                             rand.NextNormalized() * 360, 
                                             rand.NextNormalDistribution() * leanScalar);
            }
            
            locRot.location = new Vector3(spawnPoint.x, height, spawnPoint.z);
            locRot.location += spawnLocOffset;
            
            // no other objects/radius positions are too close
            if(exclusiveRadius> 0f){
              RadiusPosition radPos = new RadiusPosition(locRot.location, exclusiveRadius);
              // On overlap the attempt loop goes on with a new sample.
              if(!radPos.Intersects(radPosList)) {
                _spawnPointLocRots.Add(locRot);
                radPosList.Add(radPos);
                break;
              }
            } else {
                  _spawnPointLocRots.Add(locRot);
              break;
            }
            
          }
        }
      }
      SaltLoom.QueueOnMainThread(()=> {
        SetGenerated();
      });
    });
  }
}
