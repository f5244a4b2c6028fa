using UnityEngine;

/// <summary>
/// Turns the object at a steady rate: rotationsPerSecond full turns a second around each axis.
/// </summary>
public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0f, 0.1f);

	void Update()
	{
		transform.Rotate(rotationsPerSecond * 360f * Time.deltaTime);
	}
}
