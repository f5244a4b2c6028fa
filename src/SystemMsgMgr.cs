/*
 * Runs the game's modal popups, sliding notifications and a hero-info overlay from one persistent
 * MonoBehaviour reached through SystemMsgMgr.Instance. When no modal is locked, each modal Show*
 * method opens its window at once. Otherwise it packs its arguments into an sMsgItem and appends
 * it to arrayMsgQueue, and CloseMessage later retires the open window and replays the oldest
 * queued item through the matching Show* method. Windows report button presses to the caller by
 * SendMessage with method-name strings, and mLastTargetObject with mLastTargetFuncClose remember
 * where a tap-to-close should go. Notifications have their own lock and Queue and chain two
 * position tweens before dequeuing the next one, so they run independently of the modal lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One record that can hold the arguments of any queued Show* call. A queued item sets only the
/// fields its msgType needs and leaves the rest at their defaults, and CloseMessage reads only the
/// fields that match the type. Being a struct, it is boxed when added to the ArrayList and unboxed
/// by cast on removal.
/// </summary>
public struct sMsgItem
{
	/// <summary>
	/// Chooses the Show* method CloseMessage replays. Items in the notification queue use
	/// msgNotiQuest or msgNotiAchievenemt here instead.
	/// </summary>
	public eMsgType			msgType;
	public string			strTitle;
	public string			strMessage;
	/// <summary>
	/// Method names in this group are sent to targetObject by SendMessage from the windows and from
	/// this class, so they must match a method on that object. A null name means there is no such
	/// button or no close target.
	/// </summary>
	public string			targetFuncOk;
	public string			targetFuncCancel;
	public string			targetFuncOkByCash;
	public string			targetFuncOkByGold;
	public string			targetFuncClose;
	public string			targetFuncA;
	public string			targetFuncB;
	public string			targetFuncC;
	/// <summary>
	/// Only filled for hero evolution results and passed on unchanged.
	/// </summary>
	public Dictionary<long, P3Character> dicSelect;
	public P3Item			item;
	public P3Item			materialItem;
	public P3Skill			skill;
	public P3SuperBoss		superBoss;
	public eShopMode		shopMode;
	public eForgeMode		forgeMode;
	public P3Quest			quest;
	public P3Achievement	achievement;
	/// <summary>
	/// When non-null, CloseMessage replays a msgFloorMissionRewardOkCancel item through
	/// ShowEventFloorMissionRewardMessage. When null, it replays through
	/// ShowFloorMissionRewardMessage with floorClearMission.
	/// </summary>
	public P3EventFloorClearMission	eventFloorMission;
	public P3FloorClearMission		floorClearMission;
	public int				iMaterialItemIndex;
	public int				iForgeTableIndex;
	public int				iMonsterIndex;
	public int				iMonsterGrade;
	public int				iMonsterLevel;
	public int				iGainCP;
	/// <summary>
	/// Vertical local offset for a simple message window; the one-argument ShowSimpleMessage uses
	/// 0.
	/// </summary>
	public int				iLocalPositionY;
	public int				dialogueIndex;
	public int				iHeroEnchantStoneGrade;
	public bool				isUp;
	public bool				bForgeComplete;
	public bool				bCPMaxLimit;
	public bool				bSucc;
	public bool				isRetryHeroLevelUp;
	public bool				isUseCashForRetryHeroLevelUp;
	public bool				bRefreshData;
	public bool				bquestDialoguetype_end;
	public bool				bFirstMaxLevel;
	public bool				isLearnSkill;
	public bool				bIsHeroEvo;
	public bool				bIsCharacterEnchant;
	public bool				bQuestOpen;
	/// <summary>
	/// sourceCharacter and resultCharacter serve the hero enchant and evolution windows; character
	/// serves the level-up and max-level reward windows.
	/// </summary>
	public P3Character		sourceCharacter;
	public P3Character		character;
	public P3Character		resultCharacter;
	public Vector3			position;
	public dralelor.ResDevilCastleReward castleReward;
	/// <summary>
	/// Receiver of every SendMessage callback for the item. Together with the target function
	/// names, it is copied into mLastTargetObject when the item is shown.
	/// </summary>
	public GameObject		targetObject;
};

/// <summary>
/// Singleton popup manager. Modal state (mLocked, mCurrentWindow, arrayMsgQueue) and notification
/// state (mNotiLocked, mCurrentNoti, queueNoti) are kept apart, so a notification can slide in over
/// an open modal window and neither queue waits for the other.
/// </summary>
public class SystemMsgMgr : MonoBehaviour {
    /// <summary>
    /// Cached singleton, filled lazily by Instance and never cleared in this class.
    /// </summary>
    private static SystemMsgMgr instance    = null;

	/// <summary>
	/// Screen-covering box collider on the manager itself. It is enabled when a modal opens and
	/// disabled once the last queued modal has closed, so taps outside the window arrive here as
	/// OnClick. Instance creates it when the prefab does not assign one.
	/// </summary>
	public Collider			touchCollider   = null;
	/// <summary>
	/// Shared dimming backdrop. UpdateBlackBG keeps it active exactly while mCurrentWindow is
	/// non-null.
	/// </summary>
	public GameObject		goSpriteBlackBG = null;

	private	bool			_isInit			        = false;
	/// <summary>
	/// Pending modal requests in arrival order; index 0 is the next one CloseMessage shows. Holds
	/// boxed sMsgItem values.
	/// </summary>
	private ArrayList		arrayMsgQueue	        = new ArrayList();

	/// <summary>
	/// True while a modal window owns the screen. While it is set, every modal Show* queues its
	/// request instead of opening. Only CloseMessage clears it, just before replaying the next
	/// queued item.
	/// </summary>
	private bool			mLocked			        = false;
	/// <summary>
	/// Gate for OnClick. It starts false, so taps are ignored until CloseMessage has run once. It
	/// becomes true at the end of each CloseMessage call, and OnClick sets it false before
	/// forwarding a close, which allows one forwarded close per CloseMessage.
	/// </summary>
	private bool			mCanFastTouch	        = false;
	/// <summary>
	/// CloseMessage closes the window only when this is true or the typewriter reports its text
	/// finished. ClearCurrentWindow resets it to true for every new window.
	/// </summary>
	private bool			mCurrentWindowTextEnd	= true;
	private GameObject		mCurrentWindow	        = null;
	/// <summary>
	/// Window currently animating closed. At most one exists, because ClearCurrentWindow destroys
	/// an older one immediately before moving the current window here.
	/// </summary>
	private GameObject		mPrevWindow		        = null;
	/// <summary>
	/// Typewriter on the current window, if any. CloseMessage uses it to finish the text instead of
	/// closing. It is cleared for each new window.
	/// </summary>
	private MyTypewriterEffect mCurrentTypewriterEffect = null;
	/// <summary>
	/// Type of the open modal. Several Show* methods store msgOkCancel whatever their buttons. The
	/// close animation reads this to treat quest dialogues specially, and OnClick reacts only to
	/// msgTalkNormal.
	/// </summary>
	private eMsgType		mLastMgsType	        = eMsgType.msgNone;
	private GameObject		mLastTargetObject       = null;
	/// <summary>
	/// Method sent to mLastTargetObject by OnClick and CloseCurrentWindow. Each Show* picks it; for
	/// OK/cancel windows it is the cancel method when one exists, otherwise the OK method.
	/// </summary>
	private string			mLastTargetFuncClose    = null;

	private GameObject		mCurrentNoti 	        = null;
	private bool			mNotiLocked     	    = false;
	/// <summary>
	/// Pending notifications, shown one at a time in arrival order by CloseNoti.
	/// </summary>
	private Queue<sMsgItem>	queueNoti		        = new Queue<sMsgItem>();
	/// <summary>
	/// A notification slides along x from -2000 to 0 and on to 2000, keeping y at 540 and z at
	/// -1500 local to the manager.
	/// </summary>
	private static Vector3 	vecNotiStartPosition    = new Vector3(-2000, 540, -1500);
	private static Vector3 	vecNotiShowPosition	    = new Vector3(0, 540, -1500);
	private static Vector3 	vecNotiEndPosition	    = new Vector3(2000, 540, -1500);

    /// <summary>
    /// Hero info overlay. ShowHeroInfo creates it once; after that it is only activated and
    /// deactivated for reuse.
    /// </summary>
    private GameObject		mCurrentHeroInfo        = null;
	private SystemMsgHeroInfoMgr mScriptSystemMsgHeroInfoMgr = null;
    /// <summary>
    /// True from ShowHeroInfo until DestroyHeroInfo. It blocks the hardware back button check and
    /// gates HideHeroInfo.
    /// </summary>
    private bool			mIsHeroInfoOpened       = false;
	private GameObject		mRewardObject           = null;


    /// <summary>
    /// Private so other code cannot construct the component with new; instances come from the scene
    /// or from the prefab spawned by Instance.
    /// </summary>
    private SystemMsgMgr() { }

	/// <summary>
	/// Resolves the singleton in three steps: the cached field, then any SystemMsgMgr already in
	/// the loaded scenes, then a freshly instantiated prefab renamed to _SystemMsgMgr with its
	/// backdrop hidden. It then makes sure a touch collider exists before returning, so the Show*
	/// methods can enable it without a null check.
	/// </summary>
	public static SystemMsgMgr Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(SystemMsgMgr)) as SystemMsgMgr;

				if( instance == null )
				{
					GameObject go = Util.AddPrefabsObject("System/prefSystemMsgMgr", null);
					go.name       = "_SystemMsgMgr";
					instance      = go.GetComponent<SystemMsgMgr>();
					instance.goSpriteBlackBG.SetActive(false);
					// This call runs only for the prefab-spawned instance; one found by
					// FindObjectOfType is not marked here.
					DontDestroyOnLoad(go);
				}
			}
			
			// Touch Collider
			if( instance.touchCollider == null )
			{
				// The collider is 2048 by 2048 units in x and y and one unit deep, offset by one
				// unit in local z. It starts disabled until a modal opens.
				instance.touchCollider           = (BoxCollider)instance.gameObject.AddComponent<BoxCollider>();
				((BoxCollider)(instance.touchCollider)).center = new Vector3(0, 0, 1);
				((BoxCollider)(instance.touchCollider)).size   = new Vector3(2048, 2048, 1);
				instance.touchCollider.enabled   = false;
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// Drops the close receiver when the manager is disabled, so a later OnClick or
	/// CloseCurrentWindow does not message an object from an earlier context. mLastTargetFuncClose
	/// stays set but does nothing without a receiver.
	/// </summary>
	void OnDisable()
	{
		mLastTargetObject = null;
	}

	/// <summary>
	/// The modal window now shown, or null while none is open; a window being animated closed is
	/// not reported.
	/// </summary>
	public GameObject CurrentWindow
	{
		get { return mCurrentWindow; }
	}

	/// <summary>
	/// Attaches the manager under parentTrans, or under the scene object named Anchor when none is
	/// given, at local z -3000 with unit scale, and returns this for chaining. When no parent is
	/// found, the transform is left as it was. The _isInit check returns early only when that flag
	/// is true.
	/// </summary>
	public SystemMsgMgr Init(Transform parentTrans = null)
	{
		if( _isInit == true )
			return this;

		if( parentTrans == null )
		{
			GameObject goAnchor = GameObject.Find("Anchor");
			
			if( goAnchor != null )
				parentTrans = goAnchor.transform;
		}
		
		if( parentTrans != null )
		{
			this.transform.parent             = parentTrans;
			this.transform.localPosition      = new Vector3(0, 0, -3000);
			this.transform.localScale         = Vector3.one;
		}
		
		return this;
	}

    /// <summary>
    /// Receives taps on the touch collider. It acts only while a modal is locked and after
    /// CloseMessage has re-armed mCanFastTouch. Even then it acts only for a msgTalkNormal window
    /// with a live receiver and a close method; every other type ignores the tap.
    /// </summary>
    void OnClick()
	{
		if (this.mLocked == false || this.mCanFastTouch == false)
			return;

		switch( this.mLastMgsType )
		{
		case eMsgType.msgTalkNormal :
			if (this.mLastTargetFuncClose != null)
			{
				if (this.mLastTargetObject)
				{
					// Disarmed before sending, so repeated taps forward at most one close until
					// CloseMessage runs again.
					this.mCanFastTouch = false;
					this.mLastTargetObject.SendMessage(this.mLastTargetFuncClose, null, SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// Retires the open window before a new one is assigned. The window moves to mPrevWindow and
	/// starts its close animation, and the per-window state is reset. Every modal Show* calls this
	/// right after taking the lock.
	/// </summary>
	private void ClearCurrentWindow()
	{
		if( mCurrentWindow )
		{
			if (mPrevWindow != null)
			{
				// A window still shrinking from the previous close is destroyed at once, so at
				// most one closing window remains.
				DestroyPrevWindow();
			}
			
			mPrevWindow = mCurrentWindow;
			mCurrentWindow = null;
			// Runs before mLastMgsType is reset below, so the close animation still sees the
			// retiring window's type. Moving the reset above this call would stop quest dialogues
			// from being destroyed at once.
			Animation_PrevWindowClose();
		}

		this.mLastMgsType               = eMsgType.msgNone;
		this.mCurrentWindowTextEnd      = true;
		this.mCurrentTypewriterEffect   = null;
	}

	/// <summary>
	/// Shows the backdrop for the new window and pops the window in: x and y scale grow from 0 to 1
	/// over 0.25 seconds with an overshooting ease. ignoretimescale keeps the tween running while
	/// the game's time scale is 0. Quest dialogues appear without the tween.
	/// </summary>
	void Animation_CurrWindowOpen()
	{
		UpdateBlackBG();

		if (mCurrentWindow == null)
			return;
		switch (mLastMgsType)
		{
			case eMsgType.msgQuestDialogueOk:
				return;
		}

		mCurrentWindow.transform.localScale = new Vector3(0.0f, 0.0f, 0.01f);

		iTween.ScaleTo(mCurrentWindow,
					   iTween.Hash("scale"      , Vector3.one,
					   "time"                   , 0.25f,
					   "ignoretimescale"        , true,
					   "easetype"               ,iTween.EaseType.easeOutBack
					   )
					  );
	}

	/// <summary>
	/// ClearCurrentWindow calls this with mCurrentWindow already null, so the backdrop is hidden
	/// here; a Show* that follows re-shows it through Animation_CurrWindowOpen, and if nothing
	/// opens it stays hidden. The retiring window is pushed 10 units further along z, its own child
	/// sprite named SpriteBlackBG is hidden, and it shrinks to zero over 0.25 seconds before
	/// DestroyPrevWindow runs on this object.
	/// </summary>
	void Animation_PrevWindowClose()
	{
		UpdateBlackBG();
		if (mPrevWindow == null)
			return;

		mPrevWindow.transform.localPosition = new Vector3(mPrevWindow.transform.localPosition.x, mPrevWindow.transform.localPosition.y, mPrevWindow.transform.localPosition.z + 10f);

		switch (mLastMgsType)
		{
			case eMsgType.msgQuestDialogueOk:
				// Quest dialogue windows skip the shrink and are destroyed at once.
				DestroyPrevWindow();
				return;
		}

		UISprite[] sprites = mPrevWindow.GetComponentsInChildren<UISprite>();

		foreach (UISprite sr in sprites)
		{
			if (sr.name.Equals("SpriteBlackBG"))
			{
				sr.enabled = false;
				break;
			}
		}

		mPrevWindow.transform.localScale = Vector3.one;

		iTween.ScaleTo(mPrevWindow,
					   iTween.Hash("scale"			, new Vector3(0.0f, 0.0f, 0.0f),
					   "time"						, 0.25f,
					   "ignoretimescale"			, true,
					   "easetype"					, iTween.EaseType.easeInBack,
					   "oncomplete"					, "DestroyPrevWindow",
					   "oncompletetarget"			, this.gameObject
					   )
					  );
	}

	/// <summary>
	/// Reached either directly or as the iTween completion callback, which names this method by
	/// string, so renaming it breaks that callback.
	/// </summary>
	void DestroyPrevWindow()
	{
		Destroy(mPrevWindow);
		mPrevWindow = null;
	}

	/// <summary>
	/// Reports whether the hardware back button may be handled elsewhere. It returns false while a
	/// modal window or the hero info overlay is open.
	/// </summary>
	public bool IsHardwardBackButtonInputAble() {
		if (mCurrentWindow) {
			return false;
		}
		if (mIsHeroInfoOpened == true) {
			return false;
		}
		return true;
	}

    /// <summary>
    /// Asks the current caller to close by sending its close method to its receiver. It does not
    /// touch the window, lock or queue itself, so nothing closes unless that method leads to
    /// CloseMessage. Does nothing when either the receiver or the method is null.
    /// </summary>
    public void CloseCurrentWindow()
    {
		if (this.mLastTargetObject != null && this.mLastTargetFuncClose != null)
			this.mLastTargetObject.SendMessage(this.mLastTargetFuncClose, SendMessageOptions.DontRequireReceiver);
    }
	void ProcessColorWord(ref string text)
	{
	}

	/// <summary>
	/// Destroys the visible notification, drops all waiting ones and frees the notification lock;
	/// the modal queue is untouched.
	/// </summary>
	public void ClearAllNoti()
	{
		ClearCurrentNoti();
		this.mNotiLocked = false;
		queueNoti.Clear();
	}
	/// <summary>
	/// Last step of a notification's tween chain. It destroys the notification, frees the lock,
	/// then shows the next queued one. Because the lock is already free, the replayed Show call
	/// opens directly instead of queueing again. A dequeued item of any other type matches no case
	/// and is dropped.
	/// </summary>
	void CloseNoti()
	{
		if( this.gameObject == null )
			return;
		this.ClearCurrentNoti();
		this.mNotiLocked = false;

		if( queueNoti.Count > 0 )
		{
			sMsgItem msgItem = queueNoti.Dequeue();

			switch( msgItem.msgType )
			{
				case eMsgType.msgNotiQuest:
					this.ShowNotiQuest(msgItem.quest, msgItem.bQuestOpen);
					break;
				case eMsgType.msgNotiAchievenemt:
					ShowNotiAchievement(msgItem.achievement);
					break;
			}
		}
	}
	void ClearCurrentNoti()
	{
		if( this.mCurrentNoti != null )
		{
			Destroy(this.mCurrentNoti);
			this.mCurrentNoti	= null;
		}
	}
	/// <summary>
	/// First tween of the chain: 0.3 seconds from the off-screen start to the show position with
	/// ease-in-out. This object's NotiTweenPosition1 is then called by name.
	/// </summary>
	void NotiTweenPositionStart()
	{
		// The null checks in the chain stop it quietly when ClearAllNoti has already destroyed the
		// notification.
		if( this.mCurrentNoti == null )
			return;
		
		TweenPosition tweenPosition = TweenPosition.Begin(mCurrentNoti, 0.3f, vecNotiShowPosition);
		tweenPosition.from			= vecNotiStartPosition;
		tweenPosition.method		= UITweener.Method.EaseInOut;
		tweenPosition.delay			= 0;
		tweenPosition.ignoreTimeScale = true;
		tweenPosition.eventReceiver = this.gameObject;
		tweenPosition.callWhenFinished = "NotiTweenPosition1";
	}

	/// <summary>
	/// Holds the notification for a 2.0 second delay, then slides it out over 0.3 seconds. With the
	/// entry tween, a notification lives about 0.3 + 2.0 + 0.3 = 2.6 seconds before
	/// NotiTweenPositionEnd.
	/// </summary>
	void NotiTweenPosition1()
	{
		if( this.mCurrentNoti == null )
			return;
		
		TweenPosition tweenPosition = TweenPosition.Begin(mCurrentNoti, 0.3f, vecNotiEndPosition);
		tweenPosition.from          = vecNotiShowPosition;
		tweenPosition.method        = UITweener.Method.EaseInOut;
		tweenPosition.delay         = 2.0f;
		tweenPosition.ignoreTimeScale = true;
		tweenPosition.eventReceiver = this.gameObject;
		tweenPosition.callWhenFinished = "NotiTweenPositionEnd";
	}

	/// <summary>
	/// Target of the final tween callback; delegates to CloseNoti.
	/// </summary>
	void NotiTweenPositionEnd()
	{
		this.CloseNoti();
	}


	/// <summary>
	/// Button target for shop offers in warning popups. It closes the current popup first, which
	/// may replay a queued one, and records the product type. It then asks the main scene manager
	/// to open the shop, or failing that the PVP result manager. Only this method and GoToShopForBP
	/// have the PVP fallback.
	/// </summary>
	public void GoToShopForCPP()
	{
		CloseMessage();
		P3GlobalDatas.currShopProductType = eShopProductType.CPP;
		if( P3GlobalDatas.scriptMainSceneMgr )
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop",   SendMessageOptions.DontRequireReceiver);
		else if( P3GlobalDatas.scriptPanelPVPResultMgr )
			P3GlobalDatas.scriptPanelPVPResultMgr.SendMessage("OnClicked_ShopCPP",   SendMessageOptions.DontRequireReceiver);
	}
	public void GoToShopForBP()
	{
		CloseMessage();
		P3GlobalDatas.currShopProductType = eShopProductType.BP;
		if( P3GlobalDatas.scriptMainSceneMgr )
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop",  SendMessageOptions.DontRequireReceiver);
		else if( P3GlobalDatas.scriptPanelPVPResultMgr )
			P3GlobalDatas.scriptPanelPVPResultMgr.SendMessage("OnClicked_ShopBP",   SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Without a main scene manager, only the popup closes and the product type is recorded. That
	/// is why the DP, gold, jewel and ticket warnings offer this kind of button only when
	/// scriptMainSceneMgr is set.
	/// </summary>
	public void GoToShopForDP()
	{
		CloseMessage();
		P3GlobalDatas.currShopProductType = eShopProductType.DP;
		if( P3GlobalDatas.scriptMainSceneMgr )
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop",   SendMessageOptions.DontRequireReceiver);
	}
	public void GoToShopForGold()
	{
		CloseMessage();
		P3GlobalDatas.currShopProductType = eShopProductType.Gold;
		if( P3GlobalDatas.scriptMainSceneMgr )
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop",   SendMessageOptions.DontRequireReceiver);
	}
	public void GoToShopForJewel()
	{
		CloseMessage();
		P3GlobalDatas.currShopProductType = eShopProductType.Jewel;
		if( P3GlobalDatas.scriptMainSceneMgr )
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop",   SendMessageOptions.DontRequireReceiver);
	}
	public void GoToShopForSimulationKey()
	{
		CloseMessage();
		P3GlobalDatas.currShopProductType = eShopProductType.SimulationKey;
		if( P3GlobalDatas.scriptMainSceneMgr )
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop",   SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Closes the open modal and advances the queue. If the window's text is still typing, it
	/// completes the text, leaves the window open and returns false, so the next call closes it.
	/// Otherwise it frees the lock, retires the window, resumes the skip timer of the current
	/// scene's battle reward screen, replays the oldest queued item and returns true. The lock is
	/// cleared before the replay so the replayed Show* opens instead of queueing again.
	/// </summary>
	public bool CloseMessage()
	{
		if ((this.mCurrentWindowTextEnd == true) || (this.mCurrentTypewriterEffect != null && this.mCurrentTypewriterEffect.isTextEnd == true))
		{
			this.mLocked = false;
			this.ClearCurrentWindow();

			// Dungeon, event dungeon and super boss results each have their own reward screen.
			// Only the first matching branch runs, and each is skipped when its battle object is
			// null.
			if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon && P3GlobalBattleDatas._puzzlelogic != null)
			{
				UIBattleRewardMgr uibattlerewardmgr;
				uibattlerewardmgr = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
				if (uibattlerewardmgr != null)
				{
					uibattlerewardmgr.SkipTimerPause(false);
				}
			}
			else if (P3GlobalDatas.IsEventBattleDungeon()==true && P3GlobalBattleDatas._puzzlelogic!=null)
			{
				UIBattleRewardMgr uibattlerewardmgr;
				uibattlerewardmgr = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
				if (uibattlerewardmgr != null) {
					uibattlerewardmgr.SkipTimerPause(false);
				}

			}
			else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss && P3GlobalBattleDatas._superbossbase != null)
			{
				UIBattleSuperBossResultMgr uibattlesuperbossresultmgr;
				uibattlesuperbossresultmgr = P3GlobalBattleDatas._superbossbase.ui_super_boss_result;
				if (uibattlesuperbossresultmgr != null)
				{
					uibattlesuperbossresultmgr.SkipTimerPause(false);
				}				
			}
			

			// Worked case: queue [msgOk A, msgOkCancel B, msgOk C]. The first close shows A and
			// leaves [B, C]. The second shows B and then clears the queue, so C is never shown.
			if (this.arrayMsgQueue.Count > 0 )
			{
				sMsgItem msgItem = (sMsgItem)this.arrayMsgQueue[0];
				this.arrayMsgQueue.RemoveAt(0);

				switch (msgItem.msgType)
				{
				// Confirmation kinds clear every item still waiting, so requests queued behind a
				// question are dropped rather than shown after its answer.
				case eMsgType.msgOkCancel:
					this.ShowMessage(msgItem.strTitle, msgItem.strMessage, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);

					this.arrayMsgQueue.Clear();

					return true;

				case eMsgType.msgItemOkCancel:
					// (string strTitle, string strMessage, P3Item item, eShopMode shopMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowItemMessage(msgItem.strTitle, msgItem.strMessage, msgItem.item, msgItem.shopMode, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);

					this.arrayMsgQueue.Clear();

					return true;

				case eMsgType.msgItemStackOkCancel:
					// (string strTitle, P3Item item, eShopMode shopMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowItemStackMessage(msgItem.strTitle, msgItem.item, msgItem.shopMode, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);

					this.arrayMsgQueue.Clear();

					return true;

				// Plain OK kinds keep the rest of the queue for later closes.
				case eMsgType.msgOk:
					this.ShowMessage(msgItem.strTitle, msgItem.strMessage, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;
				case eMsgType.msgItemOk:
					// (string strTitle, string strMessage, P3Item item, eShopMode shopMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowItemMessage(msgItem.strTitle, msgItem.strMessage, msgItem.item, msgItem.shopMode, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;
				case eMsgType.msgItemStackOk:
					// (string strTitle, P3Item item, eShopMode shopMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowItemStackMessage(msgItem.strTitle, msgItem.item, msgItem.shopMode, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				// The forge replay passes targetFuncOkByGold and targetFuncClose, the only
				// functions stored for this type.
				case eMsgType.msgItemForgeOkCancel:
					this.ShowItemForgeMessage(msgItem.forgeMode, msgItem.item, msgItem.iForgeTableIndex, msgItem.iMaterialItemIndex, msgItem.targetObject, msgItem.targetFuncOkByGold, msgItem.targetFuncClose);
					break;
				case eMsgType.msgItemForgeCompleteOk:
					// (eForgeMode forgeMode, P3Item item, bool bForgeComplete, GameObject targetObject, string targetFuncClose)
					this.ShowItemForgeCompleteMessage(msgItem.forgeMode, msgItem.item, msgItem.bForgeComplete, msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgItemEnchantOkCancel:
					// (P3Item item, P3Item materialItem, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowItemEnchantMessage(msgItem.item, msgItem.materialItem, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				case eMsgType.msgItemEnchantCompleteOk:
					// (P3Item item, bool bSuccess, GameObject targetObject, string targetFuncClose)
					this.ShowItemEnchantCompleteMessage(msgItem.item, msgItem.bSucc, msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgHeroLevelUpOkCancel:
					this.ShowHeroLevelUpMessage(msgItem.character, msgItem.isRetryHeroLevelUp, msgItem.isUseCashForRetryHeroLevelUp,
												msgItem.targetObject, msgItem.targetFuncOkByCash, msgItem.targetFuncOkByGold, msgItem.targetFuncClose);
					break;

				case eMsgType.msgUserLevelOk:
					this.ShowUserLevelUpMessage(msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgMobInfoOk:
					this.ShowMobInfoMessage(msgItem.iMonsterIndex, msgItem.iMonsterGrade, msgItem.iMonsterLevel,
											msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgSummonSuperBossOkCancel:
					// (P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowSummonSuperBossMessage(msgItem.superBoss, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				case eMsgType.msgWantedMonOkCancel:
					// (P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
					this.ShowWantedMonMessage(msgItem.superBoss, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				case eMsgType.msgQuestRewardOkCancel:
					this.ShowQuestRewardMessage(msgItem.quest, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				// Replays go through ShowQuestDialogue, whose type makes the next close destroy
				// the window at once instead of shrinking it.
				case eMsgType.msgQuestDialogueOk:
					this.ShowQuestDialogue(msgItem.quest, msgItem.targetObject, msgItem.targetFuncOk);
					break;

				case eMsgType.msgAchievementRewardOkCancel:
					this.ShowAchievementRewardMessage(msgItem.achievement, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				// Both floor mission kinds share one type; a non-null eventFloorMission picks the
				// event variant.
				case eMsgType.msgFloorMissionRewardOkCancel:
					if (msgItem.eventFloorMission != null)
						this.ShowEventFloorMissionRewardMessage(msgItem.eventFloorMission, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					else
						this.ShowFloorMissionRewardMessage(msgItem.floorClearMission, msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				case eMsgType.msgHeroMaxLevelRewardClose:
					this.ShowHeroMaxLevelRewardMessage(msgItem.character, msgItem.bFirstMaxLevel, msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgHeroEvoResultClose:
					this.ShowHeroEvoResultMessage(msgItem.strTitle, msgItem.strMessage, msgItem.iGainCP, msgItem.bCPMaxLimit,
												  msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgPVPMatchingStartCancel:
					this.ShowPVPMatchingStart(msgItem.targetObject, msgItem.targetFuncCancel);
					break;
				case eMsgType.msgPVPResultClose:
					this.ShowPVPResult(msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;

				case eMsgType.msgPVPPromotionClose:
					this.ShowPVPPromotion(msgItem.isUp, msgItem.targetObject, msgItem.targetFuncClose);
					break;

				case eMsgType.msgHeroEnchantOk:
					this.ShowHeroEnchant(msgItem.bSucc, msgItem.sourceCharacter, msgItem.iHeroEnchantStoneGrade, 
					                              msgItem.targetObject, msgItem.targetFuncClose);
                   break;

				case eMsgType.msgHeroEvoOk:
					this.ShowHeroEvolution(msgItem.bSucc, msgItem.sourceCharacter, msgItem.dicSelect, msgItem.resultCharacter,
					                              msgItem.targetObject, msgItem.targetFuncClose);
                   break;

				// Both skill kinds share one replay; ShowSkillMessage works out OK or OK/cancel
				// again from whether targetFuncCancel is null.
				case eMsgType.msgSkillOk:
				case eMsgType.msgSkillOkCancel:
					// (string strTitle, string strMessage, P3Skill skill, GameObject targetObject, string targetFuncOk, string targetFuncCancel, bool isLearnSkill)
					this.ShowSkillMessage(msgItem.strTitle, msgItem.strMessage, msgItem.skill, msgItem.targetObject, 
					                      msgItem.targetFuncOk, msgItem.targetFuncCancel, msgItem.isLearnSkill);
					break;

				case eMsgType.msgSimpleMessage:
					this.ShowSimpleMessage(msgItem.strMessage);
                    break;

				case eMsgType.msgDevilCastleRewardOkCancel:
					this.ShowCastleRewardMessage(msgItem.castleReward, msgItem.targetObject, msgItem.targetFuncClose);
					break;
				case eMsgType.msgDevilCastleLevelUpOkCancel:
					this.ShowCastleLevelMessage(msgItem.targetObject, msgItem.targetFuncOk, msgItem.targetFuncCancel);
					break;
				case eMsgType.msgSimpleImage:
					this.ShowSimpleImage(msgItem.strMessage);
					break;
				case eMsgType.msgCheckAge:
					this.ShowCheckAgeMessage(msgItem.targetObject, msgItem.targetFuncA, msgItem.targetFuncB, msgItem.targetFuncC, msgItem.targetFuncCancel);
					break;

				// An item with no handled type is logged and skipped. The nested call passes the
				// text-end gate, since ClearCurrentWindow set it true, repeats the battle timer
				// step and moves on to the next item. With an empty queue it disables the touch
				// collider.
				case eMsgType.msgNone :
				default :
					Debug.Log("CloseMessage default!!");
					this.CloseMessage();
					break;
				}
			}
			else
			{
				// Taps are captured only while something is shown; the collider goes off once the
				// queue is empty.
				this.touchCollider.enabled = false;
			}
			
			// Re-arms OnClick after each close, including nested ones.
			this.mCanFastTouch = true;
		}
		else
		{
			// With a typewriter present, the text jumps to its end and the flag is set, so the
			// next call passes the gate. Without one, this call changes nothing except re-arming
			// OnClick.
			if (this.mCurrentTypewriterEffect != null)
			{
				this.mCurrentTypewriterEffect.SetTextEnd();
				this.mCurrentWindowTextEnd = true;
			}
			this.mCanFastTouch = true;

			return false;
		}

		return true;
	}

	
	/// <summary>
	/// Title-less OK-only dialog: targetFuncClose serves as the OK method and cancel is null.
	/// </summary>
	public void ShowMessage(string strMessage, GameObject targetObject, string targetFuncClose)
	{
		this.ShowMessage(string.Empty, strMessage, targetObject, targetFuncClose, null, Vector3.zero);
	}

	/// <summary>
	/// Title-less OK/cancel dialog. The GameObject's position among the string arguments is what
	/// tells this overload apart from the titled OK-only one below.
	/// </summary>
	public void ShowMessage(string strMessage, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		this.ShowMessage(string.Empty, strMessage, targetObject, targetFuncOk, targetFuncCancel, Vector3.zero);
	}

	public void ShowMessage(string strTitle, string strMessage, GameObject targetObject, string targetFuncClose)
	{
		this.ShowMessage(strTitle, strMessage, targetObject, targetFuncClose, null, Vector3.zero);
	}

	public void ShowMessage(string strTitle, string strMessage, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		this.ShowMessage(strTitle, strMessage, targetObject, targetFuncOk, targetFuncCancel, Vector3.zero);
	}

	/// <summary>
	/// Opens or queues the generic text dialog. A null targetFuncCancel makes it OK-only; otherwise
	/// the cancel method also becomes the tap-to-close method. localPosition is applied only when
	/// it is not Vector3.zero, so zero means keep the prefab's own position. This is the only Show*
	/// here that calls PanelBorderMgr.BlockInput(false).
	/// </summary>
	public void ShowMessage(string strTitle, string strMessage, GameObject targetObject, string targetFuncOk, string targetFuncCancel, Vector3 localPosition)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			// OK-only versus OK/cancel is decided from the cancel method alone. That choice
			// controls whether CloseMessage clears the queue after replaying this item.
			msgItem.msgType			= (targetFuncCancel == null) ? eMsgType.msgOk : eMsgType.msgOkCancel;
			msgItem.strTitle		= strTitle;
			msgItem.strMessage		= strMessage;
			msgItem.targetObject	= targetObject;
			msgItem.targetFuncOk	= targetFuncOk;
			msgItem.targetFuncCancel= targetFuncCancel;
			msgItem.position		= localPosition;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgOkCancel;
			this.mLastTargetObject = targetObject;
			// For a dialog with both buttons, a tap outside is routed to the cancel method; for
			// OK-only, it goes to OK.
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;

			GameObject prefSystemMessage = Resources.Load("System/prefSystemMessage") as GameObject;
			// The window keeps the prefab's stored local position and scale under this manager.
			this.mCurrentWindow = Util.AddPrefabsObject(prefSystemMessage, this.gameObject.transform, prefSystemMessage.transform.localPosition, prefSystemMessage.transform.localScale);
			prefSystemMessage = null;

			SystemMsgRef	sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();
			
			if (localPosition != Vector3.zero)
				this.mCurrentWindow.transform.localPosition = localPosition;
			
			sysRef.labelTitle.GetComponent<UILabel>().text  = strTitle;
			// The shared prefab holds layouts for several kinds. This kind uses only the
			// full-width label and the button group and hides the rest.
			sysRef.labelMessage_Right.gameObject.SetActive(false);
			sysRef.labelMessage_Full.text					= strMessage;
			sysRef.groupItem.SetActive(false);
			sysRef.groupItemStack.SetActive(false);
			sysRef.groupButtons.SetActive(true);
			sysRef.groupButtons.GetComponent<SystemMsgButtonMgr>().Init(this.mLastTargetObject, targetFuncOk, targetFuncCancel, null);
			sysRef.goNofi.SetActive(false);
			
			this.Animation_CurrWindowOpen();
			PanelBorderMgr.Instance.BlockInput(false);
		}
	}

	/// <summary>
	/// Replaces the text of the open generic dialog in place. Does nothing when no window is open
	/// or the window lacks SystemMsgRef.
	/// </summary>
	public void UpdateMessage(string strMessage)
	{
		if (this.mCurrentWindow == null)
			return;
		SystemMsgRef sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();
		if (sysRef == null)
			return;
		sysRef.labelMessage_Full.text = strMessage;
	}

	/// <summary>
	/// Relabels the close button of the open generic dialog. Each missing piece along the way makes
	/// it do nothing.
	/// </summary>
	public void UpdateCloseButtonMessage(string strButtonMessage)
	{
		if (this.mCurrentWindow == null)
			return;
		SystemMsgRef sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();
		if (sysRef == null)
			return;
		SystemMsgButtonMgr btnMgr = sysRef.groupButtons.GetComponent<SystemMsgButtonMgr>();
		if (btnMgr == null)
			return;

		btnMgr.buttonClose.GetComponentInChildren<UILabel>().text = strButtonMessage;
	}

	/// <summary>
	/// The overloads below fill in an empty title, a null cancel method or eShopMode._None, and all
	/// end in the seven-argument version.
	/// </summary>
	public void ShowItemMessage(string strMessage, P3Item item, GameObject targetObject, string targetFuncClose)
	{
		this.ShowItemMessage(string.Empty, strMessage, item, targetObject, targetFuncClose, null);
	}

	public void ShowItemMessage(string strMessage, P3Item item, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		this.ShowItemMessage(string.Empty, strMessage, item, targetObject, targetFuncOk, targetFuncCancel);
	}

	public void ShowItemMessage(string strTitle, string strMessage, P3Item item, GameObject targetObject, string targetFuncClose)
	{
		this.ShowItemMessage(strTitle, strMessage, item, targetObject, targetFuncClose, null);
	}

	public void ShowItemMessage(string strTitle, string strMessage, P3Item item, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		this.ShowItemMessage(strTitle, strMessage, item, eShopMode._None, targetObject, targetFuncOk, targetFuncCancel);
	}

	/// <summary>
	/// Shows an item dialog in the shared message prefab. The title is the item's full name
	/// followed by strTitle, and the right-hand label holds the item comment, a blank line and
	/// strMessage beside the item group. Tap-to-close follows the same cancel-else-OK rule as
	/// ShowMessage.
	/// </summary>
	public void ShowItemMessage(string strTitle, string strMessage, P3Item item, eShopMode shopMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType			= (targetFuncCancel == null) ? eMsgType.msgItemOk : eMsgType.msgItemOkCancel;
			msgItem.strTitle		= strTitle;
			msgItem.strMessage		= strMessage;
			msgItem.item			= item;
			msgItem.shopMode        = shopMode;
			msgItem.targetObject	= targetObject;
			msgItem.targetFuncOk	= targetFuncOk;
			msgItem.targetFuncCancel= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;

			GameObject prefSystemMessage = Resources.Load("System/prefSystemMessage") as GameObject;
			this.mCurrentWindow = Util.AddPrefabsObject(prefSystemMessage, this.gameObject.transform, prefSystemMessage.transform.localPosition, prefSystemMessage.transform.localScale);
			prefSystemMessage = null;

			SystemMsgRef	sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();
			
			sysRef.labelTitle.GetComponent<UILabel>().text  = string.Format("{0} {1}", Util.GetItemFullName(item), strTitle);
			sysRef.labelMessage_Full.gameObject.SetActive(false);
			sysRef.labelMessage_Right.GetComponent<UILabel>().text  = string.Format("{0}\n\n{1}", Util.GetItemComment(item), strMessage);
			
			// Pads the right label with newlines until it reports a height of at least 196, so
			// short texts still fill the space next to the item. For example, a label 150 high
			// gains lines until it reaches 196.
			while (sysRef.labelMessage_Right.height < 196)
			{
				sysRef.labelMessage_Right.text += "\n";
			}
			
			sysRef.groupItem.SetActive(true);
			sysRef.groupItem.GetComponent<SystemMsgItemMgr>().Init(shopMode, item);
			sysRef.groupItemStack.SetActive(false);
			sysRef.groupButtons.SetActive(true);
			sysRef.groupButtons.GetComponent<SystemMsgButtonMgr>().Init(this.mLastTargetObject, targetFuncOk, targetFuncCancel, item);
			sysRef.goNofi.SetActive(false);
			this.Animation_CurrWindowOpen();
		}
	}


	/// <summary>
	/// Shows a stack dialog built on a new P3Item set from the item's index and enchant level with
	/// 1 as its third value. That new item, not the caller's, goes to the item, stack and button
	/// managers. strMessage is not taken, and the close method is null, so OnClick and
	/// CloseCurrentWindow have nothing to send for this window.
	/// </summary>
	public void ShowItemStackMessage(string strTitle, P3Item item, eShopMode shopMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType			= (targetFuncCancel == null) ? eMsgType.msgItemStackOk : eMsgType.msgItemStackOkCancel;
			msgItem.strTitle		= strTitle;
			msgItem.item			= item;
			msgItem.shopMode        = shopMode;
			msgItem.targetObject	= targetObject;
			msgItem.targetFuncOk	= targetFuncOk;
			msgItem.targetFuncCancel= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = null;

			GameObject prefSystemMessage = Resources.Load("System/prefSystemMessage") as GameObject;
			this.mCurrentWindow = Util.AddPrefabsObject(prefSystemMessage, this.gameObject.transform, prefSystemMessage.transform.localPosition, prefSystemMessage.transform.localScale);
			prefSystemMessage = null;

			SystemMsgRef	sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();
			
			P3Item subItem = new P3Item();
			subItem.Set(item.iIndex, item.iEnchantLevel, 1);
			sysRef.labelTitle.GetComponent<UILabel>().text  = string.Format("{0} {1}", Util.GetItemFullName(item), strTitle);
			sysRef.labelMessage_Full.gameObject.SetActive(false);
			sysRef.labelMessage_Right.gameObject.SetActive(false);
			sysRef.groupItem.SetActive(true);
			sysRef.groupItem.GetComponent<SystemMsgItemMgr>().Init(shopMode, subItem);
			sysRef.groupItemStack.SetActive(true);
			sysRef.groupItemStack.GetComponent<SystemMsgItemStackMgr>().Init(shopMode, subItem);
			sysRef.groupButtons.SetActive(true);
			sysRef.groupButtons.GetComponent<SystemMsgButtonMgr>().Init(this.mLastTargetObject, targetFuncOk, targetFuncCancel, subItem);
			sysRef.goNofi.SetActive(false);
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Shows a skill dialog with the skill's name before strTitle. A learned skill shows its effect
	/// string and a localized note in brackets; any other skill shows its comment and enchant info.
	/// A skill icon prefab is added under groupSkill, and unlike the item variants, the window type
	/// keeps the real OK or OK/cancel kind.
	/// </summary>
	public void ShowSkillMessage(string strTitle, string strMessage, P3Skill skill, GameObject targetObject, string targetFuncOk, string targetFuncCancel, bool isLearnSkill = false)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType			= (targetFuncCancel == null) ? eMsgType.msgSkillOk : eMsgType.msgSkillOkCancel;
			msgItem.strTitle		= strTitle;
			msgItem.strMessage		= strMessage;
			msgItem.skill			= skill;
			msgItem.targetObject	= targetObject;
			msgItem.targetFuncOk	= targetFuncOk;
			msgItem.targetFuncCancel= targetFuncCancel;
			msgItem.isLearnSkill	= isLearnSkill;

			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = (targetFuncCancel == null) ? eMsgType.msgSkillOk : eMsgType.msgSkillOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;

			GameObject prefSystemMessage = Resources.Load("System/prefSystemMessage") as GameObject;
			this.mCurrentWindow = Util.AddPrefabsObject(prefSystemMessage, this.gameObject.transform, prefSystemMessage.transform.localPosition, prefSystemMessage.transform.localScale);
			prefSystemMessage = null;

			SystemMsgRef	sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();

			sysRef.labelTitle.GetComponent<UILabel>().text  = string.Format("{0} {1}", skill.GetSkillName(true), strTitle);
			sysRef.labelMessage_Full.gameObject.SetActive(false);
			if (isLearnSkill == true)
			{
				sysRef.labelMessage_Right.GetComponent<UILabel>().text  = string.Format("{0}\n\n({1})\n\n{2}", skill.GetSkillEffectString(), Util.NSL("전수받은 스킬입니다", ""), strMessage);
			}
			else
			{
				sysRef.labelMessage_Right.GetComponent<UILabel>().text  = string.Format("{0}\n{1}\n\n{2}", skill.GetComment(), skill.GetSkillEnchantInfo(false), strMessage);
			}
			sysRef.groupItem.SetActive(false);
			sysRef.groupItemStack.SetActive(false);
			sysRef.groupSkill.SetActive(true);
			Util.AddPrefabsObject("UI/prefSkillIcon", sysRef.groupSkill.transform).GetComponent<UISkillIconMgr>().Init(0, skill, false);
			sysRef.groupButtons.SetActive(true);
			sysRef.groupButtons.GetComponent<SystemMsgButtonMgr>().Init(this.mLastTargetObject, targetFuncOk, targetFuncCancel, skill);
			sysRef.goNofi.SetActive(false);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Forge and the following specialized windows each load their own prefab and hand every
	/// argument to that prefab manager's Init, which wires the buttons. This class only keeps the
	/// lock, the close target and the open animation.
	/// </summary>
	public void ShowItemForgeMessage(eForgeMode forgeMode, P3Item item, int iForgeTableIndex, int iMaterialItemIndex, GameObject targetObject, string targetFuncOkByGold, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgItemForgeOkCancel;
			msgItem.item				= item;
			msgItem.forgeMode			= forgeMode;
			msgItem.iForgeTableIndex	= iForgeTableIndex;
			msgItem.iMaterialItemIndex	= iMaterialItemIndex;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOkByGold	= targetFuncOkByGold;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgItemForgeOkCancel;
			this.mLastTargetObject = targetObject;
			// The gold-confirm method is not a close target; only targetFuncClose is.
			this.mLastTargetFuncClose = targetFuncClose;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessageItemForge", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgItemForgeMgr>().Init(forgeMode, item, iForgeTableIndex, iMaterialItemIndex, targetObject, targetFuncOkByGold, targetFuncClose);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Forge completion passes only a close method, used both by the window and by taps outside.
	/// </summary>
	public void ShowItemForgeCompleteMessage(eForgeMode forgeMode, P3Item item, bool bForgeComplete, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgItemForgeCompleteOk;
			msgItem.item				= item;
			msgItem.forgeMode			= forgeMode;
			msgItem.bForgeComplete		= bForgeComplete;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgItemForgeCompleteOk;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessageItemForgeComplete", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgItemForgeCompleteMgr>().Init(forgeMode, item, bForgeComplete, targetObject, targetFuncClose);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The enchant window receives OK and cancel; taps outside go to cancel when one is given,
	/// otherwise to OK.
	/// </summary>
	public void ShowItemEnchantMessage(P3Item item, P3Item materialItem, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgItemEnchantOkCancel;
			msgItem.item				= item;
			msgItem.materialItem		= materialItem;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOk		= targetFuncOk;
			msgItem.targetFuncCancel	= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgItemEnchantOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgItemEnchant", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgItemEnchantMgr>().Init(item, materialItem, targetObject, targetFuncOk, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Completion window with the success flag; its only callback is targetFuncClose.
	/// </summary>
	public void ShowItemEnchantCompleteMessage(P3Item item, bool bSuccess, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgItemEnchantCompleteOk;
			msgItem.item				= item;
			msgItem.bSucc				= bSuccess;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgItemEnchantCompleteOk;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgItemEnchantComplete", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgItemEnchantCompleteMgr>().Init(item, bSuccess, targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The cash and gold methods go only to the level-up window; taps outside use targetFuncClose.
	/// </summary>
	public void ShowHeroLevelUpMessage(P3Character character, bool isRetryHeroLevelUp, bool isUseCashForRetryHeroLevelUp,
									   GameObject targetObject, string targetFuncOkByCash, string targetFuncOkByGold, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType							= eMsgType.msgHeroLevelUpOkCancel;
			msgItem.character						= character;
			msgItem.isRetryHeroLevelUp				= isRetryHeroLevelUp;
			msgItem.isUseCashForRetryHeroLevelUp	= isUseCashForRetryHeroLevelUp;
			
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOkByCash	= targetFuncOkByCash;
			msgItem.targetFuncOkByGold	= targetFuncOkByGold;
			msgItem.targetFuncClose		= targetFuncClose;

			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgHeroLevelUpOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessageHeroLevelUp", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgHeroLevelUpMgr>().Init(character, isRetryHeroLevelUp, isUseCashForRetryHeroLevelUp,
																			 targetObject, targetFuncOkByCash, targetFuncOkByGold, targetFuncClose);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The window gets only the receiver and the close method, which also serves taps outside.
	/// </summary>
	public void ShowUserLevelUpMessage(GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgUserLevelOk;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgUserLevelOk;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessageUserLevelUp", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgUserLevelUpMgr>().Init(targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Monster index, grade and level are forwarded unchanged to SystemMsgMobInfoMgr, and only
	/// targetFuncClose is a callback.
	/// </summary>
	public void ShowMobInfoMessage(int iMonsterIndex, int iMonsterGrade, int iMonsterLevel, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType             = eMsgType.msgMobInfoOk;
			msgItem.iMonsterIndex       = iMonsterIndex;
			msgItem.iMonsterGrade       = iMonsterGrade;
			msgItem.iMonsterLevel       = iMonsterLevel;
			msgItem.targetObject        = targetObject;
			msgItem.targetFuncClose     = targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled  = true;
			this.mLastMgsType           = eMsgType.msgMobInfoOk;
			this.mLastTargetObject      = targetObject;
			this.mLastTargetFuncClose   = targetFuncClose;

            this.mCurrentWindow         = Util.AddPrefabsObject("System/prefSystemMessageMobInfo", this.gameObject.transform);

            this.mCurrentWindow.GetComponent<SystemMsgMobInfoMgr>().Init(iMonsterIndex, iMonsterGrade, iMonsterLevel, targetObject, targetFuncClose);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The summon and wanted-monster windows take the same P3SuperBoss argument but use different
	/// prefabs and managers.
	/// </summary>
	public void ShowSummonSuperBossMessage(P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgSummonSuperBossOkCancel;
			msgItem.superBoss			= superBoss;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOk		= targetFuncOk;
			msgItem.targetFuncCancel	= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgSummonSuperBossOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessageSummonSuperBoss", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgSummonSuperBossMgr>().Init(superBoss, targetObject, targetFuncOk, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	public void ShowWantedMonMessage(P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType             = eMsgType.msgWantedMonOkCancel;
			msgItem.superBoss           = superBoss;
			msgItem.targetObject        = targetObject;
			msgItem.targetFuncOk        = targetFuncOk;
			msgItem.targetFuncCancel    = targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked                = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled  = true;
			this.mLastMgsType           = eMsgType.msgWantedMonOkCancel;
			this.mLastTargetObject      = targetObject;
			this.mLastTargetFuncClose   = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;
			
			this.mCurrentWindow         = Util.AddPrefabsObject("System/prefSystemMsgWantedMon", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgWantedMonMgr>().Init(superBoss, targetObject, targetFuncOk, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	public void ShowQuestRewardMessage(P3Quest quest, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgQuestRewardOkCancel;
			msgItem.quest				= quest;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOk		= targetFuncOk;
			msgItem.targetFuncCancel	= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgQuestRewardOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgQuestReward", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgQuestRewardMgr>().Init(quest, targetObject, targetFuncOk, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Reuses the quest reward prefab; SystemMsgQuestRewardMgr.Init is chosen by argument type,
	/// here an achievement.
	/// </summary>
	public void ShowAchievementRewardMessage(P3Achievement achievement, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgAchievementRewardOkCancel;
			msgItem.achievement = achievement;
			msgItem.targetObject = targetObject;
			msgItem.targetFuncOk = targetFuncOk;
			msgItem.targetFuncCancel = targetFuncCancel;

			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgAchievementRewardOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgQuestReward", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgQuestRewardMgr>().Init(achievement, targetObject, targetFuncOk, targetFuncCancel);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Queues under msgFloorMissionRewardOkCancel but stores the mission in eventFloorMission.
	/// CloseMessage replays that type through this method when eventFloorMission is set.
	/// </summary>
	public void ShowEventFloorMissionRewardMessage(P3EventFloorClearMission floorClearMission, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgFloorMissionRewardOkCancel;
			msgItem.eventFloorMission = floorClearMission;
			msgItem.targetObject = targetObject;
			msgItem.targetFuncOk = targetFuncOk;
			msgItem.targetFuncCancel = targetFuncCancel;

			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgFloorMissionRewardOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgQuestReward", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgQuestRewardMgr>().Init(floorClearMission, targetObject, targetFuncOk, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Non-event floor missions use the same prefab and message type as the event variant but store
	/// the mission in floorClearMission.
	/// </summary>
	public void ShowFloorMissionRewardMessage(P3FloorClearMission floorClearMission, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgFloorMissionRewardOkCancel;
			msgItem.floorClearMission = floorClearMission;
			msgItem.targetObject = targetObject;
			msgItem.targetFuncOk = targetFuncOk;
			msgItem.targetFuncCancel = targetFuncCancel;

			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgFloorMissionRewardOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgQuestReward", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgQuestRewardMgr>().Init(floorClearMission, targetObject, targetFuncOk, targetFuncCancel);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The castle level window gets no Init call. These arguments serve only as queue data and as
	/// the tap-to-close target.
	/// </summary>
	public void ShowCastleLevelMessage(GameObject targetObject, string targetFuncOk, string targetFuncCancel = null)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgDevilCastleLevelUpOkCancel;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOk		= targetFuncOk;
			msgItem.targetFuncCancel	= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgDevilCastleLevelUpOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = (targetFuncCancel == null) ? targetFuncOk : targetFuncCancel;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgRecvCastLvUp", this.gameObject.transform);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The reward goes to SystemMsgRecvHarvestResult in its own prefab. The item type carries the
	/// OkCancel name although only a close method is passed.
	/// </summary>
	public void ShowCastleRewardMessage(dralelor.ResDevilCastleReward castleReward, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgDevilCastleRewardOkCancel;
			msgItem.castleReward		= castleReward;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgDevilCastleRewardOkCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgRecvHarvestResult", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgRecvHarvestResult>().Init(castleReward, targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}
	
	
	/// <summary>
	/// A third use of the quest reward prefab, this time with a character and a first-max-level
	/// flag.
	/// </summary>
	public void ShowHeroMaxLevelRewardMessage(P3Character character, bool bFirstMaxLevel, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgHeroMaxLevelRewardClose;
			msgItem.character			= character;
			msgItem.bFirstMaxLevel		= bFirstMaxLevel;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgHeroMaxLevelRewardClose;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgQuestReward", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgQuestRewardMgr>().Init(character, bFirstMaxLevel, targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}
	
	
	/// <summary>
	/// Queued with title, message, iGainCP and the bCPMaxLimit flag, all forwarded to its window.
	/// </summary>
	public void ShowHeroEvoResultMessage(string strTitle, string strMessage, int iGainCP, bool bCPMaxLimit, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgHeroEvoResultClose;
			msgItem.strTitle			= strTitle;
			msgItem.strMessage			= strMessage;
			msgItem.iGainCP				= iGainCP;
			msgItem.bCPMaxLimit			= bCPMaxLimit;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgHeroEvoResultClose;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgHeroEvoResult", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgHeroEvoResultMgr>().Init(strTitle, strMessage, iGainCP, bCPMaxLimit, targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Quest dialogues use their OK method as the close target. They open without the pop-in tween
	/// and are destroyed without the shrink when retired.
	/// </summary>
	public void ShowQuestDialogue(P3Quest quest, GameObject targetObject, string targetFuncOk)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				    = eMsgType.msgQuestDialogueOk;
			msgItem.quest				    = quest;
			msgItem.targetObject		    = targetObject;
			msgItem.targetFuncOk		    = targetFuncOk;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgQuestDialogueOk;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncOk;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemQuestDialogue", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemQuestDialogueMgr>().Init(quest, targetObject, targetFuncOk);

			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// The matching window has only a cancel method, which is also the tap-to-close target.
	/// </summary>
	public void ShowPVPMatchingStart(GameObject targetObject, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgPVPMatchingStartCancel;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncCancel	= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgPVPMatchingStartCancel;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncCancel;


			this.mCurrentWindow         = Util.AddPrefabsObject("System/prefSystemMessagePVPMatching", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgPVPMatchingMgr>().Init(targetObject, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Retry is stored in the OK slot and exit in the cancel slot of the queued item; exit is also
	/// the tap-to-close target.
	/// </summary>
	public void ShowPVPResult(GameObject targetObject, string targetFuncPVPRetry, string targetFuncExit)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgPVPResultClose;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncOk		= targetFuncPVPRetry;
			msgItem.targetFuncCancel	= targetFuncExit;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgPVPResultClose;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncExit;

			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessagePVPResult", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgPVPResultMgr>().Init(targetObject, targetFuncPVPRetry, targetFuncExit);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// isUp is forwarded unchanged; the window's close method is its only callback.
	/// </summary>
	public void ShowPVPPromotion(bool isUp, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgPVPPromotionClose;
			msgItem.isUp				= isUp;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncClose		= targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgPVPPromotionClose;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;
		
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMessagePVPPromotion", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgPVPPromotionMgr>().Init(isUp, targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Three choice methods and a cancel method go to the age check window; only cancel becomes the
	/// close target.
	/// </summary>
	public void ShowCheckAgeMessage(GameObject targetObject, string targetFuncA, string targetFuncB, string targetFuncC, string targetFuncCancel)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType				= eMsgType.msgCheckAge;
			msgItem.targetObject		= targetObject;
			msgItem.targetFuncA			= targetFuncA;
			msgItem.targetFuncB			= targetFuncB;
			msgItem.targetFuncC			= targetFuncC;
			msgItem.targetFuncCancel	= targetFuncCancel;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgCheckAge;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncCancel;
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgCheckAge", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgCheckAgeMgr>().Init(targetObject, targetFuncA, targetFuncB, targetFuncC, targetFuncCancel);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Hero enchant and evolution results carry bSucc and the source character, and their close
	/// method is the only callback.
	/// </summary>
	public void ShowHeroEnchant(bool bSucc, P3Character sourceCharacter, int iHeroEnchantStoneGrade, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgHeroEnchantOk;
			msgItem.bSucc   = bSucc;
			msgItem.sourceCharacter = sourceCharacter;
			msgItem.iHeroEnchantStoneGrade	= iHeroEnchantStoneGrade;
			msgItem.targetObject = targetObject;
			msgItem.targetFuncClose = targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgHeroEnchantOk;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgHeroEnchant", this.gameObject.transform);

			this.mCurrentWindow.GetComponent<SystemMsgHeroEnchantMgr>().Init(bSucc, sourceCharacter, iHeroEnchantStoneGrade, 
			                                                                 targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}

	public void ShowHeroEvolution(bool bSucc, P3Character sourceCharacter, Dictionary<long, P3Character> dicSelect, P3Character resultCharacter, GameObject targetObject, string targetFuncClose)
	{
		if (this.mLocked == true)
		{
			sMsgItem msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgHeroEvoOk;
			msgItem.bSucc   = bSucc;
			msgItem.sourceCharacter = sourceCharacter;
            msgItem.dicSelect       = dicSelect;
            msgItem.resultCharacter = resultCharacter;
			msgItem.targetObject    = targetObject;
			msgItem.targetFuncClose = targetFuncClose;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgHeroEvoOk;
			this.mLastTargetObject = targetObject;
			this.mLastTargetFuncClose = targetFuncClose;

			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemMsgHeroEvo", this.gameObject.transform);
			
			this.mCurrentWindow.GetComponent<SystemMsgHeroEvoMgr>().Init(bSucc, sourceCharacter, dicSelect, resultCharacter, 
			                                                             targetObject, targetFuncClose);
			
			this.Animation_CurrWindowOpen();
		}
	}
	
	/// <summary>
	/// Simple message with no vertical offset.
	/// </summary>
	public void ShowSimpleMessage(string strMessage)
	{
		this.ShowSimpleMessage(strMessage, 0);
    }

	/// <summary>
	/// Shows an image window chosen by a number carried as a string, the form sMsgItem.strMessage
	/// can queue. The window and taps outside both call back CloseMessage on this manager.
	/// </summary>
	public void ShowSimpleImage(string str_texture_index)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgSimpleImage;
			msgItem.strMessage = str_texture_index;
			
			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgSimpleImage;
			this.mLastTargetObject = this.gameObject;
			this.mLastTargetFuncClose = "CloseMessage";
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemImage", this.gameObject.transform);
			this.mCurrentWindow.transform.localPosition = new Vector3(0, 0, 0);
			
			SystemImageMgr systemImage = this.mCurrentWindow.GetComponent<SystemImageMgr>();
			int int_index = 0;
			// TryParse sets int_index to 0 on failure, so "abc" gives 0 and "3" gives 3.
			int.TryParse( str_texture_index, out int_index );
			systemImage.Init(int_index, this.gameObject, "CloseMessage");
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Shows a short notice at local y iLocalPositionY that closes itself through CloseMessage. The
	/// background sprite is resized to the label height plus 60, so a 100-high label gives a
	/// 160-high background. The button group's click list is replaced by a single
	/// CloseSimpleMessage delegate, dropping any handlers the prefab carried.
	/// </summary>
	public void ShowSimpleMessage(string strMessage, int iLocalPositionY)
	{
		if (this.mLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType = eMsgType.msgSimpleMessage;
			msgItem.strMessage = strMessage;
            msgItem.iLocalPositionY = iLocalPositionY;

			this.arrayMsgQueue.Add(msgItem);
		}
		else
		{
			this.mLocked = true;
			this.ClearCurrentWindow();
			this.touchCollider.enabled = true;
			this.mLastMgsType = eMsgType.msgSimpleMessage;
			this.mLastTargetObject = this.gameObject;
			this.mLastTargetFuncClose = "CloseMessage";
			
			this.mCurrentWindow = Util.AddPrefabsObject("System/prefSystemSimpleMessage", this.gameObject.transform);
			this.mCurrentWindow.transform.localPosition = new Vector3(0, iLocalPositionY, 0);

			SystemMsgRef	sysRef = this.mCurrentWindow.GetComponent<SystemMsgRef>();
			if (sysRef == null)
				return;

			sysRef.labelMessage_Full.text = strMessage;

			UISprite	spriteBG = sysRef.goBG.GetComponent<UISprite>();
			if (spriteBG)
				spriteBG.SetDimensions(spriteBG.width, sysRef.labelMessage_Full.height + 60);

			UIButton	buttonGroup = sysRef.groupButtons.GetComponent<UIButton>();
			buttonGroup.onClick.Clear();
			// The delegate names the method by string, so renaming CloseSimpleMessage breaks the
			// button.
			buttonGroup.onClick.Add(new EventDelegate(this, "CloseSimpleMessage"));

			if (sysRef.goNofi.activeSelf == false)
				sysRef.goNofi.SetActive(true);
			
			this.Animation_CurrWindowOpen();
		}
	}

	/// <summary>
	/// Button target for simple messages; it discards CloseMessage's result.
	/// </summary>
	void CloseSimpleMessage()
	{
		this.CloseMessage();
    }

	/// <summary>
	/// Announces that a character joined the party, with the name run through Util.JOSA. It closes
	/// through CloseMessage on the singleton's object.
	/// </summary>
	public void ShowMessage_HeroPartyIn(P3Character character)
	{
		this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("{0} 파티에 참가하였습니다.", ""), Util.JOSA(character.tiCharacter.NSL_name(), "가", true)), SystemMsgMgr.Instance.gameObject, "CloseMessage");
	}

	/// <summary>
	/// Like the other one-line helpers around it, this opens an OK-only dialog whose button calls
	/// CloseMessage on this manager.
	/// </summary>
	public void ShowNotCompleteMessage()
	{
		this.ShowMessage(Util.NSL("개발중", ""), Util.NSL("아직 개발중인 기능입니다.", ""), this.gameObject, "CloseMessage");
	}

	public void ShowWarnningMessage_OfflineVersion()
	{
		this.ShowMessage(Util.NSL("알림", ""), Util.NSL("오프라인 버전에서는 지원하지 않는 기능입니다.", ""), this.gameObject, "CloseMessage");
	}

	/// <summary>
	/// The bool-returning ShowWarnningMessage_ checks return true after showing a warning and false
	/// when nothing is missing, so callers abort on true. Here a missing current party counts as
	/// empty.
	/// </summary>
	public bool ShowWarnningMessage_PartyEmpty()
	{
		if( P3GameMgr.Instance.partyListMgr.currentPartyMgr == null || P3GameMgr.Instance.partyListMgr.currentPartyMgr.IsHaveMember() == false  )
		{
			this.ShowMessage(Util.NSL("알림", ""), Util.NSL("현재 파티에 영웅이 한명도 없습니다!", ""), this.gameObject, "CloseMessage");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Party index 0 is rejected; ShowWarnningMessage_PVPPartyEmpty checks that same slot.
	/// </summary>
	public bool ShowWarnningMessage_CantUsePVPParty()
	{
		if (P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex == 0)
		{
			this.ShowMessage(Util.NSL("알림", ""), Util.NSL("PVP용 파티는 사용할 수 없습니다!", ""), this.gameObject, "CloseMessage");
			return true;
		}
		
		return false;
	}
	
	public bool ShowWarnningMessage_PVPPartyEmpty()
	{
		if( P3GameMgr.Instance.partyListMgr.aPartyMgrs[0].IsHaveMember() == false )
		{
			this.ShowMessage(Util.NSL("알림", ""), Util.NSL("PVP용 파티에 영웅이 하나도 없습니다. 진행할 수 없습니다.", ""), this.gameObject, "CloseMessage");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// With bShowShopButton, the dialog's OK goes to GoToShopForBP and cancel to CloseMessage. The
	/// BP shop button needs no main scene manager because GoToShopForBP can fall back to the PVP
	/// result screen.
	/// </summary>
	public bool ShowWarnningMessage_NotEnoughBP(int iNeedBP, bool bShowShopButton = false)
	{
		if (P3GameMgr.Instance.iBP < iNeedBP)
		{
			if (bShowShopButton == true)
			{
				this.ShowMessage(Util.NSL("알림", ""), Util.NSL("BP가 부족합니다. 진행할 수 없습니다.\n\n구입하러 가시겠습니까?", ""), this.gameObject, "GoToShopForBP", "CloseMessage");
			}
			else
			{
				this.ShowMessage(Util.NSL("알림", ""), Util.NSL("BP가 부족합니다. 진행할 수 없습니다.", ""), this.gameObject, "CloseMessage");
			}
			return true;
		}

		return false;
	}

	public bool ShowWarnningMessage_NotEnoughDP(int iNeedDP, bool bShowShopButton = false)
	{
		if (P3GameMgr.Instance.iDP < iNeedDP)
		{
			if( bShowShopButton == true && P3GlobalDatas.scriptMainSceneMgr != null)
			{
				this.ShowMessage(Util.NSL("알림", ""), Util.NSL("DP가 부족합니다. 진행할 수 없습니다.\n\n구입하러 가시겠습니까?", ""), this.gameObject, "GoToShopForDP", "CloseMessage");
			}
			else
			{
				this.ShowMessage(Util.NSL("알림", ""), Util.NSL("DP가 부족합니다. 진행할 수 없습니다.", ""), this.gameObject, "CloseMessage");
			}
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The required amount is formatted with {0:N0}, which groups digits with no decimals in the
	/// current culture, for example 12500 as 12,500.
	/// </summary>
	public bool ShowWarnningMessage_NotEnoughGold(int iNeedGold, bool bShowShopButton = false)
	{
		if (P3GameMgr.Instance.iGold < iNeedGold)
		{
			if( bShowShopButton == true && P3GlobalDatas.scriptMainSceneMgr != null)
			{
				this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("골드가 부족합니다. 진행할 수 없습니다.\n(필요한 골드:{0:N0})\n\n구입하러 가시겠습니까?", ""), iNeedGold), this.gameObject, "GoToShopForGold", "CloseMessage");
			}
			else
			{
				this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("골드가 부족합니다. 진행할 수 없습니다.\n(필요한 골드:{0:N0})", ""), iNeedGold), this.gameObject, "CloseMessage");
			}
			return true;
		}
		
		return false;
	}
	
	public bool ShowWarnningMessage_NotEnoughJewel(int iNeedJewel, bool bShowShopButton = false)
	{
		if (P3GameMgr.Instance.iJewel < iNeedJewel)
		{
			if( bShowShopButton == true && P3GlobalDatas.scriptMainSceneMgr != null)
			{
				this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("보석이 부족합니다. 진행할 수 없습니다.\n(필요한 보석개수:{0:N0})\n\n구입하러 가시겠습니까?", ""), iNeedJewel), this.gameObject, "GoToShopForJewel", "CloseMessage");
			}
			else
			{
				this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("보석이 부족합니다. 진행할 수 없습니다.\n(필요한 보석개수:{0:N0})", ""), iNeedJewel), this.gameObject, "CloseMessage");
			}
			return true;
		}
		
		return false;
	}
	
	public bool ShowWarnningMessage_NotEnoughSimulationKey(int iNeedSimulationKey, bool bShowShopButton = false)
	{
		if (P3GameMgr.Instance.iBattleSimulationTicket < iNeedSimulationKey)
		{
			if( bShowShopButton == true && P3GlobalDatas.scriptMainSceneMgr != null)
			{
				this.ShowMessage(Util.NSL("알림", ""), Util.NSL("빠른 진행 티켓이 부족합니다. 진행할 수 없습니다.\n\n구입하러 가시겠습니까?", ""), this.gameObject, "GoToShopForSimulationKey", "CloseMessage");
			}
			else
			{
				this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("빠른 진행 티켓이 부족합니다. 진행할 수 없습니다.\n(필요한 빠른 진행 티켓:{0})", ""), iNeedSimulationKey), this.gameObject, "CloseMessage");
			}
			return true;
		}
		
		return false;
	}

	public bool ShowWarnningMessage_NotEnoughPP(int iNeedPP)
	{
		if (P3GameMgr.Instance.iPP < iNeedPP)
		{
			this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("명예포인트가 부족합니다. 진행할 수 없습니다.\n(필요한 명예포인트:{0})", ""), iNeedPP), this.gameObject, "CloseMessage");
			return true;
		}

		return false;
	}

	public bool ShowWarnningMessage_NotEnoughPT(int iNeedPT)
	{
		if (P3GameMgr.Instance.GetEventPT() < iNeedPT)
		{
			this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("이벤트 포인트가 부족합니다. 진행할 수 없습니다.\n(필요한 이벤트포인트:{0})", ""), iNeedPT), this.gameObject, "CloseMessage");
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only element values 1 to 6 index aElements. Any other value returns true without a message,
	/// which callers read as not enough.
	/// </summary>
	public bool ShowWarnningMessage_NotEnoughElement(eElement element, int iNeedCount)
	{
		if ((int)element <= 0 || (int)element >= 7)
			return true;

		if (P3GameMgr.Instance.aElements[(int)element] < iNeedCount)
		{
			this.ShowMessage(Util.NSL("알림", ""), string.Format(Util.NSL("정수가 부족합니다. 진행할 수 없습니다.\n(필요한 정수:{0})", ""), iNeedCount), this.gameObject, "CloseMessage");
			return true;
		}
		
		return false;
	}

	public void ShowWarnningMessage_NotEnoughInvenSlot()
	{
		this.ShowMessage(Util.NSL("알림", ""), Util.NSL("아이템 슬롯이 부족합니다.", ""), this.gameObject, "CloseMessage");
	}

	/// <summary>
	/// Picks the text by whether the inventory is full, meaning slot count at or above the maximum.
	/// Both texts report mail delivery, and nothing is returned.
	/// </summary>
	public void ShowWarnningMessage_NotEnoughInvenSlotAndSendPost()
	{
		if (P3GameMgr.Instance.invenMgr.listItemSlots.Count >= P3GameMgr.Instance.invenMgr.iMaxItemSlotCount)
		{
			this.ShowMessage(Util.NSL("알림", ""), Util.NSL("아이템 슬롯이 부족하여 우편으로 발송되었습니다. 우편함을 확인해주세요.", ""), this.gameObject, "CloseMessage");
		}
		else
		{
			this.ShowMessage(Util.NSL("알림", ""), Util.NSL("아이템이 우편으로 발송되었습니다. 우편함을 확인해주세요.", ""), this.gameObject, "CloseMessage");
		}
	}

	public void ShowWarnningMessage_NotEnoughHeroSlot()
	{
		this.ShowMessage(Util.NSL("알림", ""), Util.NSL("영웅 슬롯이 부족합니다.", ""), this.gameObject, "CloseMessage");
	}

	public void ShowWarnningMessage_NotEnoughHeroSlotAndSendPost()
	{
		this.ShowMessage(Util.NSL("알림", ""), Util.NSL("영웅 슬롯이 부족하여 우편으로 발송되었습니다. 우편함을 확인해주세요.", ""), this.gameObject, "CloseMessage");
	}

	public void ShowWarnningMessage_UsingProduct()
	{
		this.ShowMessage(Util.NSL("알림", ""), Util.NSL("이미 사용중인 상품입니다.", ""), this.gameObject, "CloseMessage");
	}

	public void ShowWarnningMessage_CheckLetterBoxForItem()
	{
		this.ShowMessage(Util.NSL("알림", ""), Util.NSL("아이템이 우편으로 발송되었습니다. 우편함을 확인해주세요.", ""), this.gameObject, "CloseMessage");
	}

	/// <summary>
	/// Returns false while P3Constant.DEVIL_CASTLE_OPEN is true; otherwise it shows a simple notice
	/// and returns true.
	/// </summary>
	public bool ShowWarnningMessage_NotOpenDevilCastle()
	{
		if (P3Constant.DEVIL_CASTLE_OPEN == true)
		{
            return false;
		}

		this.ShowSimpleMessage(string.Format(Util.NSL("업데이트 예정.", "")));
		return true;
	}

	/// <summary>
	/// Applies only while the tutorial is on and not yet at eTutorialType._End; otherwise it
	/// returns false at once. The cleared floor is read from aClearedMaxFloor[1]. For non-hero
	/// checks, floors 10, 15, 24 and 20 show image windows "1" to "4"; any other floor, or a hero
	/// check, shows a text notice with the floor number. Example: needing floor 15 with 12 cleared
	/// shows image "2", while needing 30 shows the text.
	/// </summary>
	public bool ShowWarnningMessage_NotEnoughNormalTowerClear(int iNeedNormalTowerClearFloor, bool bIsHero = false)
	{
		if (P3TutorialMgr.DEFINE_USE_TUTORIAL == false ||
			(P3TutorialMgr.DEFINE_USE_TUTORIAL == true && P3TutorialMgr.GetTutotialTypeFlag() == eTutorialType._End))
		{
			return false;
		}

		if (P3GameMgr.Instance.aClearedMaxFloor[1] < iNeedNormalTowerClearFloor)
		{
			string strImageID = "0";
			if (bIsHero == false)
			{
				switch(iNeedNormalTowerClearFloor)
				{
					case 10:
						strImageID = "1";
						break;
					case 15:
						strImageID = "2";
						break;
					case 24:
						strImageID = "3";
						break;
					case 20:
						strImageID = "4";
						break;
				}
			}

			if (strImageID.Equals("0") == false)
			{
				this.ShowSimpleImage(strImageID);
			}
			else
			{
				this.ShowSimpleMessage(string.Format(Util.NSL("스토리 던전 {0}층을 클리어한 후 가능합니다.", ""), iNeedNormalTowerClearFloor));
			}
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// An unknown status, where the lookup returns null, is logged and shows nothing. Otherwise the
	/// looked-up text and the given message appear separated by a blank line.
	/// </summary>
	public void ShowWarnningMessage_KakaoStatus(string status, string message)
	{
		string str_Message = Util.GetKakaoStatusMessage(status);

		if (str_Message == null)
		{
			Debug.Log("ShowWarnningMessage_KakaoStatus. UnknownStatus : " + status + " : " + message);
			return;
		}

		this.ShowMessage(Util.NSL("알림", ""), string.Format("{0}\n\n{1}", str_Message, message), this.gameObject, "CloseMessage");
	}
	

	
	
	////////////////////////////////////////////////////////////////////
	/// Noti
	public void ShowNotiQuest(P3Quest quest)
	{
		// The open flag is taken from the quest's state at call time, so a queued notification
		// keeps that flag even if the state changes before it shows.
		this.ShowNotiQuest(quest, quest.state == eQuestState.Open);
	}
	
	/// <summary>
	/// Notifications have their own lock and queue, so they can show while a modal is locked. A
	/// second call during a slide waits in queueNoti.
	/// </summary>
	public void ShowNotiQuest(P3Quest quest, bool bQuestOpen)
	{
		if (this.mNotiLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType			= eMsgType.msgNotiQuest;
			msgItem.quest   		= quest;
			msgItem.bQuestOpen		= bQuestOpen;
			
			this.queueNoti.Enqueue(msgItem);
		}
		else
		{
			this.mNotiLocked = true;
			
			this.mCurrentNoti = Util.AddPrefabsObject("System/prefSystemNotiQuest", this.gameObject.transform);
			this.mCurrentNoti.GetComponent<SystemNotiQuestMgr>().Init(quest, bQuestOpen);
			
			this.NotiTweenPositionStart();
		}
	}
	
	public void ShowNotiAchievement(P3Achievement achievement)
	{
		if (this.mNotiLocked == true)
		{
			sMsgItem	msgItem = new sMsgItem();
			msgItem.msgType			= eMsgType.msgNotiAchievenemt;
			msgItem.achievement		= achievement;
			
			this.queueNoti.Enqueue(msgItem);
		}
		else
		{
			this.mNotiLocked = true;
			
			this.mCurrentNoti = Util.AddPrefabsObject("System/prefSystemNotiAchievement", this.gameObject.transform);
			this.mCurrentNoti.GetComponent<SystemNotiAchievementMgr>().Init(achievement);
			
			this.NotiTweenPositionStart();
		}
	}
	///
	////////////////////////////////////////////////////////////////////




	public void ShowHeroInfo(P3Character character, GameObject targetObject, string targetFunc)
	{
		// Shows the hero info overlay outside the modal queue. The overlay is created once at
		// local z 500 and reused. Each call gives it the manager's layer, re-initializes it for
		// the character and pops it in over 0.25 seconds, and SetLayer runs 0.5 seconds later.
		// Calling this again while the overlay is open re-initializes the same overlay.
		if (mCurrentHeroInfo == null) {
			Vector3 pos = new Vector3(0, 0, 500f);
			mCurrentHeroInfo = Util.AddPrefabsObject("System/prefSystemMsgHeroInfo", gameObject.transform, pos, Vector3.one);
			mScriptSystemMsgHeroInfoMgr = mCurrentHeroInfo.GetComponent<SystemMsgHeroInfoMgr>();
		}
		mCurrentHeroInfo.layer = this.gameObject.layer;
		if (mCurrentHeroInfo.activeSelf == false) {
			mCurrentHeroInfo.SetActive(true);
		}
		mScriptSystemMsgHeroInfoMgr.Init(character, targetObject, targetFunc);

		mScriptSystemMsgHeroInfoMgr.goHeroInfoRoot.transform.localScale = Vector3.zero;
		
		iTween.ScaleTo(mScriptSystemMsgHeroInfoMgr.goHeroInfoRoot,
					   iTween.Hash("scale"      , Vector3.one,
					   "time"                   , 0.25f,
					   "ignoretimescale"        , true,
					   "easetype"               , iTween.EaseType.easeOutBack
					   )
					   );
		

		Invoke("SetLayer", 0.5f);	//연출이 실행되는 0.5초 후에 셋레이어.

		mIsHeroInfoOpened = true;
	}

	/// <summary>
	/// Invoked by name 0.5 seconds after ShowHeroInfo. Only in dungeon and super boss scenes does
	/// it move the overlay's object and its active children to layer 21.
	/// </summary>
	void SetLayer() {
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss) {
			Transform[] child = mScriptSystemMsgHeroInfoMgr.GetComponentsInChildren<Transform>();
			foreach (Transform eachChild in child) {
				eachChild.gameObject.layer = 21;		//이미지 연출은 카메라 영향 안받음.
			}
		}
	}

	/// <summary>
	/// Shrinks the overlay over 0.25 seconds and lets DestroyHeroInfo finish the close. Before
	/// that, like CloseMessage, it resumes the current scene's battle reward skip timer. Does
	/// nothing when the overlay is not open.
	/// </summary>
	public void HideHeroInfo() {
		//던전에서 이미 리워드창이 열린 상태에서 영웅정보가 열렸다가 나 갈 때 리워드 창 연출을 속행해줌.
		if(mIsHeroInfoOpened == false) return;
		if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon) {
			UIBattleRewardMgr uibattlerewardmgr;
			uibattlerewardmgr = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
			if (uibattlerewardmgr != null)
			{
				uibattlerewardmgr.SkipTimerPause(false);
			}

		}
		else if(P3GlobalDatas.IsEventBattleDungeon()==true) {
			UIBattleRewardMgr uibattlerewardmgr;
			uibattlerewardmgr = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
			if (uibattlerewardmgr != null)
			{
				uibattlerewardmgr.SkipTimerPause(false);
			}			
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss) {
			UIBattleSuperBossResultMgr uibattlesuperbossresultmgr;
			uibattlesuperbossresultmgr = P3GlobalBattleDatas._superbossbase.ui_super_boss_result;
			if (uibattlesuperbossresultmgr != null)
			{
				uibattlesuperbossresultmgr.SkipTimerPause(false);
			}				
		}

		mScriptSystemMsgHeroInfoMgr.goHeroInfoRoot.transform.localScale = Vector3.one;
		
		iTween.ScaleTo(mScriptSystemMsgHeroInfoMgr.goHeroInfoRoot,
					   iTween.Hash("scale"      , Vector3.zero,
		            			   "time"                   , 0.25f,
					               "ignoretimescale"        , true,
					               "easetype"               ,iTween.EaseType.easeInBack,
					               "oncomplete"             , "DestroyHeroInfo",
					               "oncompletetarget"       , this.gameObject
							      )
					  );
	}

	/// <summary>
	/// Despite its name, it keeps the overlay for reuse. After the call on scriptHeroInfoMgr, it
	/// deactivates the overlay and clears the open flag, which lets the hardware back button check
	/// pass again.
	/// </summary>
	void DestroyHeroInfo() {
		mScriptSystemMsgHeroInfoMgr.scriptHeroInfoMgr.AniObjectToMgr();	//저장했던 애니메이션 원래 주인 데이터에게 재적용.
		if (mCurrentHeroInfo.activeSelf == true) {
			mCurrentHeroInfo.SetActive(false);
		}
		mIsHeroInfoOpened = false;
	}

	/// <summary>
	/// The backdrop follows mCurrentWindow only; the notification and the hero info overlay do not
	/// affect it.
	/// </summary>
	private void UpdateBlackBG()
	{
		if (this.mCurrentWindow != null)
		{
			goSpriteBlackBG.SetActive(true);
		}
		else
		{
			goSpriteBlackBG.SetActive(false);
		}
	}
}

/// <summary>
/// Message kinds. Entries from msgTalkNormal on take implicit values continuing after 8, so
/// msgTalkNormal is 9 and msgItemForgeOk is 10, and inserting an entry shifts every later value.
/// </summary>
public enum eMsgType {
	msgNone					= 0,
	msgOk					= 1,
	msgOkCancel				= 2,
	msgItemOk				= 3,
	msgItemOkCancel			= 4,
	msgItemStackOk			= 5,
	msgItemStackOkCancel	= 6,
	msgSkillOk				= 7,
	msgSkillOkCancel		= 8,

	/// <summary>
	/// The only kind for which OnClick forwards a close.
	/// </summary>
	msgTalkNormal,

	msgItemForgeOk,
	msgItemForgeOkCancel,
	msgItemForgeCompleteOk,
	
	msgItemEnchantOk,
	msgItemEnchantOkCancel,
	msgItemEnchantCompleteOk,
	
	msgHeroLevelUpOk,
	msgHeroLevelUpOkCancel,

	msgUserLevelOk,
	msgUserLevelOkCancel,
	
	msgMobInfoOk,
	msgMobInfoOkCancel,
	
	msgSummonSuperBossOkCancel,
	msgWantedMonOkCancel,
    msgQuestRewardOkCancel,

	msgQuestDialogueOk,

	msgAchievementRewardOkCancel,

	msgFloorMissionRewardOkCancel,

	msgPVPMatchingStartCancel,
	msgPVPResultClose,
	msgPVPPromotionClose,

	msgHeroMaxLevelRewardClose,
	msgHeroEvoResultClose,
	
	
	msgQuestDialogueOkCancel,
	
	msgPackageOk,

	/// <summary>
	/// Used only inside queueNoti, never in arrayMsgQueue.
	/// </summary>
	msgNotiQuest,
	msgNotiAchievenemt,

	msgSimpleMessage,
	msgDevilCastleRewardOkCancel,
	msgDevilCastleLevelUpOkCancel,
	msgHeroEnchantOk,
	msgHeroEvoOk,
	msgSimpleImage,

	msgCheckAge,
};
