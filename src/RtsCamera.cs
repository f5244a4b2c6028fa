using UnityEngine;

/// <summary>
/// The battle camera: follows a fighter during a skill (Follow / EndFollow), zooms by Distance
/// (1 is the battle view, smaller is closer) and goes back to the battle view.
/// </summary>
public class RtsCamera : MonoBehaviour
{
	public float Distance = 1f;
	public float FollowSpeed = 10f;

	Transform followTarget = null;
	Vector3 initialPosition;
	float initialDistance = 1f;
	float initialOrthographicSize = 0f;
	bool initialized = false;
	bool returning = false;

	public bool IsFollowing
	{
		get { return followTarget != null; }
	}

	public Transform FollowTarget
	{
		get { return followTarget; }
	}

	void Awake()
	{
		SaveInitialValues();
	}

	void SaveInitialValues()
	{
		initialPosition = transform.position;
		initialDistance = Distance;
		Camera cam = GetComponent<Camera>();
		if (cam != null)
			initialOrthographicSize = cam.orthographicSize;
		initialized = true;
	}

	// The battle view is where the camera stands now.
	public void SetBattleCamera()
	{
		EndFollow();
		returning = false;
		Distance = 1f;
		SaveInitialValues();
	}

	public void Follow(Transform target, bool snap)
	{
		followTarget = target;
		returning = false;
		if (snap && target != null)
			transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
	}

	public void EndFollow()
	{
		followTarget = null;
	}

	// Back to the battle view: at once with snap, else gliding there.
	public void ResetToInitialValues(bool includePosition, bool snap)
	{
		if (!initialized)
			SaveInitialValues();

		Distance = initialDistance;
		if (includePosition)
		{
			if (snap)
				transform.position = initialPosition;
			else
				returning = true;
		}
	}

	void LateUpdate()
	{
		float t = Mathf.Clamp01(FollowSpeed * Time.deltaTime);
		if (followTarget != null)
		{
			Vector3 goal = new Vector3(followTarget.position.x, followTarget.position.y, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, goal, t);
		}
		else if (returning)
		{
			transform.position = Vector3.Lerp(transform.position, initialPosition, t);
			if ((transform.position - initialPosition).sqrMagnitude < 0.0001f)
			{
				transform.position = initialPosition;
				returning = false;
			}
		}

		Camera cam = GetComponent<Camera>();
		if (cam != null && initialOrthographicSize > 0f)
			cam.orthographicSize = initialOrthographicSize * Distance;
	}
}
