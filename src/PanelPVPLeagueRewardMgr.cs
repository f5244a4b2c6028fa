/*
 * Shows one of six reward or ranking lists in a slide-in panel, chosen by
 * P3GlobalDatas.currRewardListType when Init runs. Table-driven lists (PVP, wave, giant boss,
 * event dungeon reward) are built at once, while friend-list and rank lists may first send a
 * server request. RecvEvent, registered as the network callback while the object is enabled,
 * stores each reply and calls InitComplete. InitComplete turns on the matching root, fills its
 * list and plays the enter animation through scriptEnterExitMgr. Reset, run on Awake, OnDisable
 * and Init, hides every root and clears the PVP rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dralelor;
using Assets.Handlers;
using UnityEngine;
using ExitGames.Client.Photon;

public class PanelPVPLeagueRewardMgr : MonoBehaviour
{
	/// <summary>
	/// Selects which root and list builder Init and InitComplete use; the value is copied from
	/// P3GlobalDatas.currRewardListType at the start of Init.
	/// </summary>
	public enum eRewardListType
	{
		PVP,
		Wave,
		GiantBoss,
		DevilCastleRank,
		PVPRank,
		EventDungeonReward,
        EventDungeonRank
	}

    /// <summary>
    /// Rank rows per page and page count for event dungeon ranks: page p covers rank slots p*10+1
    /// to p*10+10, and the page label shows "n/10".
    /// </summary>
    private const int iConstMaxPage = 10;

	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;
	public UILabel labelTitle;

	public GameObject goPVPRoot;
	public UIScrollView scriptScrollViewForPVP;
	public UIGrid scriptUIGridForPVP;
	public GameObject goPVPLeagueRewardListObj000;
	public GameObject goPVPLeagueIconListObj000;
	
	public GameObject goWaveRoot;
	public UIScrollViewInfinite scriptScrollViewForWave;
	
	public GameObject goGiantBossRoot;
	public UIScrollViewInfinite scriptScrollViewForGiantBoss;
	
	public GameObject goDevilCastleRankRoot;
	public UITable scriptUITableForDevilCastleRank;
	/// <summary>
	/// Slot 0 is not used; slots 1 to 10 hold one row each. Slot 1 must be assigned in the scene,
	/// because any empty slot is cloned from it.
	/// </summary>
	public UIDevilCastleRankListObjMgr[] aScriptUIDevilCastleRankListObjMgr = new UIDevilCastleRankListObjMgr[11];
	public UILabel labelNeedMoreData;
	public GameObject goMyRank;
	public UILabel labelMyRank;
	
	public GameObject goEventDungeonRewardRoot;
	public UIScrollViewInfinite scriptScrollViewForEventDungeonReward;

    public UISprite[] spriteButtonDungeonRewardType;
    public UILabel[] labelButtonDungeonRewardType;
    public UIButton[] buttonDungeonRewardType;
    public UILabel LabelNoReward;
    /// <summary>
    /// Index 1 or 2 of the selected reward tab; it is cast to eEventDungeonRankType when the reward
    /// list is fetched, so it must match that enum's values.
    /// </summary>
    int currButtonDungeonRewardType = 1;
    private long OldEventSN = 0;
    private int OldPage = -1;

    public GameObject goEventDungeonRankRoot;
    public UITable scriptUITableForEventDungeonRank;
    /// <summary>
    /// Same layout as the devil castle array: slot 0 unused, slot 1 is the template for rows 1 to
    /// 10 of the current page.
    /// </summary>
    public UIDevilCastleRankListObjMgr[] aScriptUIEventDungeonRankListObjMgr = new UIDevilCastleRankListObjMgr[11];
    public UILabel labelNeedMoreDataForEventDungeon;
    public GameObject goMyRankForEventDungeon;
    public UILabel labelMyRankForEventDungeon;

    public UISprite[] spriteButtonDungeonRankType;
    public UILabel[] labelButtonDungeonRankType;
    public UIButton[] buttonDungeonRankType;
    public UILabel labelDungeonRankPage;
    /// <summary>
    /// Zero-based rank page, 0 to 9; it is sent with the rank request and used as the row offset
    /// when drawing.
    /// </summary>
    private int selectedPage = 0;
    /// <summary>
    /// Rank tab index; 0 is treated as 1 when the request is built.
    /// </summary>
    int currButtonDungeonRankType = 1;

	private P3NetworkMgr _networkMgr;
	private SystemMsgMgr _SMMgr;
	private UIPanel _panelGrid;
	
	private eRewardListType _currRewardListType;
	private List<GameObject> _listObjectsForPVP = new List<GameObject>();
	private List<P3TIDungeon> _listTiDungeonForWave = new List<P3TIDungeon>();
	private List<P3TIGiantBossReward> _listTIGiantBossReward = new List<P3TIGiantBossReward>();
	
	/// <summary>
	/// Init only sends a new devil castle rank request once server time is past this moment.
	/// </summary>
	private DateTime _dtDevilCastleRankReqTime = DateTime.Now;
	/// <summary>
	/// Delay added to server time after each successful rank reply, for devil castle and event
	/// dungeon replies alike.
	/// </summary>
	private int _iDevilCastleRankReqDelaySec = 60;
	private int _iDevilCastleRankRecvCount = 0;
	/// <summary>
	/// Rows 1 to 10 from the last devil castle reply; unused tail slots are nulled so stale rows
	/// are not drawn.
	/// </summary>
	private RankDataSimple[] _aDevilCastleRankDataSimple = new RankDataSimple[11];
	private int _iDevilCastleMyRank = 0;

	private DateTime _dtEventDungeonRankReqTime = DateTime.Now;
	private int _iEventDungeonRankRecvCount = 0;
    /// <summary>
    /// 101 slots hold ranks 1 to 100, that is ten pages of ten; slot 0 is unused, so page 9 row 10
    /// lands in slot 100.
    /// </summary>
    private RankDataSimple[] _aEventRankDataSimple = new RankDataSimple[101];
	private int _iEventDungeonMyRank = 0;
    /// <summary>
    /// Loop bound for rank rows, so rows 1 to 10 are drawn per page.
    /// </summary>
    private int _iEventDungeonRankListMaxCount = 11;
    int _iEventDungeonSelectPage = 0;
	
	void    Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		// Reset runs here as well, so every root starts hidden before the first Init.
		_SMMgr = SystemMsgMgr.Instance.Init(null);
		Reset();
	}
	
	void    OnEnable()
	{
		if (_networkMgr != null)
		{
			// While enabled, server replies for this panel are routed to RecvEvent; OnDisable
			// clears the route.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_PVPLeagueReward, RecvEvent);
		}
	}
	
	void    OnDisable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_PVPLeagueReward, null);
		}
		
		// Hides every root and destroys PVP rows, so the next Init starts from a blank panel.
		Reset();
	}

	void    OnClicked_Back()
	{
	}
	
	void    OnClicked_Close()
	{
	}
	
	private void    Reset()
	{
		// The two template objects are hidden as well; copies made from them are switched on one
		// by one as they are added.
		if (goPVPRoot.activeSelf)           goPVPRoot.SetActive(false);
		if (goPVPLeagueRewardListObj000.activeSelf) goPVPLeagueRewardListObj000.SetActive(false);
		if (goPVPLeagueIconListObj000.activeSelf) goPVPLeagueIconListObj000.SetActive(false);
		if (goWaveRoot.activeSelf)          goWaveRoot.SetActive(false);
		if (goGiantBossRoot.activeSelf)     goGiantBossRoot.SetActive(false);
        if (goDevilCastleRankRoot.activeSelf) goDevilCastleRankRoot.SetActive(false);
        if (goEventDungeonRewardRoot.activeSelf) goEventDungeonRewardRoot.SetActive(false);
        if (goEventDungeonRankRoot.activeSelf) goEventDungeonRankRoot.SetActive(false);
        OldEventSN = 0;
        OldPage = -1;

		// PVP rows are real GameObjects that must be destroyed, while the wave list only holds
		// table rows and is simply cleared.
		ClearListContentsForPVP();
		_listTiDungeonForWave.Clear();
	}
	
	private void    ClearListContentsForPVP()
	{
		foreach (GameObject target in _listObjectsForPVP)
		{
			Destroy(target);
		}
		_listObjectsForPVP.Clear();
	}
	
	/// <summary>
	/// Rebuilds the PVP grid from every PVPLeague table row in id order. A grade header row is
	/// inserted whenever the grade differs from the previous row, then one reward row follows per
	/// table row. Each reward row grows its header's background by one grid cell height, so a grade
	/// with three sub grades gets a header stretched by three cells. Objects are named with a
	/// running three-digit index and the grade, then the grid is repositioned and scrolled to the
	/// top.
	/// </summary>
	private void    UpdateListContentsForPVPReward()
	{
		ClearListContentsForPVP();
		
		GameObject goListObj = null;
		int iTableCount = P3TableMgr.Instance.GetCount(eTableType.PVPLeague);
		P3TIPVPLeague tiPVPLeague = null;
		P3TIPVPLeague tiPVPLeagueBefore = null;
		int iIndex = 0;
		UIPVPLeagueIconListObjMgr scriptUIPVPLeageueIconListObjMgr = null;
		UIPVPLeagueRewardListObjMgr scriptUIPVPLeagueRewardListObjMgr = null;
		// Table ids start at 1 and run to the row count, so the lookup assumes ids have no gaps.
		for (int i = 1; i <= iTableCount; ++i)
		{
			tiPVPLeague = (P3TIPVPLeague)P3TableMgr.Instance.GetData(eTableType.PVPLeague, i);
			// The first row always opens a header, which also keeps the header manager non-null
			// for AddBGHeight below.
			if ((tiPVPLeagueBefore == null) || (tiPVPLeagueBefore.grade != tiPVPLeague.grade))
			{
				goListObj = Util.AddPrefabsObject(goPVPLeagueIconListObj000, scriptUIGridForPVP.transform);
				goListObj.name = string.Format("PVPLeagueRewardListObj{0:D03}__{1}", iIndex, tiPVPLeague.grade);
				++iIndex;
				_listObjectsForPVP.Add(goListObj);
				if (goListObj.activeSelf == false) goListObj.SetActive(true);
				scriptUIPVPLeageueIconListObjMgr = goListObj.GetComponent<UIPVPLeagueIconListObjMgr>();
				scriptUIPVPLeageueIconListObjMgr.Init(tiPVPLeague.grade);
			}
			goListObj = Util.AddPrefabsObject(goPVPLeagueRewardListObj000, scriptUIGridForPVP.transform);
			goListObj.name = string.Format("PVPLeagueRewardListObj{0:D03}__{1}_{2}", iIndex, tiPVPLeague.grade, tiPVPLeague.sub_grade);
			++iIndex;
			_listObjectsForPVP.Add(goListObj);
			if (goListObj.activeSelf == false) goListObj.SetActive(true);
			scriptUIPVPLeagueRewardListObjMgr = goListObj.GetComponent<UIPVPLeagueRewardListObjMgr>();
			scriptUIPVPLeagueRewardListObjMgr.Init(tiPVPLeague);
			// Each reward row extends the header opened for its grade.
			scriptUIPVPLeageueIconListObjMgr.AddBGHeight((int)scriptUIGridForPVP.cellHeight);
			tiPVPLeagueBefore = tiPVPLeague;
		}
		
		scriptUIGridForPVP.Reposition();
		scriptScrollViewForPVP.verticalScrollBar.value = 0.0f;
	}
	
	/// <summary>
	/// Collects dungeon rows whose tower_type is 8 and whose week equals the current week index of
	/// the floor clear mission manager, then hands the count to the infinite scroll view. The view
	/// calls the delegate per visible slot with an index into that list, so the list must stay
	/// unchanged while the view uses it.
	/// </summary>
	private void    UpdateListContentsForWaveReward()
	{
		_listTiDungeonForWave.Clear();
		
		int iTableCount = P3TableMgr.Instance.GetCount(eTableType.Dungeon);
		for (int i = 1; i <= iTableCount; ++i)
		{
			P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, i);
            if ((tiDungeon != null) && (tiDungeon.tower_type == 8) && (tiDungeon.week == P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex))
			{
				_listTiDungeonForWave.Add(tiDungeon);
			}
		}
	
		scriptScrollViewForWave.Init(_listTiDungeonForWave.Count, P3PrefabMemoryPoolMgr.ePrefabType.WaveRewardListObj, delegate(UIListItem item, int index) {
			item.goTarget.GetComponent<UIWaveRewardListObjMgr>()
				.Init(P3GameMgr.Instance.waveDungeonMgr, _listTiDungeonForWave[index], P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex);
		});
		scriptScrollViewForWave.verticalScrollBar.value = 0.0f;
	}

	/// <summary>
	/// Keeps only giant boss reward rows whose element_type matches the current giant boss dungeon,
	/// then binds them to the infinite scroll view by index, in the same way as the wave list.
	/// </summary>
	private void    UpdateListContentsForGiantBossReward()
	{
		P3GaintBossMgr gaintBossMgr = P3GameMgr.Instance.gaintBossMgr;
		_listTIGiantBossReward.Clear();
		int iTableCount = P3TableMgr.Instance.GetCount(eTableType.GiantBossReward);
		for (int i = 1; i <= iTableCount; ++i)
		{
			P3TIGiantBossReward tiGiantBossReward = (P3TIGiantBossReward)P3TableMgr.Instance.GetData(eTableType.GiantBossReward, i);
			if ((tiGiantBossReward != null) && (tiGiantBossReward.element_type == gaintBossMgr.tiDungeonGaintBoss.element_type))
			{
				_listTIGiantBossReward.Add(tiGiantBossReward);
			}
		}
		
		scriptScrollViewForGiantBoss.Init(_listTIGiantBossReward.Count,
            P3PrefabMemoryPoolMgr.ePrefabType.GiantBossRewardListObj, delegate(UIListItem item, int index) 
            {
				item.goTarget.GetComponent<UIGiantBossRewardListObjMgr>()
					.Init(gaintBossMgr, _listTIGiantBossReward[index]);
			});
		scriptScrollViewForGiantBoss.verticalScrollBar.value = 0.0f;
	}

	/// <summary>
	/// Fills rows 1 to 10 from the devil castle reply, cloning missing rows from slot 1, and passes
	/// null for ranks the server did not send. The table shows only when at least one entry
	/// arrived; otherwise the label asking for more data is shown. The own-rank text uses
	/// _iDevilCastleMyRank as a percentage value, and only when that value is positive and entries
	/// were received.
	/// </summary>
	private void    UpdateListContentsForDevilCastleRank()
	{
		for (int i = 1; i < _aDevilCastleRankDataSimple.Length; ++i)
		{
			if (aScriptUIDevilCastleRankListObjMgr[i] == null)
			{
				// The clone is parented under the table so Reposition lays it out with the other
				// rows.
				GameObject goListObj = Util.AddPrefabsObject(aScriptUIDevilCastleRankListObjMgr[1].gameObject, scriptUITableForDevilCastleRank.transform);
				goListObj.name = string.Format("prefDevilCastleRankListObj{0:D03}", i);
				aScriptUIDevilCastleRankListObjMgr[i] = goListObj.GetComponent<UIDevilCastleRankListObjMgr>();
			}
			aScriptUIDevilCastleRankListObjMgr[i].Init(i, _aDevilCastleRankDataSimple[i]);
		}
		scriptUITableForDevilCastleRank.Reposition();
		
		if (_iDevilCastleRankRecvCount > 0)
		{
			scriptUITableForDevilCastleRank.gameObject.SetActive(true);
			labelNeedMoreData.gameObject.SetActive(false);
		}
		else
		{
			scriptUITableForDevilCastleRank.gameObject.SetActive(false);
			labelNeedMoreData.gameObject.SetActive(true);
		}
		
		if ((_iDevilCastleMyRank > 0) && (_iDevilCastleRankRecvCount > 0))
		{
			labelMyRank.text = string.Format(Util.NSL("상위 {0}%", string.Empty), _iDevilCastleMyRank);
		}
		else
		{
			labelMyRank.text = Util.NSL("정보가 부족합니다", string.Empty);
		}
	}

    /// <summary>
    /// Moves at most to page index 9, the tenth page, updates the "n/10" label and asks the server
    /// for that page; at the last page the click does nothing.
    /// </summary>
    public void OnClicked_PageUp()
    {
        if (selectedPage < 9)
        {
            selectedPage++;
            labelDungeonRankPage.text = string.Format("{0}/{1}", selectedPage + 1, iConstMaxPage);
            ReqEventDungeonRank();
        }
    }

    /// <summary>
    /// Moves back one page down to index 0 and re-requests; at page 0 the click does nothing.
    /// </summary>
    public void OnClicked_PageDown()
    {
        if (selectedPage > 0)
        {
            selectedPage--;
            labelDungeonRankPage.text = string.Format("{0}/{1}", selectedPage + 1, iConstMaxPage);
            ReqEventDungeonRank();
        }
    }

    public void OnClicked_EventDungeonReward_Type1()
    {
        OnClicked_EventDungeonReward_Type(1, true);
    }

    public void OnClicked_EventDungeonReward_Type2()
    {
        OnClicked_EventDungeonReward_Type(2, true);
    }

    public void OnClicked_EventDungeonRank_Type1()
    {
        OnClicked_EventDungeonReward_Type(1, false);
    }

    public void OnClicked_EventDungeonRank_Type2()
    {
        OnClicked_EventDungeonReward_Type(2, false);
    }

    /// <summary>
    /// Shared handler for the two reward tabs and the two rank tabs. It stores the chosen index,
    /// picks the button set for reward or rank, and highlights one button by swapping normalSprite
    /// between the green and gray names. Each swap only fires when the button holds the other known
    /// name, so a button with any other sprite is left alone. Tab labels are then set by event
    /// type, only the first label for boss events. Last, the reward list is rebuilt or a rank page
    /// is requested.
    /// </summary>
    void OnClicked_EventDungeonReward_Type(int iTypeIndex, bool is_reward)
    {
        if(is_reward)
            currButtonDungeonRewardType = iTypeIndex;
        else
            currButtonDungeonRankType = iTypeIndex;

        UISprite SelectSprite1 = spriteButtonDungeonRewardType[1];
        UISprite SelectSprite2 = spriteButtonDungeonRewardType[2];
        UILabel SelectLabel1 = labelButtonDungeonRewardType[1];
        UILabel SelectLabel2 = labelButtonDungeonRewardType[2];
        UIButton SelectButton1 = buttonDungeonRewardType[1];
        UIButton SelectButton2 = buttonDungeonRewardType[2];

        if (is_reward == false)
        {
            SelectSprite1 = spriteButtonDungeonRankType[1];
            SelectSprite2 = spriteButtonDungeonRankType[2];
            SelectLabel1 = labelButtonDungeonRankType[1];
            SelectLabel2 = labelButtonDungeonRankType[2];
            SelectButton1 = buttonDungeonRankType[1];
            SelectButton2 = buttonDungeonRankType[2];
        }

        // Index 0 highlights the first button, the same as index 1.
        if (iTypeIndex == 1 || iTypeIndex == 0)
        {
            if (SelectButton1.normalSprite == "UI_Button_05_Gray")
            {
                SelectButton1.normalSprite = "UI_Button_03_Green";
            }

            if (SelectButton2.normalSprite == "UI_Button_03_Green")
            {
                SelectButton2.normalSprite = "UI_Button_05_Gray";
            }
        }
        else
        {
            if (SelectButton1.normalSprite == "UI_Button_03_Green")
            {
                SelectButton1.normalSprite = "UI_Button_05_Gray";
            }

            if (SelectButton2.normalSprite == "UI_Button_05_Gray")
            {
                SelectButton2.normalSprite = "UI_Button_03_Green";
            }
        }

        P3EventDungeonRewardMgr eventDungeonRewardMgr = P3GameMgr.Instance.eventDungeonRewardMgr;
        EventInfo info = eventDungeonRewardMgr.GetInfo(P3GlobalDatas._currNoticeEvent);

        // Any event type not listed leaves the tab labels as they were.
        switch (info.type)
        {
            case eEventType.tower_pvp:
            case eEventType.tower_conquest:
                SelectLabel1.text = Util.NSL("토벌 랭킹 보상", string.Empty);
                SelectLabel2.text = Util.NSL("도전 횟수 랭킹 보상", string.Empty);
                break;
            case eEventType.boss:
            case eEventType.boss_sale:
                SelectLabel1.text = Util.NSL("누적 PT 랭킹 보상", string.Empty);
                break;
            default:
                break;
        }

		if (is_reward)
			UpdateListContentsForEventDungeonReward();
		else
			ReqEventDungeonRank();
    }

    /// <summary>
    /// Called when the event dungeon reward or rank view opens. It resets the page to 0 and places
    /// button 2 at x = 160, then checks the point and count reward lists of the current event. Both
    /// empty hides all four tab buttons; only the count list filled shows button 2 alone, moved to
    /// x = -160, and selects index 2; only the point list filled shows button 1 alone. Both filled
    /// shows both tabs with index 1 selected. Reward and rank tabs are always set the same way.
    /// </summary>
    void UpdateListContentsButtonForEventDungeonReward()
    {
        P3EventDungeonRewardMgr eventDungeonRewardMgr = P3GameMgr.Instance.eventDungeonRewardMgr;
        EventDungeonRankRewardList rewardList = eventDungeonRewardMgr.GetData(P3GlobalDatas._currNoticeEvent, eEventDungeonRankType.Point);
        EventDungeonRankRewardList rewardList2 = eventDungeonRewardMgr.GetData(P3GlobalDatas._currNoticeEvent, eEventDungeonRankType.Cnt);

        selectedPage = 0;
        labelDungeonRankPage.text = string.Format("{0}/{1}", selectedPage + 1, iConstMaxPage);
        buttonDungeonRewardType[2].transform.localPosition = new Vector3(160.0f, 400.0f);
        buttonDungeonRankType[2].transform.localPosition = new Vector3(160.0f, 400.0f);
        // The reward scroll view is emptied here; its rows are rebuilt later by
        // UpdateListContentsForEventDungeonReward.
        scriptScrollViewForEventDungeonReward.RemoveAll();
        
        // 리스트 상에 하나만 있을때는 중간 위치로 보냄
        if ((rewardList == null || rewardList.list.Count == 0) && (rewardList2 == null || rewardList2.list.Count == 0))
        {
            buttonDungeonRewardType[1].gameObject.SetActive(false);
            buttonDungeonRewardType[2].gameObject.SetActive(false);

            buttonDungeonRankType[1].gameObject.SetActive(false);
            buttonDungeonRankType[2].gameObject.SetActive(false);

            currButtonDungeonRewardType = 1;
            currButtonDungeonRankType = 1;
        }
        else if(rewardList == null || rewardList.list.Count == 0)
        {
            buttonDungeonRewardType[2].transform.localPosition = new Vector3(-160.0f, 400.0f);
            buttonDungeonRankType[2].transform.localPosition = new Vector3(-160.0f, 400.0f);

            buttonDungeonRewardType[1].gameObject.SetActive(false);
            buttonDungeonRewardType[2].gameObject.SetActive(true);

            buttonDungeonRankType[1].gameObject.SetActive(false);
            buttonDungeonRankType[2].gameObject.SetActive(true);

            currButtonDungeonRewardType = 2;
            currButtonDungeonRankType = 2;
        }
        else if (rewardList2 == null || rewardList2.list.Count == 0)
        {
            buttonDungeonRewardType[1].gameObject.SetActive(true);
            buttonDungeonRewardType[2].gameObject.SetActive(false);

            buttonDungeonRankType[1].gameObject.SetActive(true);
            buttonDungeonRankType[2].gameObject.SetActive(false);

            currButtonDungeonRewardType = 1;
            currButtonDungeonRankType = 1;
        }
        else
        {
            buttonDungeonRewardType[1].gameObject.SetActive(true);
            buttonDungeonRewardType[2].gameObject.SetActive(true);

            buttonDungeonRankType[1].gameObject.SetActive(true);
            buttonDungeonRankType[2].gameObject.SetActive(true);

            currButtonDungeonRewardType = 1;
            currButtonDungeonRankType = 1;
        }
        
        scriptScrollViewForEventDungeonReward.verticalScrollBar.value = 0.0f;
    }

	/// <summary>
	/// Fetches the reward list for the current event and the selected tab index. A list with no
	/// entries shows the no-reward label and builds an empty view; a null list only empties the
	/// view and leaves that label as it was. Each visible slot is given the whole list plus its
	/// index.
	/// </summary>
	private void    UpdateListContentsForEventDungeonReward()
	{
        P3EventDungeonRewardMgr eventDungeonRewardMgr = P3GameMgr.Instance.eventDungeonRewardMgr;

        EventDungeonRankRewardList rewardList = eventDungeonRewardMgr.GetData(P3GlobalDatas._currNoticeEvent, (eEventDungeonRankType)currButtonDungeonRewardType);
        if (rewardList != null)
        {
            if (rewardList.list.Count == 0)
            {
                LabelNoReward.enabled = true;
            }
            else
            {
                LabelNoReward.enabled = false;
            }

			scriptScrollViewForEventDungeonReward.Init(rewardList.list.Count, P3PrefabMemoryPoolMgr.ePrefabType.EventDungeonRewardListObj, delegate(UIListItem item, int index) 
                {
					item.goTarget.GetComponent<UIEventDungeonRewardListObjMgr>().Init(rewardList, index);
				});
        }
        else
        {
			scriptScrollViewForEventDungeonReward.RemoveAll();
        }

        scriptScrollViewForEventDungeonReward.verticalScrollBar.value = 0.0f;
	}

	/// <summary>
	/// Draws rows 1 to 10 of the selected page from the cached event ranks. With selectedPage 2 the
	/// offset is 20, so rows show ranks 21 to 30 from slots 21 to 30. Missing row objects are
	/// cloned from slot 1. The own-rank label shows the exact rank below 200; otherwise the second
	/// format gets a bucket floor: 250 gives 200, 450 gives 400, exactly 500 gives 500, and 650
	/// gives 501.
	/// </summary>
	private void    UpdateListContentsForEventDungeonRank()
	{
        // Uses selectedPage, not the page echoed in the reply, so the page must not change between
        // request and reply.
        int _iPage = this.selectedPage * iConstMaxPage;
        for (int i = 1; i < _iEventDungeonRankListMaxCount; ++i)
        {
            if (aScriptUIEventDungeonRankListObjMgr[i] == null)
            {
                GameObject goListObj = Util.AddPrefabsObject(aScriptUIEventDungeonRankListObjMgr[1].gameObject, scriptUITableForEventDungeonRank.transform);
                goListObj.name = string.Format("prefEventDungeonRankListObj{0:D03}", i);
                aScriptUIEventDungeonRankListObjMgr[i] = goListObj.GetComponent<UIDevilCastleRankListObjMgr>();
            }
            aScriptUIEventDungeonRankListObjMgr[i].Init(_iPage + i, _aEventRankDataSimple[_iPage + i]);
        }
		scriptUITableForEventDungeonRank.Reposition();
		
		if (_iEventDungeonRankRecvCount > 0)
		{
			scriptUITableForEventDungeonRank.gameObject.SetActive(true);
			labelNeedMoreDataForEventDungeon.gameObject.SetActive(false);
		}
		else
		{
			scriptUITableForEventDungeonRank.gameObject.SetActive(false);
			labelNeedMoreDataForEventDungeon.gameObject.SetActive(true);
		}
		
		if ((_iEventDungeonMyRank > 0) && (_iEventDungeonRankRecvCount > 0))
		{
            if (_iEventDungeonMyRank < 200)
            {
                labelMyRankForEventDungeon.text = string.Format(Util.NSL("{0}위", string.Empty), _iEventDungeonMyRank);
            }
            else if (_iEventDungeonMyRank < 300)
            {
                labelMyRankForEventDungeon.text = string.Format(Util.NSL("{0}위 이하", string.Empty), 200);
            }
            else if (_iEventDungeonMyRank < 400)
            {
                labelMyRankForEventDungeon.text = string.Format(Util.NSL("{0}위 이하", string.Empty), 300);
            }
            else if (_iEventDungeonMyRank < 500)
            {
                labelMyRankForEventDungeon.text = string.Format(Util.NSL("{0}위 이하", string.Empty), 400);
            }
            else if (_iEventDungeonMyRank == 500)
            {
                labelMyRankForEventDungeon.text = string.Format(Util.NSL("{0}위 이하", string.Empty), 500);
            }
            else
            {
                labelMyRankForEventDungeon.text = string.Format(Util.NSL("{0}위 이하", string.Empty), 501);
            }
		}
		else
		{
            labelMyRankForEventDungeon.text = Util.NSL("내 순위 정보가 부족합니다", string.Empty);
        }
	}
	
	//Public - Func.

	public void    Init()
	{
		Reset();
		
		// Init also runs Reset, so the entry can be called again to switch list type without
		// disabling the panel.
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

		_currRewardListType = P3GlobalDatas.currRewardListType;
		
		switch (_currRewardListType)
		{
		case eRewardListType.PVP:
            _panelGrid = scriptScrollViewForPVP.gameObject.GetComponent<UIPanel>();
            labelTitle.text = Util.NSL("PVP보상", string.Empty);
			
			// Without a server, data comes straight from local tables and the panel opens at once.
			if (P3GlobalDatas.bUseServer)
			{
				// The PVP list is only drawn after the friend list is known; when it has not
				// arrived, the panel waits for RES_FRIEND_LIST in RecvEvent.
				if (P3GameMgr.Instance.friendListMgr.bRecvFriendList == false)
				{
					_networkMgr.controller.ReqFriendList(0); // protobuf가 변수 Initialize하지 않는 부분을 회피..
					
					scriptEnterExitMgr.ClearMoveObjects();
					// OnEnterReady prepares the enter animation while the request is pending;
					// InitComplete later plays it with OnEnter. The second argument is false only
					// when the previous main mode was this same reward screen.
					scriptEnterExitMgr.OnEnterReady(true,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode ==eMainMode.PVPLeagueReward?false:true);
				}
				else
				{
					InitComplete();
				}
			}
			else
			{
				InitComplete();
			}
			break;
		case eRewardListType.Wave:
			_panelGrid = scriptScrollViewForWave.gameObject.GetComponent<UIPanel>();
			labelTitle.text = string.Format(Util.NSL("오늘의 보상", string.Empty));
			InitComplete();
			break;
		case eRewardListType.GiantBoss:
			_panelGrid = scriptScrollViewForGiantBoss.gameObject.GetComponent<UIPanel>();
			labelTitle.text = string.Format(Util.NSL("[{0}] 보상", string.Empty), P3GameMgr.Instance.gaintBossMgr.tiBossMonster.NSL_name());
			InitComplete();
			break;
		case eRewardListType.DevilCastleRank:
			labelTitle.text = Util.NSL("마왕성 순위", string.Empty);
			
			if (P3GlobalDatas.bUseServer)
			{
				// Within the delay after the last reply, the cached ranks are shown again without
				// a new request.
				if (Util.GetDateTimeNowByServer() > _dtDevilCastleRankReqTime)
				{
					_networkMgr.controller.ReqDevilCastleRankList(0);
					
					scriptEnterExitMgr.ClearMoveObjects();
					scriptEnterExitMgr.OnEnterReady(true,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode ==eMainMode.PVPLeagueReward?false:true);
				}
				else
				{
					InitComplete();
				}
			}
			else
			{
				InitComplete();
			}
			break;
		// The event dungeon reward view needs no request, but it still prepares the enter
		// animation before setting the title and tabs.
		case eRewardListType.EventDungeonReward:
			_panelGrid = scriptScrollViewForEventDungeonReward.gameObject.GetComponent<UIPanel>();
			
			scriptEnterExitMgr.ClearMoveObjects();
			scriptEnterExitMgr.OnEnterReady(true,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode ==eMainMode.PVPLeagueReward?false:true);

            P3EventDungeonRewardMgr eventDungeonRewardMgr = P3GameMgr.Instance.eventDungeonRewardMgr;
            EventInfo info = eventDungeonRewardMgr.GetInfo(P3GlobalDatas._currNoticeEvent);

            labelTitle.text = string.Format(Util.NSL("[{0}] 보상", string.Empty), info.title);

			// Tabs must be set before InitComplete, which passes currButtonDungeonRewardType back
			// into the tab handler.
			UpdateListContentsButtonForEventDungeonReward();
			
			InitComplete();
			break;
		case eRewardListType.EventDungeonRank:
            // Tab setup resets the page to 0 before the first rank request.
            UpdateListContentsButtonForEventDungeonReward();
            ReqEventDungeonRank();
			break;
		}
	}

    /// <summary>
    /// Sets the rank title and, with a server, requests the selected page for the current event.
    /// The rank type is the tab index, with 0 mapped to 1, but any event that is neither tower_pvp
    /// nor tower_conquest always sends 3. The enter animation is prepared here; the reply path
    /// calls InitComplete, which plays it. Without a server the cached ranks are drawn at once.
    /// </summary>
    public void ReqEventDungeonRank()
    {
        labelTitle.text = Util.NSL("이벤트 순위", string.Empty);

        if (P3GlobalDatas.bUseServer)
        {
            int rankIdx = 0;
            if (currButtonDungeonRankType == 0)
            {
                rankIdx = 1;
            }
            else
            {
                rankIdx = currButtonDungeonRankType;
            }

            P3EventDungeonRewardMgr eventDungeonRewardMgr = P3GameMgr.Instance.eventDungeonRewardMgr;
            EventInfo info = eventDungeonRewardMgr.GetInfo(P3GlobalDatas._currNoticeEvent);

			if (info.type != eEventType.tower_pvp && info.type != eEventType.tower_conquest)
			{
				rankIdx = 3;
			}

            _networkMgr.controller.ReqEventDungeonRankList(selectedPage, P3GlobalDatas._currNoticeEvent, (eEventDungeonRankType)rankIdx);

            scriptEnterExitMgr.ClearMoveObjects();
            scriptEnterExitMgr.OnEnterReady(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.PVPLeagueReward ? false : true);
        }
        else
        {
            InitComplete();
        }
    }
	
	/// <summary>
	/// Second half of opening: it runs right after Init for local data or from RecvEvent after a
	/// reply. It activates the root for the current type, fills its list, then collects moving
	/// objects and plays the enter animation.
	/// </summary>
	private void    InitComplete()
	{
		switch (_currRewardListType)
		{
		case eRewardListType.PVP:
			goPVPRoot.SetActive(true);
			UpdateListContentsForPVPReward();
			break;
		case eRewardListType.Wave:
			goWaveRoot.SetActive(true);
			UpdateListContentsForWaveReward();
			break;
		case eRewardListType.GiantBoss:
			goGiantBossRoot.SetActive(true);
			UpdateListContentsForGiantBossReward();
			break;
		case eRewardListType.DevilCastleRank:
			goDevilCastleRankRoot.SetActive(true);
			UpdateListContentsForDevilCastleRank();
			break;
		case eRewardListType.EventDungeonReward:
			goEventDungeonRewardRoot.SetActive(true);
			// Goes through the tab handler so the tab highlight and labels are set before the
			// reward list is built.
			OnClicked_EventDungeonReward_Type(currButtonDungeonRewardType, true);
			break;
		case eRewardListType.EventDungeonRank:
			goEventDungeonRankRoot.SetActive(true);
			UpdateListContentsForEventDungeonRank();
            break;
        }

		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnEnter(true,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.PVPLeagueReward ? false : true, null, null);
	}

	/// <summary>
	/// Plays the exit slide with the same objects used for entry; targetObject and targetFunc are
	/// passed on to the exit manager as given.
	/// </summary>
	public void    PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	/// <summary>
	/// Registers the objects that slide during enter and exit. For PVP it skips rows until the
	/// first one visible in the grid panel, then takes that row and the next seven: if rows 0 to 2
	/// are scrolled off, rows 3 to 10 move. Wave and giant boss add every pooled item of their
	/// scroll view. Devil castle adds rows 1 to 10 and the own-rank object. The event dungeon types
	/// add nothing here.
	/// </summary>
	private void    PanelAddMoveObjects()
	{
		switch (_currRewardListType)
		{
		case eRewardListType.PVP:
			{
				int iIndex = 0;
				const int iConstVisibleListCount = 8;
				for (int i = 0; i < _listObjectsForPVP.Count; ++i)
				{
					GameObject goListObj = _listObjectsForPVP[i];
					if (iIndex == 0)
					{
						// Rows above the visible area are skipped so the animation starts with
						// what is on screen.
						if (_panelGrid.IsVisible(goListObj.transform.position))
						{
							scriptEnterExitMgr.AddMoveObjects(goListObj);
							++iIndex;
						}
					}
					else if (iIndex < iConstVisibleListCount)
					{
						scriptEnterExitMgr.AddMoveObjects(goListObj);
						++iIndex;
					}
					else
					{
						break;
					}
				}
			}
			break;
		case eRewardListType.Wave:
			{
				List<UIListItem> objList = scriptScrollViewForWave.GetObjList();
				foreach (UIListItem listItem in objList)
				{
					scriptEnterExitMgr.AddMoveObjects(listItem.goTarget);
				}
			}
			break;
		case eRewardListType.GiantBoss:
			{
				List<UIListItem> objList = scriptScrollViewForGiantBoss.GetObjList();
				foreach (UIListItem listItem in objList)
				{
					scriptEnterExitMgr.AddMoveObjects(listItem.goTarget);
				}
			}
			break;
		case eRewardListType.DevilCastleRank:
			for (int i = 1; i < aScriptUIDevilCastleRankListObjMgr.Length; ++i)
			{
				scriptEnterExitMgr.AddMoveObjects(aScriptUIDevilCastleRankListObjMgr[i].gameObject);
			}
			scriptEnterExitMgr.AddMoveObjects(goMyRank);
			break;
		}
	}



	/// <summary>
	/// Handles every reply routed to this panel. The payload bytes in the DataSet parameter are
	/// wrapped in a stream, and the value under the ErrorCode key selects the protocol. A success
	/// stores the data and calls InitComplete to show the list. A failure maps the result to a
	/// localized message and shows a network error, and the panel stays unopened.
	/// </summary>
	public void	RecvEvent(OperationResponse response)
	{
		MemoryStream st = new MemoryStream((byte[])response.Parameters[(int)eResponseCode.DataSet]);
		
		switch ((int)response.Parameters[(int)eParam.ErrorCode])
		{
		case (int)eProtocol.RES_FRIEND_LIST:
		{
			ResFriendList resPacket = P3ProtoBufSerializer.Deserialize<ResFriendList>(st);
			Debug.Log("RES_FRIEND_LIST result =[" + resPacket.result + "] " + resPacket.tab + " : " + resPacket.friends.Count);
			if (resPacket.result == ResFriendList.ResultCode.SUCCESS)
			{
				switch (resPacket.tab)
				{
				case eFriendTab.FRIEND:
					// Only the friend tab is stored, but any successful reply opens the panel.
					P3GameMgr.Instance.friendListMgr.NProc_RecvFriends(resPacket);
					break;
				default:
					break;
				}

				InitComplete();
			}
			else
			{
				string sErrorString = string.Empty;
				switch (resPacket.result)
				{
				case ResFriendList.ResultCode.ERR_UNKNOWN:
					sErrorString = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResFriendList.ResultCode.ERR_TABLE:
					sErrorString = Util.NSL("테이블 데이터 오류입니다.");
					break;
				default:
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("친구 리스트 요청 실패"), sErrorString);
			}
			break;
		}
		case (int)eProtocol.RES_DEVIL_CASTLE_RANK_LIST:
		{
			ResDevilCastleRankList resPacket = P3ProtoBufSerializer.Deserialize<ResDevilCastleRankList>(st);
			Debug.Log("RES_DEVIL_CASTLE_RANK_LIST result =[" + resPacket.result + "] " + resPacket.list.Count);
			if (resPacket.result == ResDevilCastleRankList.ResultCode.SUCCESS)
			{
				// The count is rebuilt from this reply alone; UpdateListContentsForDevilCastleRank
				// shows the table only when it is above zero.
				_iDevilCastleRankRecvCount = 0;
				for (int i = 0; i < resPacket.list.Count; ++i)
				{
					// Entries shift by one so list item 0 becomes rank 1 in slot 1.
					_aDevilCastleRankDataSimple[i + 1] = resPacket.list[i];
					++_iDevilCastleRankRecvCount;
				}
				// Slots after the last received rank are nulled, so 6 entries leave slots 7 to 10
				// empty.
				for (int i = resPacket.list.Count + 1; i < _aDevilCastleRankDataSimple.Length; ++i)
				{
					_aDevilCastleRankDataSimple[i] = null;
				}
				_iDevilCastleMyRank = (int)resPacket.my_rank;
				_dtEventDungeonRankReqTime = Util.GetDateTimeNowByServer().AddSeconds(_iDevilCastleRankReqDelaySec);
				InitComplete();
			}
			else
			{
				string sErrorString = string.Empty;
				switch (resPacket.result)
				{
				case ResDevilCastleRankList.ResultCode.ERR_UNKNOWN:
					sErrorString = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResDevilCastleRankList.ResultCode.ERR_TABLE:
					sErrorString = Util.NSL("테이블 데이터 오류입니다.");
					break;
				default:
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("마왕성 순위 정보 요청 실패"), sErrorString);
			}
			break;
		}
		case (int)eProtocol.RES_EVENT_DUNGEON_RANK_LIST:
		{
			ResEventDungeonRankList resPacket = P3ProtoBufSerializer.Deserialize<ResEventDungeonRankList>(st);
			Debug.Log("RES_EVENT_DUNGEON_RANK_LIST result =[" + resPacket.result + "] " + resPacket.list.Count);
			if (resPacket.result == ResEventDungeonRankList.ResultCode.SUCCESS)
			{
                // The echoed page sets the slot offset: page 2 with 7 entries fills slots 21 to
                // 27.
                int _iPage = (int)resPacket.page * iConstMaxPage;
                _iEventDungeonRankRecvCount = 0;
                for (int i = 0; i < resPacket.list.Count; ++i)
                {
                    _aEventRankDataSimple[_iPage + i+1] = resPacket.list[i];
                    _iEventDungeonRankRecvCount++;
                }
				// Clears the rest of the page, slots 28 to 30 in that case, and never goes past
				// the last of the 101 slots.
				for (int i = _iPage + resPacket.list.Count + 1; i <= _iPage + iConstMaxPage && i < _aEventRankDataSimple.Length; ++i)
				{
                    _aEventRankDataSimple[i] = null;
				}

                _iEventDungeonSelectPage = (int)resPacket.page;
				_iEventDungeonMyRank = (int)resPacket.my_rank;
				// Only the event rank reply sets this time, using the devil castle delay.
				_dtEventDungeonRankReqTime = Util.GetDateTimeNowByServer().AddSeconds(_iDevilCastleRankReqDelaySec);
				InitComplete();
			}
			else
			{
				string sErrorString = string.Empty;
				switch (resPacket.result)
				{
				case ResEventDungeonRankList.ResultCode.ERR_UNKNOWN:
					sErrorString = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResEventDungeonRankList.ResultCode.ERR_TABLE:
					sErrorString = Util.NSL("테이블 데이터 오류입니다.");
					break;
				default:
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 던전 순위 정보 요청 실패"), sErrorString);
			}
			break;
		}
		default:
			// Any unlisted protocol is only logged; the panel stays in its waiting state.
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(int)eParam.ErrorCode] + "]");
			break;
		}
	}
}
