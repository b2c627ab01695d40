/*
 * Water placement that keeps a single boat: each new placement destroys the previous boat and
 * parents the new one under VirtualPosition's transform.
 */
using UnityEngine;

public class PlayerPlaceBoat : PlayerPlaceWaterObject {

    protected override void BeforePlaced()
    {
        base.BeforePlaced();

        if (_placedObject)
        {
            Destroy(_placedObject);
        }
    }

    protected override void OnPlaced(GameObject gameObject)
    {
        base.OnPlaced(gameObject);

        gameObject.transform.parent = VirtualPosition.instance.transform;
    }
	
}
