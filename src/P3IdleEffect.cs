using UnityEngine;

/// <summary>
/// Component holding idle-effect settings; its fields are set in the Inspector and nothing in this
/// class reads them.
/// </summary>
public class P3IdleEffect : MonoBehaviour {
	// Inspector에서 설정되는 속성입니다.
	public int element = 0;
	public bool EnableIdleEffect = true;
}
