/*
 * Holds the icon and value label for one secondary stat row.
 */
using UnityEngine;

public class UIItemStatMiniMgr : MonoBehaviour
{
	public UISprite	spriteStatIcon;
	public UILabel		labelStatValue;
}
