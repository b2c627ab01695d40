/*
 * Sets MouseLook's inversion scalar once at Start: -1 when the invert-Y option is on, otherwise 1.
 */
using UnityEngine;

[RequireComponent(typeof(MouseLook))]
public class LoadYInversionOption : MonoBehaviour
{
	void Start()
	{
		MouseLook mouseLook = GetComponent<MouseLook>();
		if ( GameOptionsMaster.instance.invertYAxis )
		{
			mouseLook.inversionScalar = -1;
		}
		else 
		{
			mouseLook.inversionScalar = 1;
		}
	}
}
