// Stand-in of NGUI's UIButtonMessage: on a click sends functionName to the target object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	GameObject mTarget;

	[SerializeField] string mFunctionName;

	/// <summary>Receiver of the message; this object when not set.</summary>
	public GameObject target {
		get { return mTarget; }
		set { mTarget = value; }
	}

	public string functionName {
		get { return mFunctionName; }
		set { mFunctionName = value; }
	}

	/// <summary>NGUI's click message: sends functionName, with this object as the argument.</summary>
	void OnClick() {
		if (!enabled || string.IsNullOrEmpty(mFunctionName)) return;
		GameObject receiver = mTarget != null ? mTarget : gameObject;
		receiver.SendMessage(mFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
