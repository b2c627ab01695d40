using UnityEngine;

public class GroundOnLoadComplete : MonoBehaviour {

    public float yOffset = 2.0f;

    private void Start()
    {
        SaveMaster.instance.loadCompleteEvent += OnLoadComplete;
    }

    private void OnDestroy()
    {
        // SaveMaster clears its instance when it goes first, as on a scene change.
        if(SaveMaster.instance)
        {
            SaveMaster.instance.loadCompleteEvent -= OnLoadComplete;
        }
    }

    // We can't use bounds on all our objects, so just touch to ground.
    public void OnLoadComplete()
    {
        RaycastHit hit;
        const float maxWorldHeight = 1000.0f;
        if(Physics.Raycast(transform.position + new Vector3(0,maxWorldHeight,0), -Vector3.up, out hit, maxWorldHeight * 3.0f, LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer)))
        {
            transform.position = hit.point + new Vector3(0,yOffset,0);
        }
    }
}
