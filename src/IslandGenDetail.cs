/*
 * Holds serializable detail settings and copies them into a Unity DetailPrototype for a terrain
 * detail layer.
 */
using System;
using UnityEngine;
[Serializable]
public class IslandGenDetail {
  /// <summary>
  /// Not part of the prototype; CreateDetailPrototype leaves it out.
  /// </summary>
  public int maxPerBlock;
  
  public GameObject prototype;
  public Texture2D prototypeTexture;
  public float minWidth;
  public float maxWidth;
  public float minHeight;
  public float maxHeight;
  public float noiseSpread;
  public float bendFactor;
  public Color healthyColor;
  public Color dryColor;
  public DetailRenderMode renderMode;
  
  /// <summary>
  /// Builds a new DetailPrototype on each call, so later edits to it do not write back here.
  /// </summary>
  public DetailPrototype CreateDetailPrototype() {
    return new DetailPrototype(){
      prototype = prototype,
      prototypeTexture = prototypeTexture,
      minWidth = minWidth,
      maxWidth = maxWidth,
      minHeight = minHeight,
      maxHeight = maxHeight,
      noiseSpread = noiseSpread,
      bendFactor = bendFactor,
      healthyColor = healthyColor,
      dryColor = dryColor,
      renderMode = renderMode
    };
  }
}
