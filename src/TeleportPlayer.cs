using UnityEngine;

public class TeleportPlayer : MonoBehaviour {

    public bool button;
    private bool _lastButtonValue;

    public int xLoc;
    public int yLoc;

	// Update is called once per frame
	void Update () {
        // Any change to the button field in the Inspector triggers the teleport, whether it is
        // ticked or unticked.
        if(button != _lastButtonValue)
        {
            // Button was clicked
            _lastButtonValue = button;
            Teleport();
        }
	}

    void Teleport()
    {
        GridPosition newLoc = new GridPosition(xLoc, yLoc);
        Vector3 cellPos = IslandPlacement.instance.GridToWorld(newLoc);
        Vector3 worldPos = VirtualPosition.VirtualToWorld(cellPos);

        // puts transform in center of spot, need to shift it a bit toward origin since
        // there is no landmass to the upper stats
        worldPos += new Vector3(256.0f, 0.0f, 256.0f);

        transform.position = worldPos + new Vector3(0.0f, 500.0f, 0.0f);
    }
}
