using UnityEngine;
using BTree;

/// <summary>
/// The attribute makes Unity add a Behavior component, so GetComponent in Start finds one.
/// </summary>
[RequireComponent(typeof(Behavior))]
public class BehaviorTreeEngine : MonoBehaviour
{
	Behavior _behavior;
	// Use this for initialization
	void Start()
	{
		_behavior = GetComponent<Behavior>();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Advances the behaviour tree once per rendered frame.
		_behavior.Tick();
	}
}
