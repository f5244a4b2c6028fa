/*
 * Tints and shows or hides an arrow's background sprite and its optional break block. Showing and
 * hiding change the renderer flags and scale together, and all colour changes pass through
 * SetColor. SetAlpha keeps the alpha it was given, so HighLightOff can put it back after
 * HighLightOn has changed the tint.
 */
using UnityEngine;

public class ArrowMgr : MonoBehaviour {
	public GameObject spriteBG;
	public BreakBlockMgr breakBlock;

	Vector3 backup_scale;

	public SmoothMoves.Sprite smSprte;


	/// <summary>
	/// Starts fully opaque, so calling HighLightOff before any SetAlpha call brings back alpha 255.
	/// </summary>
	byte backup_bit32 = 255;
	public int parent_index = -1;

	void Awake() {
		// Scale to return to when shown. Nothing here changes it again, so showing always goes
		// back to unit scale.
		backup_scale = Vector3.one;
	}

	public void ResetColor() {
		SmoothMoves.Sprite sprite = spriteBG.GetComponent<SmoothMoves.Sprite>();

		sprite.SetColor(Color.white);
	}

	public void SetRenderer( bool is_val ) {
		if( spriteBG ) {
			spriteBG.renderer.enabled = is_val;
		}

		if( breakBlock ) {
			breakBlock.SetRenderer( is_val );
		}
	}

	public void SetActiveUseScale( bool is_val ) {

		SetRenderer( is_val );

		if( is_val ) {
			gameObject.transform.localScale = backup_scale;
		} else {
			gameObject.transform.localScale = Vector3.zero;
		}
	}

	public void SetAlpha( byte bit32, int element ) {
		backup_bit32 = bit32;

		Color32 color1 = new Color32( 192, 192, 192, bit32 );
		Color32 color2 = new Color32( 255, 0, 255, bit32 );

		SetColor( color1, color2 );
	}

	void SetColor( Color32 color1, Color32 color2 ) {
		if( spriteBG != null )
			spriteBG.GetComponent<SmoothMoves.Sprite>().SetColor( color1 );

		if( breakBlock != null ) {
			
			SmoothMoves.BoneAnimation now_bone = breakBlock.now_bone;
			
			if( now_bone ) {
				
				breakBlock.gameObject.SetActive( false );
			}
		}
	}

	void SetValueColor( float value ) {
		Color color1 = new Color(value,value,1,1);
		Color color2 = new Color(1,value,1,1);
		SetColor( color1, color2 );
	}

	public void HighLightOn() {
		SetValueColor( 0 );
	}

	public void HighLightOff() {
		SetAlpha( backup_bit32, 0 );
	}
}
