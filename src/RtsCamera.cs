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
		Distance = 1f;
		SaveInitialValues();
	}

	public void Follow(Transform target, bool snap)
	{
		followTarget = target;
		if (snap && target != null)
			transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
	}

	public void EndFollow()
	{
		followTarget = null;
	}

	public void ResetToInitialValues(bool includePosition, bool snap)
	{
		if (!initialized)
			SaveInitialValues();

		Distance = initialDistance;
		if (includePosition && snap)
			transform.position = initialPosition;
	}

	void LateUpdate()
	{
		Vector3 goal = followTarget != null
			? new Vector3(followTarget.position.x, followTarget.position.y, transform.position.z)
			: initialPosition;
		if (followTarget != null || initialized)
			transform.position = Vector3.Lerp(transform.position, goal, Mathf.Clamp01(FollowSpeed * Time.deltaTime));

		Camera cam = GetComponent<Camera>();
		if (cam != null && initialOrthographicSize > 0f)
			cam.orthographicSize = initialOrthographicSize * Distance;
	}
}
