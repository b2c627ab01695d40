/*
 * Moves the object itself to where the main camera looks, to pick a spot on suitable ground.
 * StartProjecting takes it out of raycasts by moving it to layer 2 and disabling its collider,
 * registers rotation input and starts a per-frame coroutine; StopProjecting restores the layer and
 * collider and ends both. Each frame, _inValidPosition is true only when the hit surface has a tag
 * from validSurfaceTags and is no steeper than maxSteepness, and invalid spots tint the renderers
 * red.
 */
using UnityEngine;
using System.Collections;

public class ProjectableObject : MonoBehaviour {
    public float maxDistance = 8;
    public float rotateSpeed = 2;

    public string[] validSurfaceTags = new string[] { "Terrain" };
    public float maxSteepness = 30;

    public bool projectOnStart = false;

    public bool orientToSlope = false;

    public Renderer[] renderers;

    bool _isProjecting = false;
    int _oldLayer;
    Color _startColor;

    protected bool _inValidPosition;

    /// <summary>
    /// The setter only changes the flag; it neither starts nor stops projection.
    /// </summary>
    public bool isProjecting
    {
        get
        {
            return _isProjecting;
        }

        set
        {
            if (value != _isProjecting)
            {
                _isProjecting = value;
            }
        }
    }

    public virtual void StartProjecting()
    {
        // Prevents double input registration and a second coroutine.
        if (_isProjecting)
        {
            return;
        }

        InputMaster.Register(InputActionType.Rotate, KeyPressType.Axis, OnRotate);

        // The old layer is kept so StopProjecting can put it back.
        _oldLayer = gameObject.layer;
        gameObject.layer = 2;

        Collider c = GetComponent<Collider>();
        if (c)
        {
            c.enabled = false;
        }

        transform.rotation = Player.instance.transform.rotation;

        _isProjecting = true;
        // Started by name so StopCoroutine with the same name can end it.
        StartCoroutine("ProjectionCoroutine");
    }

    public virtual void StopProjecting()
    {
        InputMaster.Unregister(InputActionType.Rotate, KeyPressType.Axis, OnRotate);
        gameObject.layer = _oldLayer;
        Collider c = GetComponent<Collider>();
        if (c)
        {
            c.enabled = true;
        }
        StopCoroutine("ProjectionCoroutine");
        _isProjecting = false;
    }

    public virtual void OnRotate(float axis)
    {
        transform.Rotate(new Vector3(0, axis * rotateSpeed, 0));
    }

    protected virtual void Start()
    {
        if (projectOnStart)
        {
            StartProjecting();
        }

        // Valid spots tint back to plain white rather than to each material's own colour.
        _startColor = Color.white;

        // With none assigned in the inspector, every renderer in the children is used.
        if (renderers == null || renderers.Length == 0)
        {
            renderers = GetComponentsInChildren<Renderer>();
        }
    }

    IEnumerator ProjectionCoroutine()
    {
        Camera cam = Camera.main;
        int layerMask = LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer);

        while (true)
        {
            RaycastHit hit;

            if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, maxDistance, layerMask))
            {
                bool validTag = false;
                foreach (string tag in validSurfaceTags)
                {
                    if (hit.transform.CompareTag(tag))
                    {
                        validTag = true;
                        break;
                    }
                }

                // Angle in degrees between world up and the surface normal: flat ground is 0 and a
                // wall 90, so with maxSteepness 30 a 35-degree slope is rejected.
                float steepness = Vector3.Angle(Vector3.up, hit.normal);
                if (!validTag || steepness > maxSteepness)
                {
                    TurnColor(Color.red);
                    _inValidPosition = false;
                }
                else
                {
                    TurnColor(this._startColor);
                    _inValidPosition = true;
                }

                // The object follows any hit, valid or not; on a miss it stays where it was.
                transform.position = hit.point;

                if (orientToSlope)
                {
                    // The object's up becomes the surface normal, and its forward is the cross of
                    // its current right with that normal.
                    transform.rotation = Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal);
                }
            }

            yield return null;
        }
    }

    void TurnColor(Color c)
    {
        foreach (Renderer r in renderers)
        {
            r.material.color = c;
        }
    }
}
