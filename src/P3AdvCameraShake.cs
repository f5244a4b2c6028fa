using UnityEngine;
using System.Collections;


/// <summary>
/// Shakes the scenario camera for an "Earthquake" scenario command: the object jumps around its
/// resting place for a short time and comes back to it.
/// </summary>
public class P3AdvCameraShake : MonoBehaviour
{
	public float fShakeTime = 0.5f;
	public float fShakeAmount = 0.05f;

	private bool _bShaking = false;


	public void Earthquake()
	{
		// A new quake while one runs is dropped, so the resting place stays the first one.
		if(!_bShaking)
		{
			StartCoroutine(CoEarthquake());
		}
	}

	IEnumerator CoEarthquake()
	{
		_bShaking = true;
		Vector3 vecOrigin = transform.localPosition;
		float fTime = 0f;
		while(fTime < fShakeTime)
		{
			// The swing shrinks as the quake ends.
			float fAmount = fShakeAmount * (1f - fTime / fShakeTime);
			transform.localPosition = vecOrigin + new Vector3(Random.Range(-fAmount, fAmount), Random.Range(-fAmount, fAmount), 0f);
			fTime += Time.deltaTime;
			yield return null;
		}
		transform.localPosition = vecOrigin;
		_bShaking = false;
	}
}
