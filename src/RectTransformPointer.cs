/*
 * Holds a RectTransform reference for other components to read; it has no behaviour of its own.
 */
using UnityEngine;

public class RectTransformPointer : MonoBehaviour 
{
	public RectTransform pointer;
}
