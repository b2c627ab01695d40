/*
 * Ore that sometimes spawns a weak spot when hit. A hit near the active spot boosts pick power;
 * otherwise a hit may create a new spot, which is removed after eventRemoveMaxTime. The base class
 * then handles the hit.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Ore : LootableGameUnit
{
	public GameObject eventPrefab;
	
	public float eventRadius = 0.2f;
	public float eventMultiplier = 2.0f;
	public float eventChance = 0.2f;
	public float eventRemoveMaxTime = 15.0f;
	public float eventSpawnerRadius = 2.0f;

	private MeshFilter _meshFilter;
	private Transform eventObjectTransform;
	private Vector3 eventLocalLoc;
	private bool isEventActive;
	
    public override bool OnGameUnitHit(HitMessage hit)
    {
		if(isEventActive)
		{
			if(IsWithinEventRadius(hit.point))
			{
				hit.ScalePower(HitMessageTag.Pick,eventMultiplier);
				print("within radius");
				audio.Play();
			}
		}
		else
		{
			// The hit that creates a spot gets no bonus; only later hits can.
			if(Random.value<eventChance)
			{
				MakeEvent();
				Invoke("RemoveEvent",eventRemoveMaxTime);
			}
		}

        return base.OnGameUnitHit(hit);
    }

	public override void Awake()
	{
		base.Awake();
		_meshFilter = model.GetComponent<MeshFilter>();
	}

	public bool IsWithinEventRadius(Vector3 globalLoc)
	{
		Vector3 pos = transform.InverseTransformPoint(globalLoc);

		// Compares squared distances in the ore's local units, so radius 0.2 is checked against
		// 0.04.
		float sqrDist = pos.SqareDistance(eventLocalLoc);
		if(sqrDist < eventRadius*eventRadius)
			return true;
		else
			return false;
	}

	private void MakeEvent()
	{
		audio.Play();
		Vector3 pos = Random.onUnitSphere;
		// Taking the absolute value of y keeps the point in the upper hemisphere before it is
		// snapped to the nearest mesh vertex.
		pos = new Vector3(pos.x,Mathf.Abs(pos.y),pos.z)*eventSpawnerRadius;
		pos = _meshFilter.NearestVertexToLocal(pos);
		eventLocalLoc = pos;

		GameObject eventObject = Instantiate(eventPrefab,transform.TransformPoint(eventLocalLoc),Quaternion.identity) as GameObject;
		eventObjectTransform = eventObject.transform;
		// Parented so the spot follows the ore.
		eventObjectTransform.parent = transform;

		isEventActive = true;
	}

	private void RemoveEvent()
	{
		isEventActive = false;
		if(eventObjectTransform)
			Destroy(eventObjectTransform.gameObject);
	}
}
