/*
 * Adds a Rigidbody when this object's UnitStats reports health reaching zero, handing the body to
 * physics.
 */
using UnityEngine;

public class RigidOnDeath : MonoBehaviour {

	void OnDeath()
    {
        print("GOING RIGID");
        gameObject.AddComponent<Rigidbody>();
    }

    void Start()
    {
        UnitStats unitStats = GetComponent<UnitStats>();
        unitStats.onHealthEqualsZero.Register(OnDeath);
    }
	
}
