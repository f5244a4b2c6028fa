using UnityEngine;

/// <summary>
/// The breakable block (tree, dark cloud) standing on a tile: its bone animation, the floor element
/// it is drawn in and the mask of neighbours it joins.
/// </summary>
public class BreakBlockMgr : MonoBehaviour {
	public SmoothMoves.BoneAnimation now_bone;

	eElement element = eElement._None;
	int connect_mask = 0;

	public eElement Element {
		get { return element; }
	}

	public int ConnectMask {
		get { return connect_mask; }
	}

	// Takes the floor's element and the mask of joined neighbours; the mask is returned for the
	// arrow to match.
	public int SetBreakBlockElement( eElement floor_element, int block_type ) {
		element = floor_element;
		connect_mask = block_type;

		if( now_bone != null )
			now_bone.Play( "normal", PlayMode.StopAll );

		return connect_mask;
	}

	public void SetRenderer( bool is_val ) {
		if( now_bone != null && now_bone.renderer != null )
			now_bone.renderer.enabled = is_val;
	}

	public void PlayClickAni() {
		if( now_bone != null )
			now_bone.Play( "click", PlayMode.StopAll );
	}

	// Back to the pool: no element, no joins.
	public void DestoryForPuzzlePool() {
		element = eElement._None;
		connect_mask = 0;
	}
}
