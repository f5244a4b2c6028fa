/*
 * Holds references to the parts of a generic message panel. Awake hides whichever of the item,
 * item stack, skill and notification groups are assigned, leaving callers to show the one they
 * need.
 */
using UnityEngine;

public class SystemMsgRef : MonoBehaviour {
	public GameObject   goBG;
	
	public UILabel      labelTitle;
	public UILabel      labelMessage_Right;
	public UILabel      labelMessage_Full;
	
	public GameObject   groupItem;
	public GameObject   groupItemStack;
	public GameObject   groupSkill;
	
	public GameObject   groupButtons;
	
	public GameObject goNofi;
	
	void Awake()
	{
		if(null != groupItem)		groupItem.SetActive(false);
		if(null != groupItemStack)	groupItemStack.SetActive(false);
		if(null != groupSkill)		groupSkill.SetActive(false);
		if(null != goNofi)			goNofi.SetActive(false);
	}
}
