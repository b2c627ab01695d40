using UnityEngine;

/// <summary>
/// Destroys its object lifetime seconds after StartCounting is called.
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{
	public float lifetime;

	public void StartCounting()
	{
		Destroy(gameObject, lifetime);
	}
}
