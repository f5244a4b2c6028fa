/*
 * Holds the tile background, line and wall sprites; SetBackElement leaves them unchanged.
 */
using UnityEngine;

public class TileBackMgr : MonoBehaviour
{
	public UISprite spriteBack;
	public UISprite[] spriteLine;
	
	public UISprite[] wall;
	
	public void SetBackElement(eElement element)
	{
	}
}
