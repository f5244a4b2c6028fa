using UnityEngine;
using CodeStage;

/// <summary>
/// Keeps the local rotation captured at Start and reapplies it every frame. Parent rotation still
/// changes the world rotation.
/// </summary>
public class IgnoreRotate : MonoBehaviour
{
	private Quaternion rotation;

	void Start ()
	{
		rotation = transform.localRotation; 
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.localRotation = rotation;	
	}
}
