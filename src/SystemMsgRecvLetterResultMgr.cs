/*
 * Fills a result popup for received letters and for grouped unsummon, quest and achievement
 * rewards. Every entry point sets the title and messages, sizes the background and moves the
 * button row. It then shows either a single reward slot or a scrolling grid rebuilt from a reward
 * list, and binds the close button to a method named on a caller object. The single-slot display,
 * created in Awake when not assigned, is also the template cloned for grid rows. A notice label is
 * turned on when the reward count is zero and off otherwise.
 */
using UnityEngine;
using System.Collections;

public class SystemMsgRecvLetterResultMgr : MonoBehaviour {
	/// <summary>
	/// This is the base background size. Receive-all uses it as is, the single layout trims 200
	/// from the height and the group results trim 40.
	/// </summary>
	public const int IMAGE_BG_SIZE_WIDTH  = 680;
	public const int IMAGE_BG_SIZE_HEIGHT = 700;
	
	public UISprite spriteBG;
	public UILabel  labelTitle;
	public UILabel  labelMessage;
	public UILabel  labelMessage2;
	public GameObject goSingleRoot;
	public GameObject goBattleRewardListObj000;
	public GameObject goListRoot;
	public UILabel  labelNoAttachmentMessage;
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
	/// Used only to number row names; reset to zero before each rebuild, and read afterwards as the
	/// row count.
	/// </summary>
	private int _iListObjCount = 0;
	
