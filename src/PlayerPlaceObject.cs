/*
 * Lets the player choose where to spawn a prefab. StartPlacement creates a preview from
 * referenceModel, registers input handlers and runs a per-frame coroutine that moves the preview
 * to the camera ray's hit and swaps its shader by whether the conditions pass. A left click, or a
 * Fire1 axis rising from zero, calls Place, which spawns prefab at the preview's pose and runs
 * successActions, OnPlaced and objectPlacedEvent; a right click or Fire2 cancels. A static field
 * lets only one instance place at a time, and subclasses change where the preview goes and what
 * happens around placement.
 */
using UnityEngine;
using System.Collections;

public class PlayerPlaceObject : Conditional {

    public GameObject prefab;           // what to spawn. duplicate of referenceModel
    public GameObject referenceModel;   // what to show while choosing where to spawn
    public GameObject startPlacementActions;
    public GameObject successActions; // Executed after successful placement
    public GameObject failureActions;

    public float maxDistance = 50;

    public Vector3 offset = Vector3.zero;

    bool _placing = false;
    protected Transform _refTransform;
    Renderer[] _refRenderers;
    readonly float _rotateSpeed = 2;

    Shader _transparentShader, _diffuseShader;

    /// <summary>
    /// Set by Place to the newest spawned object; subclasses can still reach the previous one in
    /// BeforePlaced.
    /// </summary>
    protected GameObject _placedObject;
    public GameObject placedObject
    {
        get { return _placedObject; }
    }

    public event System.Action<GameObject> objectPlacedEvent;

    /// <summary>
    /// Shared by every instance so that starting a placement cancels whichever one was running.
    /// </summary>
    static PlayerPlaceObject _currentPlacementScript;
    /// <summary>
    /// Last axis values seen, used to turn the Fire axes into single presses on their rise from
    /// zero.
    /// </summary>
    float _fire1AxisLastVal = 0, _fire2AxisLastVal = 0;

    public void StartPlacement()
    {
        // A repeated call while placing does nothing, so handlers aren't registered twice.
        if (placing)
        {
            return;
        }

        placing = true;

        if (_currentPlacementScript != null)
        {
            // The other instance's StopPlacement only clears its own flag and the shared slot,
            // which is then taken here.
            _currentPlacementScript.StopPlacement();
        }

        PlayerWorldInteraction.NotifyOfLongInteraction();

        HelpText.instance.AddHelpText("ObjectPlacementHelpText", "Left-click to place, Right-click to cancel, Q and E to rotate");

        _currentPlacementScript = this;

        InventoryGUI.instance.Close();

        MouseMaster.LockMouse();

        GameObject referenceObject = Instantiate(referenceModel, Vector3.zero, Framework.playerTransform.rotation) as GameObject;
        // Only the root is moved to layer 2, Unity's Ignore Raycast layer; child objects keep
        // their own layers.
        referenceObject.layer = 2;
        _refTransform = referenceObject.transform;

        _refRenderers = referenceObject.GetComponentsInChildren<Renderer>();

        // The coroutine keeps running for as long as placing stays true.
        StartCoroutine(ProjectCoroutine());
        InputMaster.Register(InputActionType.Fire1, OnPlaceButtonPressed);
        InputMaster.Register(InputActionType.Fire2, StopPlacement);
        InputMaster.Register(InputActionType.Rotate, KeyPressType.Axis, OnRotate);
        InputMaster.Register(InputActionType.Fire1Axis, KeyPressType.Axis, OnFire1Axis);
        InputMaster.Register(InputActionType.Fire2Axis, KeyPressType.Axis, OnFire2Axis);
        
        if (startPlacementActions)
        {
            startPlacementActions.RunActions(null);
        }
    }

    public void StopPlacement()
    {
        // This ends the projection loop along with any other coroutine on this component.
        StopAllCoroutines();

        if (_refTransform)
        {
            Destroy(_refTransform.gameObject);
        }

        InputMaster.Unregister(InputActionType.Fire1, OnPlaceButtonPressed);
        InputMaster.Unregister(InputActionType.Fire2, StopPlacement);
        InputMaster.Unregister(InputActionType.Rotate, KeyPressType.Axis, OnRotate);
        InputMaster.Unregister(InputActionType.Fire1Axis, KeyPressType.Axis, OnFire1Axis);
        InputMaster.Unregister(InputActionType.Fire2Axis, KeyPressType.Axis, OnFire2Axis);

        placing = false;

        // The shared slot is cleared only if it still points here, so stopping an older instance
        // doesn't forget a newer one.
        if (_currentPlacementScript == this)
        {
            _currentPlacementScript = null;
        }

        HelpText.instance.RemoveHelpText("ObjectPlacementHelpText");
    }

