/*
 * Declares the friend-delete tab's fields: a friend count label, friend list and sort button
 * managers, grid references, a friend list and two counters. Its Awake has no body.
 */
using UnityEngine;
using System.Collections.Generic;


public class PanelFriendTabFriendDelMgr : MonoBehaviour {
	
    public UILabel					labelFriendCount		= null;
	public UIFriendListMgr			scriptUIFriendListMgr	= null;	

	private	PanelFriendMgr			_scriptPanelFriendMgr	= null;
	
	private	UIPanel					_panelGrid;
	private	UIGrid					_scriptUIGrid;
	
	public	UISortButtonListMgr2	scriptSortButtonListMgr		= null;

	private List<P3Friend>			_listFriends				= new List<P3Friend>();
	
	private int 					_iFriendCount				= 0;
	private int 					_iDPSendEnableCount			= 0;

	//------------------------------------------------------------
	private void Awake() {
	}

}
