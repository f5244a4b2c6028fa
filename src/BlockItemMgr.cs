using UnityEngine;

/// <summary>
/// The item box of a chest tile: its box sprite, and the reward item that flies out of it when the
/// box is opened.
/// </summary>
public class BlockItemMgr : MonoBehaviour {
	public SmoothMoves.Sprite spriteBoxAni;

	GameObject reward_item = null;
	int render_layer = 0;

	public GameObject RewardItem {
		get { return reward_item; }
	}

	public int Layer {
		get { return render_layer; }
	}

	public void SetRenderer( bool is_val ) {
		if( spriteBoxAni != null && spriteBoxAni.renderer != null )
			spriteBoxAni.renderer.enabled = is_val;
	}

	// Render queue the box and its reward draw in (RenderQueue).
	public void SetLayer( int layer ) {
		render_layer = layer;
		if( spriteBoxAni != null && spriteBoxAni.renderer != null && spriteBoxAni.renderer.material != null )
			spriteBoxAni.renderer.material.renderQueue = layer;
	}

	// The reward item object is carried by the box from now on.
	public void SetRewardItem( GameObject obj ) {
		reward_item = obj;
		if( reward_item != null ) {
			reward_item.transform.parent = transform;
			reward_item.SetActive( false );
		}
	}

	public void ShowItem() {
		gameObject.SetActive( true );
		if( reward_item != null )
			reward_item.SetActive( true );
	}

	// Called when the item has flown to the hero.
	public void HideItem() {
		if( reward_item != null )
			reward_item.SetActive( false );
		gameObject.SetActive( false );
	}
}
