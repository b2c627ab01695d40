/*
 * Switches between a main and an underwater camera, and starts or stops this object's audio,
 * whenever a point offset below this object crosses into or out of the water.
 */
using UnityEngine;

public class UnderwaterCamera : MonoBehaviour 
{
    public Camera mainCam;
    public Camera waterCam;
    /// <summary>
    /// Static, so all instances share one flag; the switch fires only when it changes.
    /// </summary>
    private static bool _isUnderwater = false;
    public float offset = 0.2f;

    void Start()
    {
        if (!waterCam || !mainCam)
        {
            Debug.LogError("UnderwaterCamera needs variables assigned", this);
            enabled = false;
        }
    }

    void Update()
    {
        if (OceanMaster.IsLocUnderwater(transform.position + new Vector3(0, -offset, 0)))
        {
            if (!_isUnderwater)
            {
                audio.Play();
                waterCam.enabled = true;
                mainCam.enabled = false;
            }
            _isUnderwater = true;
        }
        else
        {
            if (_isUnderwater)
            {
                waterCam.enabled = false;
                mainCam.enabled = true;
                audio.Stop();
            }
            _isUnderwater = false;
        }
    }

    public bool isUnderwater { get { return _isUnderwater; } }
}
