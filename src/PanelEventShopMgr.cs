/*
 * Runs the event shop: an NPC greeting shown over the panel, then a scrolling list of event items
 * and a buy dialog. Init prepares billing and the buttons, rebuilds the list through ProcTabButton
 * and plays the enter animation. List rows are pooled: ClearListContents parks every row in a
 * queue, and UpdateEventListcontents reuses parked rows before cloning the template. Each row
 * calls back OnClicked_EventShopItemBuy, which opens the dialog, and OnClicked_BuyOk sends the
 * purchase request with the serial saved there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dralelor;

public class PanelEventShopMgr : MonoBehaviour {
	
	public GameObject 	goButtonBack;
	public GameObject 	goButtonClose;
	
	public UIEnterExitMgr 	scriptEnterExitMgr;

	
	public GameObject		goShopTitleRoot;
	
	public UISprite			spriteTitleIcon;
	public UILabel			labelTitle;
	
	public UILabel		labelShopTitlePP;
	
	public UIScrollView 	scriptScrollView;
	public GameObject		goGrid;
	public GameObject goShopItemListObj000;

	/// <summary>
	/// Holds the live rows keyed by item serial. Dictionary.Add throws on a repeated serial, so the
	/// item list must not contain duplicate serials.
	/// </summary>
	Dictionary<int, GameObject>		_dicGridShopItemListObjs = new Dictionary<int, GameObject>();
	/// <summary>
	/// Holds parked rows, inactive and renamed, which are reused in first-in, first-out order.
	/// </summary>
	Queue<GameObject>				_queueShopItemListObjs = new Queue<GameObject>();

	public GameObject goGoodsRoot;

	public UILabel		labelBP;
	public UILabel		labelSP;
	public UILabel		labelSimulationKey;
	public UILabel		labelSimulationKey2;
	public UILabel labelPP;
	
	public UIShopMessageMgr scriptShopMessageMgr;

	P3NetworkMgr 		_networkMgr 	= null;
	
	SystemMsgMgr		_SMMgr			= null;
	
	public GameObject goNpcRoot;
	public UITexture spriteNpc;
	
	public UILabel	labelName;
	public UILabel	labelText;

	public MyTypewriterEffect typewriterEffect;
	
	int	itemSN = 0;
	
	public BoxCollider _boxCollider;

	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr		= SystemMsgMgr.Instance.Init(null);

		// The template stays hidden because every row is a clone of it.
		if(goShopItemListObj000.activeSelf)
		{
			goShopItemListObj000.SetActive(false);
		}

		labelName.text = Util.NSL("도우미", string.Empty);
		
		goGoodsRoot.SetActive(false);
	}

	// >>>>>OnEnable OnDisable
	
	void OnEnable()
	{
		if(P3GlobalDatas.scriptPanelEventShopMgr != this)
		{
			P3GlobalDatas.scriptPanelEventShopMgr = this;
		}
		
		StopCoroutine("CoEventShopNpcLoadImage");
		StartCoroutine("CoEventShopNpcLoadImage");
	}
	void OnDisable()
	{
		if(_networkMgr != null)
		{
			// Clears the shop's entry in the network manager when the panel is disabled.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_EventShop, null);
		}

		if(P3GlobalDatas.scriptPanelEventShopMgr == this)
		{
			P3GlobalDatas.scriptPanelEventShopMgr = null;
		}
	}

	public void OnClicked_Close()
	{
		scriptShopMessageMgr.DisableBuyOkCancelButton();
		ShopMessageClose();
	}
	void OnClicked_BuyOk()
	{
		scriptShopMessageMgr.DisableBuyOkCancelButton();
		scriptShopMessageMgr.ShowForBuying();
		
		P3NetworkMgr.Instance.controller.ReqEventDungeonNpcReward(itemSN);
	}
	void OnClicked_EventShopItemBuy(EventDungeonNpcInfo ItemInfo)
	{
		// The serial is saved before the point check so OnClicked_BuyOk can send it. When the
		// warning call returns true, no dialog opens.
		itemSN = (int)ItemInfo.sn;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughPT(ItemInfo.need_pt))
		{
			return;
		}

		// OK leads to OnClicked_BuyOk, while both of the other delegates just close the dialog.
		scriptShopMessageMgr.ShowForEventBuy(ItemInfo, new EventDelegate(this, "OnClicked_BuyOk"), new EventDelegate(this, "OnClicked_Close"), new EventDelegate(this, "OnClicked_Close"));
	}

	//갱신
	void ProcTabButton()
	{
		UpdateEventListcontents();
	}
	
	void ClearListContents()
	{
		foreach(GameObject goListContent in _dicGridShopItemListObjs.Values)
		{
			goListContent.name = "queue_shop_item_list_obj";
			goListContent.SetActive(false);
			_queueShopItemListObjs.Enqueue(goListContent);
		}
		_dicGridShopItemListObjs.Clear();
	}
	
	void ClearAllListContents()
	{
		ClearListContents();
	}
	IEnumerator CoEventShopNpcLoadImage()
	{
		// The collider and NPC root are turned on before the frame wait, so the greeting covers
		// the shop until IsMessageFinish dismisses it.
		_boxCollider.enabled = true;
		goNpcRoot.SetActive(true);
		
		yield return new WaitForEndOfFrame();
		
		WWW wwwTexture = null;
		List<EventDungeonNpcInfo> listNpcInfo = P3GameMgr.Instance.eventDungeonMgr.GetEventNpcInfoList();
		
		// Only the first entry's image and message are used. With an empty list the NPC stays
		// shown with no text.
		if(listNpcInfo.Count > 0 )
		{
			if(spriteNpc != null)
			{
				string strImageName = Util.GetFileNameFromWebPath(listNpcInfo[0].npc_image);
				
				if(spriteNpc.mainTexture.name != strImageName && strImageName.Length > 0)
				{
					wwwTexture = new WWW(listNpcInfo[0].npc_image);
					yield return wwwTexture;

					spriteNpc.mainTexture = wwwTexture.texture;
					spriteNpc.mainTexture.name = strImageName;
				}
			}

			typewriterEffect.SetText(listNpcInfo[0].message, 10.0f);
			typewriterEffect.typeSoundOn = true;
		}
	}
	
	public void IsMessageFinish()
	{
		// Dismissing takes two taps: the first completes the typing, and the second hides the NPC
		// and turns off the blocking collider.
		if(typewriterEffect.isTextEnd)
		{
			goNpcRoot.SetActive(false);
			_boxCollider.enabled = false;
		}
		else
		{
			typewriterEffect.SetTextEnd();
		}
	}
	
	public void OnClicked_FinishDialogue()
	{
	}

	void UpdateEventListcontents()
	{
		spriteTitleIcon.enabled = false;
		labelTitle.text = Util.NSL("이벤트 상점", string.Empty);

		labelShopTitlePP.text = P3GameMgr.Instance.GetEventPT().ToString();

		GameObject goListContent = null;
		
		scriptEnterExitMgr.ClearMoveObjects();
		ClearAllListContents();
		
		List<EventDungeonNpcInfo> listNpcInfo = P3GameMgr.Instance.eventDungeonMgr.GetEventNpcInfoList();
		
		for(int i=0; i < listNpcInfo.Count; i++)
		{			
			// Example: with 3 parked rows and 5 entries, the 3 parked rows are reused and 2 more
			// are cloned under the grid.
			if(_queueShopItemListObjs.Count > 0)
			{
				goListContent = _queueShopItemListObjs.Dequeue();
			}
			else
			{
				goListContent = Util.AddPrefabsObject(goShopItemListObj000, goGrid.transform);
			}

			// A name such as ShopListObj002_17 combines the row position, which is the dictionary
			// count before Add, with the item serial.
			goListContent.name = string.Format("ShopListObj{0:D03}_{1}", _dicGridShopItemListObjs.Count, (int)listNpcInfo[i].sn);
			_dicGridShopItemListObjs.Add((int)listNpcInfo[i].sn, goListContent);

			goListContent.GetComponent<UIShopItemListObjMgr>().InitForEventItem(listNpcInfo[i], i, this.gameObject, "OnClicked_EventShopItemBuy");
			
			if(!goListContent.activeSelf)
			{
				goListContent.SetActive(true);
			}
		}
		
		// Layout and the scroll reset run after every row is active, so positions reflect the new
		// row count.
		goGrid.GetComponent<UIGrid>().Reposition();

		scriptScrollView.ResetPosition();
		
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnEnter(false, true, null, null);
	}
	
	public void Init()
	{
		if(P3GlobalDatas.bUseServer)
		{
			P3InAppBillingMgr.Instance.Init();
		}
		
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
	
		if(scriptShopMessageMgr.gameObject.activeSelf)
		{
			scriptShopMessageMgr.gameObject.SetActive(false);
		}

		ProcTabButton();

		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{	
			scriptEnterExitMgr.OnEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.EventNpcShop) ? false : true, null, null);
		}
	}
	
	/// <summary>
	/// The move objects are rebuilt before targetObject and targetFunc are passed on to OnExit.
	/// </summary>
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	public void ShopMessageConfirm()
	{
		scriptShopMessageMgr.ShowForConfirm();
	}
	
	public void ShopMessageClose()
	{
		scriptShopMessageMgr.Close();
	}

	void PanelAddMoveObjects()
	{
	}
}
