using UnityEngine;

/// <summary>
/// Fits this camera's viewport rectangle and orthographic size to the screen area between two transforms, as seen by a source camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;

	Camera mCam;
	public float fullSize = 1f;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
        
        if (sourceCamera == null)
            sourceCamera = Camera.main;
	}
    
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
        {
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen coordinates start at the bottom left, so y and height come from the
			// bottom-right point. For a 1000x500 screen, tl (100,400) and br (300,100) give the
			// rect (0.1, 0.2, 0.2, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				                 (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			
			// Orthographic size scales with the viewport's share of screen height, so height 0.6
			// and fullSize 1 give 0.6.
			float size = fullSize * rect.height;
			
			if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
    }
}
