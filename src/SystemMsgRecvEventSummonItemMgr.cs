/*
 * Shows the rewards from an event summon in one of two layouts: a single slot under goSingleRoot,
 * or a scrolling grid under goListRoot when RecvItems.bRecvAll is set. One reward display object,
 * created in Awake when the scene leaves it unassigned, is both the single slot and the template
 * cloned for every grid row. Init picks the layout, fills the labels with reward names read back
 * from that object, and binds the close button to a method named on a caller object. The list
 * helpers rebuild the grid from scratch on each call.
 */
using UnityEngine;
using System.Collections;

public class SystemMsgRecvEventSummonItemMgr : MonoBehaviour {
	public UISprite spriteBG;
	public UILabel  labelMessage;
	public UILabel  labelMessage1;
	public UILabel  labelMessage2;
	public GameObject goSingleRoot;
	public GameObject goBattleRewardListObj000;
	public GameObject goListRoot;
	public UIScrollView scriptScrollView;
	public GameObject   goGrid;
	public Transform    transButtonRoot;
	public GameObject goButtonClose;

    private RecvItems   _recvItems;
	/// <summary>
	/// Every row cloned into the grid, kept so ClearList can destroy them before the next rebuild.
	/// </summary>
	ArrayList arrayClearList = new ArrayList();
	/// <summary>
	/// Used only to number row names; reset to zero before each rebuild so names restart at 001.
	/// </summary>
	private int _iListObjCount = 0;
	
	void Awake()
	{
		// 여기서 인스턴스를 만든다. 씬에 올려 놓으면 개체 갯수가 늘어나서 부하가 늘어날 수 있으므로.
		if(goBattleRewardListObj000 == null)
		{
			goBattleRewardListObj000 = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goSingleRoot.transform);
			goBattleRewardListObj000.name = "goBattleRewardListObj000";
			goBattleRewardListObj000.transform.localPosition = new Vector3(-205f, 0f, 0f);
		}
	}
	/// <summary>
	/// Test entry that builds a receive-all payload of two DP rewards of 100 each and shows it,
	/// with the close button routed back to this object's Close.
	/// </summary>
	void Proc_Test()
	{
		RecvItems recvItems  = new RecvItems();
		recvItems.bRecvAll = true;

		P3BattleBoxReward battleBoxReward = new P3BattleBoxReward();
		battleBoxReward.SetInfo(0, true, eBattleRewardType.DP, 0, 100);
		recvItems.listBoxRewards.Add(battleBoxReward);

		P3BattleBoxReward battleBoxReward2 = new P3BattleBoxReward();
		battleBoxReward2.SetInfo(0, true, eBattleRewardType.DP, 0, 100);
		recvItems.listBoxRewards.Add(battleBoxReward2);
		
		Init(recvItems, gameObject, "Close");
	}
	public void Close()
	{
		gameObject.SetActive(false);
	}
	public void Init(RecvItems recvItems, GameObject targetObject, string targetFuncClose)
	{
		_recvItems     = recvItems;

		if(_recvItems.bRecvAll)
		{
			if(goSingleRoot.activeSelf)
				goSingleRoot.SetActive(false);
			if(!goListRoot.activeSelf)
				goListRoot.SetActive(true);
			UpdateRecvItemsList(_recvItems.listBoxRewards);
			
			P3BattleBoxReward bbr;
			// The single-slot object is used as a name lookup: it is initialised with the first
			// reward and then the second, and its stringRealName is copied to labelMessage1 and
			// labelMessage2 in turn. It ends up holding the second reward's data, and rewards past
			// the second get no label.
			if(_recvItems.listBoxRewards.Count > 0)
			{
				bbr = _recvItems.listBoxRewards[0];
				goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().Init((eBattleRewardType)bbr.battleRewardType, bbr.iSubType, bbr.iCount, true, false, false);
				labelMessage1.text = goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().stringRealName;
			}
			if(_recvItems.listBoxRewards.Count > 1)
			{
				bbr = _recvItems.listBoxRewards[1];
				goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().Init((eBattleRewardType)bbr.battleRewardType, bbr.iSubType, bbr.iCount, true, false, false);
				labelMessage2.text = goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().stringRealName;
			}
		}
		else
		{
			if(!goSingleRoot.activeSelf)
				goSingleRoot.SetActive(true);
			if(goListRoot.activeSelf)
				goListRoot.SetActive(false);
			
			if(_recvItems.listBoxRewards.Count > 0)
			{
				P3BattleBoxReward first = _recvItems.listBoxRewards[0];
				goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().Init((eBattleRewardType)first.battleRewardType, first.iSubType, first.iCount, true, false, false);
				if(_recvItems.listBoxRewards.Count > 0)
				{
					// 아이템리스트가 하나인 경우는 단일박스의 결과와 같은 결과를 받은 것이다.
					goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().Init((eBattleRewardType)first.battleRewardType, first.iSubType, first.iCount, true, false, false);
					labelMessage.text = goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().stringRealName;
				}
			}
		}
			
		if(goButtonClose != null)
		{
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		}
	}

	#region UI ListBoxReward
	void ClearList()
	{
		foreach(GameObject removeGO in arrayClearList)
		{
			// Detaching comes first because Destroy only takes effect at the end of the frame;
			// without it, the grid's Reposition later in the same call would still lay out the old
			// rows.
			removeGO.transform.parent = null;
			GameObject.Destroy(removeGO);
		}
		arrayClearList.Clear();
	}
	UIBattleRewardListObjMgr AddGoUIBattleRewardListObjMgr()
	{
		// The counter goes up before naming, so the third row added is named BattleRewardObj_003.
		_iListObjCount += 1;
		GameObject goTemp   = Util.AddPrefabsObject(this.goBattleRewardListObj000, goGrid.transform);
		goTemp.SetActive(true);
		goTemp.name = string.Format("BattleRewardObj_{0:D03}", _iListObjCount);
		
		// When the template carries a collider, each row is made clickable with a fixed 120 by 124
		// box.
		if(goTemp.collider != null)
		{
			goTemp.collider.enabled = true;
			((BoxCollider)goTemp.collider).size = new Vector3(120f, 124f, 1f);
		}
		arrayClearList.Add(goTemp);
		
		return goTemp.GetComponent<UIBattleRewardListObjMgr>();
	}
	void UpdateRecvItemsList(System.Collections.Generic.List<P3BattleBoxReward> listBattleBoxReward)
    {
		// A null list returns at once and leaves the current rows untouched.
		if(listBattleBoxReward == null)
			return;
		
        ClearList();
		_iListObjCount = 0;
		scriptScrollView.ResetPosition();
		foreach(P3BattleBoxReward bbr in listBattleBoxReward)
		{
			UIBattleRewardListObjMgr goUIObj = AddGoUIBattleRewardListObjMgr();
			goUIObj.Init((eBattleRewardType)bbr.battleRewardType, bbr.iSubType, bbr.iCount, true, false, true);
		}
		goGrid.GetComponent<UIGrid>().Reposition();
    }
	#endregion
}
