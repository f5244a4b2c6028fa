// Stand-in of NGUI's UIRect: base of widgets and panels (cached transform, alpha, anchoring); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	protected GameObject mGo;
	protected Transform mTrans;

	Transform mAnchorTarget;
	Vector3 mAnchorOffset;

	public GameObject cachedGameObject {
		get { if (mGo == null) mGo = gameObject; return mGo; }
	}

	public Transform cachedTransform {
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	public abstract float alpha { get; set; }

	/// <summary>Anchors this rectangle to the transform, keeping its present offset from it.</summary>
	public void SetAnchor(Transform t) {
		mAnchorTarget = t;
		if (t != null) mAnchorOffset = cachedTransform.position - t.position;
	}

	/// <summary>Follows the anchor target.</summary>
	public void UpdateAnchors() {
		if (mAnchorTarget != null) cachedTransform.position = mAnchorTarget.position + mAnchorOffset;
	}

	protected virtual void LateUpdate() { UpdateAnchors(); }
}