    public bool Place()
    {
        // Tested against the preview, the same check that picks its shader each frame.
        if (CheckConditions(_refTransform.gameObject))
        {
            // Pose is read before StopPlacement destroys the preview.
            Vector3 position = _refTransform.position;
            Quaternion rotation = _refTransform.rotation;
            StopPlacement();

            // BeforePlaced runs before _placedObject is overwritten, then successActions, OnPlaced
            // and the event follow in that order.
            BeforePlaced();
            _placedObject = Instantiate(prefab, position, rotation) as GameObject;

            if (successActions)
            {
                successActions.RunActions(null);
            }
            OnPlaced(_placedObject);

            if (objectPlacedEvent != null)
            {
                objectPlacedEvent(_placedObject);
            }

            return true;
        }
        else
        {
            if (failureActions)
            {
                failureActions.RunActions(null);
            }
            return false;
        }
    }


    void OnRotate(float axis)
    {
        if (_refTransform)
        {
            // Transform.Rotate defaults to local space, so an axis value of 1 turns the preview 2
            // degrees about its own Y axis.
            _refTransform.Rotate(new Vector3(0, axis * _rotateSpeed, 0));
        }
    }

    protected virtual void BeforePlaced()
    {
    }

    protected virtual void OnPlaced(GameObject gameObject)
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Destroyed mid-placement, the preview and the help text go too.
        if (placing)
        {
            StopPlacement();
        }
        // Handlers are unregistered again even when no placement was running.
        InputMaster.Unregister(InputActionType.Fire1, OnPlaceButtonPressed);
        InputMaster.Unregister(InputActionType.Fire2, StopPlacement);
        InputMaster.Unregister(InputActionType.Rotate, KeyPressType.Axis, OnRotate);
        InputMaster.Unregister(InputActionType.Fire1Axis, KeyPressType.Axis, OnFire1Axis);
        InputMaster.Unregister(InputActionType.Fire2Axis, KeyPressType.Axis, OnFire2Axis); 
    }

    protected override void Start()
    {
        base.Start();
        // Shaders are looked up by name once; the coroutine swaps the preview's materials between
        // them.
        this._transparentShader = Shader.Find("Particles/Additive");
        this._diffuseShader = Shader.Find("Diffuse");
    }

    IEnumerator ProjectCoroutine()
    {
        while (placing)
        {
            MoveReferenceObjectToIntersectPoint();

            // A valid spot shows the preview with the diffuse shader, an invalid one with the
            // additive particle shader.
            if (CheckConditions(_refTransform.gameObject))
            {
                SetDiffuse();
            }
            else
            {
                SetTransparent();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Returns the camera ray's hit within maxDistance, or Vector3.zero on a miss as a no-hit
    /// signal.
    /// </summary>
    protected virtual Vector3 GetIntersectPoint()
    {
        Camera mainCamera = Framework.mainCamera;
        int layerMask = LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer);

        RaycastHit hit;
        if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.forward, out hit, maxDistance, layerMask))
        {
            return hit.point;
        }
        else
        {
            return Vector3.zero;
        }
    }

    void MoveReferenceObjectToIntersectPoint()
    {
        Vector3 point = GetIntersectPoint();

        // A miss leaves the preview where it was; a real hit exactly at the world origin is
        // treated the same way.
        if (point != Vector3.zero)
        {
            _refTransform.position = point + offset;
        }
    }

    void TurnColor(Color c)
    {
        foreach (Renderer r in _refRenderers)
        {
            r.material.color = c;
        }
    }

    void SetTransparent()
    {
        foreach (Renderer r in _refRenderers)
        {
            r.material.shader = _transparentShader;
        }
    }

    void SetDiffuse()
    {
        foreach (Renderer r in _refRenderers)
        {
            r.material.shader = _diffuseShader;
        }
    }

    void OnPlaceButtonPressed()
    {
        Place();
    }

    void OnFire1Axis(float axisVal)
    {
        // Fires only when the axis goes from exactly 0 to positive: 0 to 0.3 places, 0.3 to 1 does
        // nothing.
        if (axisVal > 0 && _fire1AxisLastVal == 0)
        {
            OnPlaceButtonPressed();
        }

        _fire1AxisLastVal = axisVal;
    }

    void OnFire2Axis(float axisVal)
    {
        // Same rising-edge test as OnFire1Axis, cancelling instead of placing.
        if (axisVal > 0 && _fire2AxisLastVal == 0)
        {
            StopPlacement();
        }

        _fire2AxisLastVal = axisVal;
    }

    bool placing
    {
        get { return _placing; }
        set { _placing = value; }
    }
}
