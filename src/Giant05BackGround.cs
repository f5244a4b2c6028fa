using UnityEngine;

/// <summary>
/// Background of giant boss stage 05: tints all its sprites (the damage boost turns it red).
/// </summary>
public class Giant05BackGround : MonoBehaviour {

	public void SetColor( Color color ) {
		foreach( SmoothMoves.Sprite sprite in GetComponentsInChildren<SmoothMoves.Sprite>( true ) )
			sprite.SetColor( color );
		foreach( SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>( true ) )
			sr.color = color;
	}

	public void ResetColor() {
		SetColor( Color.white );
	}
}
