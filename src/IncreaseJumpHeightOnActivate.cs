using UnityEngine;


public class IncreaseJumpHeightOnActivate : MonoBehaviour
{
    public void OnActivateItem()
    {
        // Must be paired with OnDeactivateItem; the fixed +10/-10 only cancels out if the two
        // calls stay balanced.
        Framework.playerTransform.GetComponent<CharacterMotor>().jumping.baseHeight += 10;
    }

    public void OnDeactivateItem()
    {
        Framework.playerTransform.GetComponent<CharacterMotor>().jumping.baseHeight -= 10;
    }

	// Use this for initialization
	private void Start()
	{
	
	}
	
	// Update is called once per frame
	private void Update()
	{
	
	}
}
