/*
 * Holds a GameObject together with the local position, scale and rotation for it; the
 * three-argument constructor leaves LocalRotation at Quaternion.identity.
 */
using UnityEngine;
using System;

public class ObjectItem
{
	public GameObject Object;
    public Vector3 LocalPosition = Vector3.zero;
	public Vector3 LocalScale = Vector3.zero;
    public Quaternion LocalRotation = Quaternion.identity;
	
	public ObjectItem(GameObject inputObject, Vector3 localPosition, Vector3 localScale, Quaternion rotation)
	{
		Object = inputObject;
        LocalPosition = localPosition;
		LocalScale = localScale;
        LocalRotation = rotation;
	}
	
	public ObjectItem(GameObject inputObject, Vector3 localPosition, Vector3 localScale)
	{
		Object = inputObject;
        LocalPosition = localPosition;
        LocalScale = localScale;
	}
}
