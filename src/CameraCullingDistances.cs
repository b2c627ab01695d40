/*
 * At Start, gives the main camera one spherical cull distance per layer.
 */
using UnityEngine;

public class CameraCullingDistances : MonoBehaviour
{
    public float[] distances = new float[32];
    // Use this for initialization
    void Start ()
    {
        Camera.main.layerCullDistances = distances;
        Camera.main.layerCullSpherical = true;
    }
}