	void Awake()
	{
		// 여기서 인스턴스를 만든다. 씬에 올려 놓으면 개체 갯수가 늘어나서 부하가 늘어날 수 있으므로.
		if(goBattleRewardListObj000 == null)
		{
			goBattleRewardListObj000 = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goSingleRoot.transform);
			goBattleRewardListObj000.name = "goBattleRewardListObj000";
		}
	}
	
	public void Init(RecvItems recvItems, GameObject targetObject, string targetFuncClose)
	{
		_recvItems     = recvItems;

		// The reward list has to be built before anything below reads listBoxRewards.
		_recvItems.MakeBoxRewardList();

		// 타이틀
		labelTitle.text = Util.NSL("편지 받기");
		if(recvItems.lastLetterAttachType == eLetterAttachType.DP) 
		{
			// Splits the stored DP into the earlier part and the part just received: with iSAVEDP
			// 150 and iDP 50, the message shows (100+50).
			int remainderDP = (int)P3GameMgr.Instance.iSAVEDP - _recvItems.iDP;
			string szSupplyDP = string.Format(Util.NSL("저장창고({0}+{1})에 보관되었습니다."), remainderDP, _recvItems.iDP);
			string szRecvLetterCount = string.Format(Util.NSL("{0}개의 편지를 받았습니다."), _recvItems.iRecvCount);
			labelMessage.text = string.Format("{0}\n\n{1}", szRecvLetterCount, szSupplyDP);
		} 
		else 
		{
			labelMessage.text = string.Format(Util.NSL("{0}개의 편지를 받았습니다."), _recvItems.iRecvCount);
		}
		labelMessage2.text = string.Format("{0}\n{1}", Util.NSL("소환서는 모두 받기 할 수 없습니다."), 
		                                              Util.NSL("DP는 저장창고에 보관됩니다."));
		  
		// Receive-all uses the full 680 by 700 background with the buttons at -300; the single
		// layout uses 680 by 500 with the buttons at -100.
		if(_recvItems.bRecvAll)
		{
			spriteBG.SetDimensions(IMAGE_BG_SIZE_WIDTH, IMAGE_BG_SIZE_HEIGHT);
			transButtonRoot.localPosition = new Vector3(transButtonRoot.localPosition.x ,-300f, transButtonRoot.localPosition.z);
			if(goSingleRoot.activeSelf)
				goSingleRoot.SetActive(false);
			if(!goListRoot.activeSelf)
				goListRoot.SetActive(true);
			UpdateRecvItemsList(_recvItems.listBoxRewards);

		}
		else
		{
			spriteBG.SetDimensions(IMAGE_BG_SIZE_WIDTH, IMAGE_BG_SIZE_HEIGHT-200);
			transButtonRoot.localPosition = new Vector3(transButtonRoot.localPosition.x ,-100f, transButtonRoot.localPosition.z);
			if(!goSingleRoot.activeSelf)
				goSingleRoot.SetActive(true);
			if(goListRoot.activeSelf)
				goListRoot.SetActive(false);
			
			// Only the first reward is shown in the single slot. An empty list leaves the slot as
			// it was and turns the no-attachment notice on.
			if(_recvItems.listBoxRewards.Count > 0)
			{
				P3BattleBoxReward first = _recvItems.listBoxRewards[0];
				goBattleRewardListObj000.GetComponent<UIBattleRewardListObjMgr>().Init(first.battleRewardType, first.iSubType, first.iCount, true, false, false);
			}
			
			UpdateNoAttachmentMessage(_recvItems.listBoxRewards.Count);
		}
			
		if(goButtonClose != null)
		{
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		}
	}
	
	/// <summary>
	/// Shows the rewards from unsummoning several heroes in the grid layout. When bSendToPost is
	/// set, a note says some rewards went to the mailbox; otherwise that line is blanked.
	/// </summary>
	public void InitForUnsummonGroup(int iHeroCount, System.Collections.Generic.List<P3BattleBoxReward> listBattleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncClose)
	{
		// 타이틀
		labelTitle.text = Util.NSL("영웅 소환 해제");
		labelMessage.text = string.Format(Util.NSL("{0}명의 영웅을 소환 해제했습니다."), iHeroCount);

		if(bSendToPost)
			labelMessage2.text = Util.NSL("우편함으로 발송된 보상이 있습니다.");
		else
			labelMessage2.text = string.Empty;
		
		spriteBG.SetDimensions(IMAGE_BG_SIZE_WIDTH, IMAGE_BG_SIZE_HEIGHT-40);
		transButtonRoot.localPosition = new Vector3(transButtonRoot.localPosition.x ,-260f, transButtonRoot.localPosition.z);
		
		if(goSingleRoot.activeSelf)
			goSingleRoot.SetActive(false);
		if(!goListRoot.activeSelf)
			goListRoot.SetActive(true);
		
		UpdateRecvItemsList(listBattleBoxReward);
		
		if(goButtonClose != null)
		{
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		}
	}
	
	/// <summary>
	/// Same 680 by 660 grid layout as the unsummon result, with quest texts.
	/// </summary>
	public void InitForQuestRewardGroupResult(System.Collections.Generic.List<P3BattleBoxReward> listBattleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncClose)
	{
		// 타이틀
		labelTitle.text = Util.NSL("퀘스트 보상 받기");
		labelMessage.text = Util.NSL("퀘스트의 보상을 모두 받았습니다.");

		if(bSendToPost)
			labelMessage2.text = Util.NSL("우편함으로 발송된 보상이 있습니다.");
		else
			labelMessage2.text = string.Empty;

		spriteBG.SetDimensions(IMAGE_BG_SIZE_WIDTH, IMAGE_BG_SIZE_HEIGHT-40);
		transButtonRoot.localPosition = new Vector3(transButtonRoot.localPosition.x ,-260f, transButtonRoot.localPosition.z);
		
		if(goSingleRoot.activeSelf)
			goSingleRoot.SetActive(false);
		if(!goListRoot.activeSelf)
			goListRoot.SetActive(true);
		
		UpdateRecvItemsList(listBattleBoxReward);
		
		if(goButtonClose != null)
		{
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		}
	}
	
	/// <summary>
	/// Same 680 by 660 grid layout as the unsummon result, with achievement texts.
	/// </summary>
	public void InitForAchievementRewardGroupResult(System.Collections.Generic.List<P3BattleBoxReward> listBattleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncClose)
	{
		// 타이틀
		labelTitle.text = Util.NSL("업적 보상 받기");
		labelMessage.text = Util.NSL("업적의 보상을 모두 받았습니다.");
		
		if(bSendToPost)
			labelMessage2.text = Util.NSL("우편함으로 발송된 보상이 있습니다.");
		else
			labelMessage2.text = string.Empty;
		
		spriteBG.SetDimensions(IMAGE_BG_SIZE_WIDTH, IMAGE_BG_SIZE_HEIGHT-40);
		transButtonRoot.localPosition = new Vector3(transButtonRoot.localPosition.x ,-260f, transButtonRoot.localPosition.z);
		
		if(goSingleRoot.activeSelf)
			goSingleRoot.SetActive(false);
		if(!goListRoot.activeSelf)
			goListRoot.SetActive(true);
		
		UpdateRecvItemsList(listBattleBoxReward);
		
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
			// without it, the grid's Reposition in the same call would still lay out the old rows.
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
		// A null list returns before the notice is updated, so the rows and notice from the
		// previous call stay.
		if(listBattleBoxReward == null)
			return;
		
        ClearList();
		_iListObjCount = 0;
		scriptScrollView.ResetPosition();
		foreach(P3BattleBoxReward bbr in listBattleBoxReward)
		{
			UIBattleRewardListObjMgr goUIObj = AddGoUIBattleRewardListObjMgr();
			goUIObj.Init(bbr.battleRewardType, bbr.iSubType, bbr.iCount, true, false, false);
		}
		goGrid.GetComponent<UIGrid>().Reposition();
		
		// _iListObjCount now equals the number of rows just added, so an empty list turns the
		// notice on.
		UpdateNoAttachmentMessage(_iListObjCount);
    }
	void UpdateNoAttachmentMessage(int iCount)
	{
		// The label is toggled only when its state has to change.
		if(iCount > 0)
		{
			if(labelNoAttachmentMessage.gameObject.activeSelf)
				labelNoAttachmentMessage.gameObject.SetActive(false);
		}
		else
		{
			if(!labelNoAttachmentMessage.gameObject.activeSelf)
				labelNoAttachmentMessage.gameObject.SetActive(true);
		}
	}
	#endregion
}
