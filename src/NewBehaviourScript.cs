/*
 * An empty component: constructor, Start and Update do nothing.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
	public NewBehaviourScript()
	{
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
