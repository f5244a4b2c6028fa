/*
 * Drives the skill screen for one selected character skill. It shows the skill card, switches
 * among three tabs (enchant, re-enchant, learn) and carries out each action either locally or by
 * sending a request and applying the server's reply. Init reads the selected character and slot
 * from P3GlobalDatas into _character and _skill, which every later tab switch, action and reply
 * handler reads, so Init must run before any of them. With bUseServer set, the three Proc methods
 * only send requests; RecvEvent, registered while the component is enabled, checks each reply
 * against _character, _skill and the stored material, updates skill and currency values, and calls
 * the same completion methods the local path uses. A one-second coroutine keeps the SP label and
 * its refill countdown current.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using dralelor;
using ExitGames.Client.Photon;

public class PanelSkillMgr : MonoBehaviour
{
	/// <summary>
	/// Tab identifiers. _None means no tab is open, and _End only counts the values, sizing the
	/// per-tab arrays below.
	/// </summary>
	public enum eTabType
	{
		_None = 0,
		
		SkillEnchant,
		SkillReEnchant,
		SkillLearn,
		
		_End,
	}
	public GameObject		goButtonBack;
	public GameObject		goButtonClose;
	public UIEnterExitMgr	scriptEnterExitMgr;
	
	/// <summary>
	/// Indexed by (int)eTabType, so the three tabs use slots 1 to 3; slot 0, for _None, is never
	/// read by this class.
	/// </summary>
	public GameObject[]		aGoTabButtonRoot = new GameObject[(int)eTabType._End];
	public UIButton[]		aScriptTabButton = new UIButton[(int)eTabType._End];
	public UILabel[]		aScriptTabButtonLabels = new UILabel[(int)eTabType._End];
	
	public UISkillCardMgr	scriptUISkillCardMgr;
	public GameObject		goNoLearnSkillMessage;
	
	public GameObject		goSkillMenuRoot;
	
	public GameObject		goSkillEnchantRoot;
	public UISkillEnchantMgr	scriptUISkillEnchantMgr;
	
	public GameObject		goSkillReEnchantRoot;
	public UISkillReEnchantMgr	scriptUISkillReEnchantMgr;
	
	public GameObject		goSkillLearnRoot;
	public UISkillLearnMgr	scriptUISkillLearnMgr;
	
	public UILabel			labelSP;
	public UILabel			labelSPLeftTime;
	
	P3NetworkMgr			_networkMgr;
	SystemMsgMgr			_SMMgr;
	bool					_bIniting = false;
	
	/// <summary>
	/// The character and skill being edited. Init sets them, and tab switching, UpdateTabButtons
	/// and the reply handlers read them, so both must be set before a tab is opened.
	/// </summary>
	P3Character				_character;
	P3Skill					_skill;
	/// <summary>
	/// The learn material chosen in ProcSkillLearn, kept so the RES_SKILL_LEARN reply can be
	/// matched against it. The learn and enchant refreshes and the re-enchant completion clear
	/// both.
	/// </summary>
	P3Character				_materialCharacter;
	P3Skill					_materialSkill;
	/// <summary>
	/// The open tab, or _None. ProcTabButton ignores a request for the tab already open, which Init
	/// relies on by resetting this before it replays a tab.
	/// </summary>
	eTabType				_currTabType;
	
	void Awake() {
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
	}
	
	/// <summary>
	/// While enabled, MainScene_Skill network replies are routed to RecvEvent and this instance is
	/// published in P3GlobalDatas.
	/// </summary>
	void OnEnable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Skill, RecvEvent);
		}
		
		if (P3GlobalDatas.scriptPanelSkillMgr != this)
		{
			P3GlobalDatas.scriptPanelSkillMgr = this;
		}
	}
	
	void OnDisable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Skill, null);
		}
		
		// The global slot is cleared only if it still points here, so a panel that registered
		// itself later is not unhooked.
		if (P3GlobalDatas.scriptPanelSkillMgr == this)
		{
			P3GlobalDatas.scriptPanelSkillMgr = null;
		}
	}
	
	void OnClicked_Back()
	{
	}
	
	void OnClicked_Close()
	{
	}
	
	/// <summary>
	/// Any open system message is closed before the panel-close follow-up runs.
	/// </summary>
	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.PanelCloseAfterAction();
	}
	
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	
	public void OnClicked_TabButton_1()
	{
		// 강화
		ProcTabButton(eTabType.SkillEnchant);
	}
	
	public void OnClicked_TabButton_2()
	{
		// 재감정
		ProcTabButton(eTabType.SkillReEnchant);
	}
	
	public void OnClicked_TabButton_3()
	{
		// 전수
		ProcTabButton(eTabType.SkillLearn);
	}
	
	/// <summary>
	/// Opens a tab. The tower-clear gate runs first (stage 8 for enchant and re-enchant, 11 for
	/// learn); when the warning call returns true the method stops and nothing changes. After that,
	/// a repeat click on the tab already open is ignored.
	/// </summary>
	void ProcTabButton(eTabType nextTabType)
	{
		int iNeedClearStage = 0;
		switch (nextTabType)
		{
		case eTabType.SkillEnchant:
			iNeedClearStage = 8;
			break;
		case eTabType.SkillReEnchant:
			iNeedClearStage = 8;
			break;
		case eTabType.SkillLearn:
			iNeedClearStage = 11;
			break;
		}
		
		if (iNeedClearStage > 0)
		{
			if (_SMMgr.ShowWarnningMessage_NotEnoughNormalTowerClear(iNeedClearStage))
			{
				return;
			}
		}
		
		if (_currTabType == nextTabType)
		{
			// same.
			return;
		}
		
		_currTabType = nextTabType;
		UpdateTabButtons();
		
		// The menu is shown and all three tab roots are hidden first, so only the chosen root is
		// active after the switch below.
		if (!goSkillMenuRoot.activeSelf) goSkillMenuRoot.SetActive(true);
		if (goSkillEnchantRoot.activeSelf) goSkillEnchantRoot.SetActive(false);
		if (goSkillReEnchantRoot.activeSelf) goSkillReEnchantRoot.SetActive(false);
		if (goSkillLearnRoot.activeSelf) goSkillLearnRoot.SetActive(false);
		
		GameObject currTabGameObject = null;
		switch (_currTabType)
		{
		case eTabType.SkillEnchant:
		default:
			currTabGameObject = goSkillEnchantRoot;
			if (!currTabGameObject.activeSelf) currTabGameObject.SetActive(true);
			// Each tab view is re-initialised on every switch with the current character and skill
			// slot, so it shows the skill that is loaded now.
			scriptUISkillEnchantMgr.Init(_character, _skill.iSlotIndex);
			break;
		case eTabType.SkillReEnchant:
			currTabGameObject = goSkillReEnchantRoot;
			if (!currTabGameObject.activeSelf) currTabGameObject.SetActive(true);
			scriptUISkillReEnchantMgr.Init(_character, _skill.iSlotIndex);
			break;
		case eTabType.SkillLearn:
			currTabGameObject = goSkillLearnRoot;
			if (!currTabGameObject.activeSelf) currTabGameObject.SetActive(true);
			scriptUISkillLearnMgr.Init(_character, _skill.iSlotIndex);
			break;
		}
		
		if (currTabGameObject != null)
		{
			// Input stays blocked until the tween finishes and ProcTabButton_Complete runs. The
			// slide-in takes 0.25 s with ease-in-out and ignores time scale, so it still plays
			// when the game time scale is zero.
			PanelBorderMgr.Instance.BlockInput(true);
			
			// The resting position is read before the root is moved to x = 1024, and the tween
			// carries the root back to it. Reading it after the move would make the tab slide to
			// the off-screen point.
			Vector3 targetPos = currTabGameObject.transform.localPosition;
			
			currTabGameObject.transform.localPosition = new Vector3(1024f, currTabGameObject.transform.localPosition.y, currTabGameObject.transform.localPosition.z);
			
			TweenPosition tweenPos = TweenPosition.Begin(currTabGameObject, 0.25f, targetPos);
			tweenPos.to = targetPos;
			tweenPos.method = UITweener.Method.EaseInOut;
			tweenPos.delay = 0f;
			tweenPos.ignoreTimeScale = true;
			
			tweenPos.eventReceiver = gameObject;
			// The tween invokes this method by name on this GameObject, so renaming
			// ProcTabButton_Complete without changing the string would leave input blocked.
			tweenPos.callWhenFinished = "ProcTabButton_Complete";
		}
	}
	
	void ProcTabButton_Complete()
	{
		PanelBorderMgr.Instance.BlockInput(false);
	}
	
	/// <summary>
	/// Refreshes tab labels, enabled states and highlight. With bInit, every enabled tab gets the
	/// highlighted sprite and yellow label, as in the no-tab state; otherwise only _currTabType is
	/// highlighted, and the other enabled tabs get the gray sprite with light gray text.
	/// </summary>
	void UpdateTabButtons(bool bInit = false)
	{
		string normalSprite_enabled = "UI_Button_05_DarkRed";
		string normalSprite_disabled = "UI_Button_05_Gray";
		
		Color normalColor_enabled = new Color(255f/255f, 255f/255f, 0f/255f);
		Color normalColor_disabled = new Color(200f/255f, 200f/255f, 200f/255f);
		
		Color grayedColor_disabled = new Color(100f/255f, 100f/255f, 100f/255f);
		
		aScriptTabButton[(int)eTabType.SkillEnchant].isEnabled = true;
		aScriptTabButtonLabels[(int)eTabType.SkillEnchant].color = normalColor_enabled;
		// The enchant label reads MAX once the enchant level reaches the character level. For
		// example, a level 10 character with a skill at enchant 3 shows +4, and at enchant 10 it
		// shows MAX. The tab stays enabled either way.
		if ((int)_skill.iEnchantLevel >= (int)_character.iLevel)
		{
			aScriptTabButtonLabels[(int)eTabType.SkillEnchant].text = Util.NSL("MAX 강화");
		}
		else
		{
			aScriptTabButtonLabels[(int)eTabType.SkillEnchant].text = string.Format(Util.NSL("+{0} 강화"), _skill.iEnchantLevel + 1);
		}
		
		// Re-enchant is offered only for a skill enchanted at least once. A disabled tab keeps the
		// dark gray label, because the loop below skips disabled tabs.
		if ((int)_skill.iEnchantLevel > 0)
		{
			aScriptTabButton[(int)eTabType.SkillReEnchant].isEnabled = true;
			aScriptTabButtonLabels[(int)eTabType.SkillReEnchant].color = normalColor_enabled;
		}
		else
		{
			aScriptTabButton[(int)eTabType.SkillReEnchant].isEnabled = false;
			aScriptTabButtonLabels[(int)eTabType.SkillReEnchant].color = grayedColor_disabled;
		}
		
		aScriptTabButton[(int)eTabType.SkillLearn].isEnabled = true;
		aScriptTabButtonLabels[(int)eTabType.SkillLearn].color = normalColor_enabled;
		
	
		for (eTabType iter = eTabType.SkillEnchant; iter < eTabType._End; iter++)
		{
			// show 되는 것만 처리한다. 아직 TAB이 활성화되지 않은 것은 처리하지 않는다.
			if (aScriptTabButton[(int)iter].isEnabled == false) continue;
			
			if (bInit == true || _currTabType == iter)
			{
				aScriptTabButton[(int)iter].normalSprite = normalSprite_enabled;
				aScriptTabButtonLabels[(int)iter].color = normalColor_enabled;
			}
			else
			{
				aScriptTabButton[(int)iter].normalSprite = normalSprite_disabled;
				aScriptTabButtonLabels[(int)iter].color = normalColor_disabled;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the skill card for the given skill. The no-learned-skill message is shown only
	/// while iLearnSkillIndex is zero or less.
	/// </summary>
	public void UpdateCurrentSkillInfo(P3Skill skill, bool bShowNewEffect = false)
	{
		#region Skill Card...
		scriptUISkillCardMgr.Init(_character, skill, bShowNewEffect);
		
		if (skill.iLearnSkillIndex > 0)
		{
			if (goNoLearnSkillMessage.activeSelf)
			{
				goNoLearnSkillMessage.SetActive(false);
			}
		}
		else
		{
			if (!goNoLearnSkillMessage.activeSelf)
			{
				goNoLearnSkillMessage.SetActive(true);
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Loads the selected character and skill slot and rebuilds the panel. With bTabReset, or when
	/// no tab was open, the panel returns to the no-tab state with the menu hidden; otherwise the
	/// previous tab is reopened for the newly loaded skill.
	/// </summary>
	public void Init(bool bTabReset = true)
	{
		_bIniting = true;
		
		_character = P3GlobalDatas.currSelectedCharacter;
		_skill = _character.aSkill[P3GlobalDatas.currSkillSlotIndex];
		
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		
		UpdateCurrentSkillInfo(_skill);
		
		if (bTabReset == true || _currTabType == eTabType._None)
		{
			_currTabType = eTabType._None;
			UpdateTabButtons(bInit:true);
			if (goSkillMenuRoot.activeSelf) goSkillMenuRoot.SetActive(false);
		}
		else
		{
			eTabType prevTabType = _currTabType;
			// Resetting to _None first keeps ProcTabButton's same-tab check from skipping the
			// replay. If the stage gate stops the replay, the panel stays with no tab selected.
			_currTabType = eTabType._None;
			// The previous tab is replayed for the new skill. If re-enchant is not available for
			// it, the panel returns to the no-tab state.
			switch (prevTabType)
			{
			case eTabType.SkillEnchant:
				OnClicked_TabButton_1();
				break;
			case eTabType.SkillReEnchant:
				if ((int)_skill.iEnchantLevel > 0)
				{
					OnClicked_TabButton_2();
				}
				else
				{
					UpdateTabButtons(bInit:true);
					if (goSkillMenuRoot.activeSelf) goSkillMenuRoot.SetActive(false);
				}
				break;
			case eTabType.SkillLearn:
				OnClicked_TabButton_3();
				break;
			}
		}
		
		// The panel slides in from the left when the previous main mode was already Skill, and
		// from the right otherwise.
		PanelMoveEnter(bFirst:true, bFromRight:(P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Skill) ? false : true, targetObject:null, targetFunc:null);
		
		// Stopping by name before starting keeps repeated Init calls from running several SP
		// loops. Unity's string form of StopCoroutine stops only coroutines started with the same
		// string, so both calls use the name.
		StopCoroutine("CoUpdateSP");
		StartCoroutine("CoUpdateSP");
	}
	
	/// <summary>
	/// Both directions clear the enter/exit manager's object list and refill it through
	/// PanelAddMoveObjects before the move starts.
	/// </summary>
	void PanelMoveEnter(bool bFirst, bool bFromRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnEnter(bFirst, bFromRight, targetObject, targetFunc);
	}
	
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	
	void PanelAddMoveObjects()
	{
	}
	
	#region SkillEnchant
	/// <summary>
	/// With a server, only the request is sent, and the state changes happen in RecvEvent on
	/// RES_SKILL_ENCHANT. Without one, the enchant is applied locally and its costs are deducted
	/// here.
	/// </summary>
	public void ProcSkillEnchant()
	{
		if (P3GlobalDatas.bUseServer == true)
		{
			// protobuf
			_networkMgr.controller.ReqSkillEnchant(_character.iSN, _skill.iSlotIndex, 0);
		}
		else
		{
			// Skill Enchant
			P3TISkillEnchant tiSkillEnchant = _skill.listTISkillEnchant[_skill.iEnchantLevel + 1];
			
			// 0. enchant DB 데이터에 오류가 없다고 가정하고,
			// 강화금화 및 전용석(화/수/목/금/토).
			
			// 1. SkillEnchant
			_skill.SkillEnchant_ClientOnly();
			
			// 2. Enchant의 결과를 반영하여 Effect 재계산
			_skill.UpdateEnchantEffect();
			
			// 3. 소모된 골드와 화/수/목/금/토 전용석을 계산하여 P3GameMgr.Instance의 값을 갱신
			P3GameMgr.Instance.UpdateSP(P3GameMgr.Instance.iSP - tiSkillEnchant.sp_cost);
			// During the SkillEnchant tutorial the gold cost is not charged, while SP and element
			// costs always are. All costs come from the table row for iEnchantLevel + 1, read
			// before SkillEnchant_ClientOnly runs, so enchanting from level 3 charges the costs of
			// row 4.
			if (PanelTutorialMgr.isRunning == true &&
				PanelTutorialMgr.currTutorialType == eTutorialType.SkillEnchant)
			{
				// 현재 Tutorial 진행중.
			}
			else
			{
				P3GameMgr.Instance.UpdateGold(P3GameMgr.Instance.iGold - tiSkillEnchant.gold_cost);
			}
			// The element stone spent is the one matching the character's own element type.
			P3GameMgr.Instance.aElements[(int)_character.tiCharacter.element_type] -= tiSkillEnchant.element_cost;
			
			ProcSkillEnchantComplete();
		}
	}
	
	/// <summary>
	/// Only starts the enchant animation; the card, tabs and enchant view are redrawn by
	/// ProcSkillEnchantComplete_Refresh.
	/// </summary>
	void ProcSkillEnchantComplete()
	{
		scriptUISkillEnchantMgr.ShowEnchantAni();
	}
	
	/// <summary>
	/// Redraws everything that depends on the new enchant level, then drops any stored learn
	/// material.
	/// </summary>
	public void ProcSkillEnchantComplete_Refresh()
	{
		UpdateCurrentSkillInfo(_skill);
		UpdateTabButtons();
		scriptUISkillEnchantMgr.Refresh();
		
		_materialCharacter = null;
		_materialSkill = null;
	}
	#endregion
	
	#region SkillReEnchant
	/// <summary>
	/// The server path sends the request and waits for RES_SKILL_RETRY_ENCHANT. The local path
	/// re-enchants, then charges jewels as a per-level constant times the enchant level read after
	/// the re-enchant, so level 3 costs three times the constant.
	/// </summary>
	public void ProcSkillReEnchant()
	{
		if (P3GlobalDatas.bUseServer == true)
		{
			// protobuf
			_networkMgr.controller.ReqSkillRetryEnchant(_character.iSN, _skill.iSlotIndex);
		}
		else
		{
			// 1. SkillReEnchant
			_skill.SkillReEnchant_ClientOnly();
			
			// 2. Enchant의 결과를 반영하여 Effect 재계산
			_skill.UpdateEnchantEffect();
			
			// 3. 소모된 보석을 계산
			int jewel_cost = P3Constant.SKILL__JEWEL_FOR_REENCHANT_PER_ENCHANT_LEVEL * _skill.iEnchantLevel;
			
			// 4. P3GameMgr.Instance의 값을 갱신
			P3GameMgr.Instance.UpdateJewel(P3GameMgr.Instance.iJewel - jewel_cost);
			
			ProcSkillReEnchantComplete();
		}
	}
	
	/// <summary>
	/// Unlike enchant and learn, re-enchant refreshes the tab buttons at once and has no separate
	/// refresh step.
	/// </summary>
	void ProcSkillReEnchantComplete()
	{
		UpdateTabButtons();
		scriptUISkillReEnchantMgr.ShowReEnchant();
		
		_materialCharacter = null;
		_materialSkill = null;
	}
	#endregion
	
	#region SkillLearn
	/// <summary>
	/// The material is stored first so the reply handler can check the server's resource hero and
	/// slot against it.
	/// </summary>
	public void ProcSkillLearn(P3Character materialCharacter, P3Skill materialSkill)
	{
		_materialCharacter = materialCharacter;
		_materialSkill = materialSkill;
		
		// 튜토리얼 관련
		int iMaterialCharacterIndexForSkillLearn = 0;
		// During the SkillLearn tutorial, the tutorial's material index is sent with the request;
		// otherwise 0 is sent.
		if (PanelTutorialMgr.isRunning == true &&
			PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
		{
			iMaterialCharacterIndexForSkillLearn = PanelTutorialMgr.Instance.iMaterialCharacterIndexForSkillLearn;
		}
		
		// Locally, the jewel cost is looked up by the material skill's grade, and RemoveCharacter
		// is called for the material character after its skill is applied.
		if (P3GlobalDatas.bUseServer == true)
		{
			// protobuf
			_networkMgr.controller.ReqSkillLearn(_character.iSN, _skill.iSlotIndex, _materialCharacter.iSN, _materialSkill.iSlotIndex, iMaterialCharacterIndexForSkillLearn);
		}
		else
		{
			#region 단순 client단 처리.
			
			// 1. SkillLearn
			_skill.AddSkillLearn_ClientOnly(_materialSkill);
			
			// 2. Enchant의 결과를 반영하여 Effect 재계산
			_skill.UpdateEnchantEffect();
			
			// 3. 소모된 보석을 계산
			P3GameMgr.Instance.UpdateJewel(P3GameMgr.Instance.iJewel - _skill.tiSkillLearn.aJewelByGrade[(int)_materialSkill.tiSkill.grade]);
			
			// 4. 재료로 선택된 Skill/Character 제거.
			P3GameMgr.Instance.RemoveCharacter(_materialCharacter.iSN);
			
			// 5. 완료후 출력.
			ProcSkillLearnComplete();
			#endregion
		}
	}
	
	/// <summary>
	/// Starts the learn animation; ProcSkillLearnComplete_Refresh redraws the panel afterwards.
	/// </summary>
	void ProcSkillLearnComplete()
	{
		scriptUISkillLearnMgr.ShowSkillLearnAni();
	}
	
	/// <summary>
	/// Redraws the card, tabs and learn view with the learned skill, then clears the stored
	/// material.
	/// </summary>
	public void ProcSkillLearnComplete_Refresh()
	{
		UpdateCurrentSkillInfo(_skill);
		UpdateTabButtons();
		scriptUISkillLearnMgr.Refresh();
		
		_materialCharacter = null;
		_materialSkill = null;
	}
	#endregion
	
	/// <summary>
	/// Runs once per second of scaled time while the application plays. Unity halts it when this
	/// object is deactivated, and the next Init restarts it.
	/// </summary>
	IEnumerator CoUpdateSP()
	{
		while (Application.isPlaying == true)
		{
			UpdateSP();
			
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// Shows SP as current/max, for example 37/50. The time until the next SP point is shown only
	/// while SP is below the maximum; at or above it, the countdown is blank.
	/// </summary>
	public void UpdateSP()
	{
		labelSP.text = string.Format("{0}/{1}", P3GameMgr.Instance.iSP, P3GameMgr.Instance.iMaxSP);
		if (P3GameMgr.Instance.iSP >= P3GameMgr.Instance.iMaxSP)
		{
			labelSPLeftTime.text = string.Empty;
		}
		else
		{
			labelSPLeftTime.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextSPUpTime, true, false);
		}
	}
	
	/// <summary>
	/// Marks SP as the shop product to open, then asks the main scene manager to open the shop. If
	/// no receiver handles the message, nothing else happens.
	/// </summary>
	public void OnClicked_GoShopSP()
	{
		P3GlobalDatas.currShopProductType = eShopProductType.SP;
		if (P3GlobalDatas.scriptMainSceneMgr)
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
		}
	}
	#region photon network event receiver
	/// <summary>
	/// Handles replies for the MainScene_Skill network object. Parameter 1 carries the serialized
	/// body, and parameter 2 the packet id that picks the message type to deserialize. Each success
	/// branch first checks the reply against the open character and slot; on a mismatch it logs and
	/// leaves through break without touching any state.
	/// </summary>
	public void RecvEvent(OperationResponse response) {
		System.IO.MemoryStream stream = new System.IO.MemoryStream((byte[])response.Parameters[(byte)1]);
		switch ((int)response.Parameters[(byte)2])
		{
			case (int)PACKET_DEFINE.RES_SKILL_ENCHANT:
				ResSkillEnchant packetSkillEnchant = P3ProtoBufSerializer.Deserialize<ResSkillEnchant>(stream);
				Debug.Log("RES_SKILL_ENCHANT result =[" + packetSkillEnchant.result + "]");
				if (packetSkillEnchant.result == ResSkillEnchant.ResultCode.SUCCESS) {
					Debug.Log(string.Format("NRecv ResSkillEnchant. HeroSN:{0}, SkillSlot:{1}(Lv{2}), SP:{3}, Gold:{4}, Element:{5}({6})"
					                        , packetSkillEnchant.hero_sn
					                        , packetSkillEnchant.skill_slot
					                        , packetSkillEnchant.skill_enchant_level
					                        , packetSkillEnchant.current_sp
					                        , packetSkillEnchant.current_gold
					                        , packetSkillEnchant.spend_element_type
					                        , packetSkillEnchant.current_element
					                        ));
					if (_character.iSN != packetSkillEnchant.hero_sn) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_ENCHANT. hero_sn error.");
						break;
					}
					
					if (_skill.iSlotIndex != packetSkillEnchant.skill_slot) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_ENCHANT. slot error.");
						break;
					}
					
					// Flurry
					P3FlurryAnalytics.Instance.SkillGrowth((int)P3GameMgr.Instance.account.userLevel,	// player_level
					                                       (int)_character.tiCharacter.grade,	// hero_grade
					                                       _character.tiCharacter.NSL_name(),	// hero_name
					                                       (int)_skill.tiSkill.grade,	// skill_grade
					                                       _skill.iEnchantLevel,	// skill_lv
					                                       _character.GetSkillName(_skill.iSlotIndex),	// skill_name
					                                       packetSkillEnchant.spend_gold	// spend_gold
					                                       );
					
					// The server's enchant level replaces the local one, and only resources the
					// server reports as spent are overwritten with its current totals.
					_skill.iEnchantLevel = packetSkillEnchant.skill_enchant_level;
					_skill.UpdateEnchantEffect();
					
					if (packetSkillEnchant.spend_sp > 0)
					{
						P3GameMgr.Instance.UpdateSP(packetSkillEnchant.current_sp);
					}
					if (packetSkillEnchant.spend_gold > 0)
					{
						P3GameMgr.Instance.UpdateGold(packetSkillEnchant.current_gold);
					}
					if (packetSkillEnchant.spend_element > 0)
					{
						P3GameMgr.Instance.aElements[(int)packetSkillEnchant.spend_element_type] = packetSkillEnchant.current_element;
					}
					
					ProcSkillEnchantComplete();
				}
				else
				{
					// An unlisted result code leaves the detail text empty, but the failure dialog
					// is still shown with its title; the other two replies work the same way.
					string errMsg = string.Empty;
					switch (packetSkillEnchant.result) {
					case ResSkillEnchant.ResultCode.ERR_NOT_FOUND:
						errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_DB:
						errMsg = Util.NSL("테이블 데이터 오류입니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_HERO:
						errMsg = Util.NSL("영웅 정보가 잘못되었습니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_SLOT:
						errMsg = Util.NSL("스킬 슬롯 정보가 잘못되었습니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_MAX:
						errMsg = Util.NSL("스킬 슬롯2가 없습니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_GOLD:
						errMsg = Util.NSL("골드가 부족합니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_HERO_:
						errMsg = Util.NSL("재료 영웅 정보가 잘못되었습니다.");
						break;
					case ResSkillEnchant.ResultCode.ERR_MAX_SKILL_ENCHANT_LEVEL:
						errMsg = Util.NSL("더이상 강화할 수 없는 스킬입니다.");
						break;
					}
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("스킬 강화 실패"), errMsg);
				}
				break;
			case (int)PACKET_DEFINE.RES_SKILL_RETRY_ENCHANT:
				ResSkillRetryEnchant packetSkillRetryEnchant = P3ProtoBufSerializer.Deserialize<ResSkillRetryEnchant>(stream);
				Debug.Log("RES_SKILL_RETRY_ENCHANT result =[" + packetSkillRetryEnchant.result + "]");
				if (packetSkillRetryEnchant.result == ResSkillRetryEnchant.ResultCode.SUCCESS) {
					Debug.Log(string.Format("NRecv ResSkillRetryEnchant. HeroSN:{0}, SkillSlot:{1}({2},{3},{4}), Jewel:{5}"
					                        , packetSkillRetryEnchant.hero_sn
					                        , packetSkillRetryEnchant.skill_slot
					                        , packetSkillRetryEnchant.skill_enchant_level
					                        , packetSkillRetryEnchant.skill_enchant_bonus
					                        , packetSkillRetryEnchant.skill_enchant_bonus_grade
					                        , packetSkillRetryEnchant.current_cash
					                        ));
					if (_character.iSN != packetSkillRetryEnchant.hero_sn) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_RETRY_ENCHANT. hero_sn error.");
						break;
					}
					
					if (_skill.iSlotIndex != packetSkillRetryEnchant.skill_slot) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_RETRY_ENCHANT. slot error.");
						break;
					}
					
					// Computed before iJewel is overwritten below, so it holds the drop from the
					// local count to the server total. For example, 500 locally and 300 reported
					// gives 200.
					int prevJewel = P3GameMgr.Instance.iJewel - packetSkillRetryEnchant.current_cash;
					
					// flurry
					P3FlurryAnalytics.Instance.SkillRevalue((int)P3GameMgr.Instance.account.userLevel,	// player_level
					                                        (int)_character.tiCharacter.grade,	// Hero_grade
					                                        _character.tiCharacter.NSL_name(),	// Hero_name
					                                        (int)_skill.tiSkill.grade,	// skill_grade
					                                        _skill.tiSkill.NSL_name(),	// skill_name
					                                        0,	// diamond_free
					                                        prevJewel	// diamond_cash
					                                        );
					
					_skill.iEnchantLevel = packetSkillRetryEnchant.skill_enchant_level;
					_skill.UpdateEnchantEffect();

					P3GameMgr.Instance.iJewel = packetSkillRetryEnchant.current_cash;
					P3GlobalDatas.UpdateJewel();
					
					ProcSkillReEnchantComplete();
				}
				else {
					string errMsg = string.Empty;
					switch (packetSkillRetryEnchant.result) {
					case ResSkillRetryEnchant.ResultCode.ERR_NOT_FOUND:
						errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResSkillRetryEnchant.ResultCode.ERR_DB:
						errMsg = Util.NSL("테이블 데이터 오류입니다.");
						break;
					case ResSkillRetryEnchant.ResultCode.ERR_HERO:
						errMsg = Util.NSL("영웅 정보가 잘못되었습니다.");
						break;
					case ResSkillRetryEnchant.ResultCode.ERR_SLOT:
						errMsg = Util.NSL("스킬 슬롯 정보가 잘못되었습니다.");
						break;
					case ResSkillRetryEnchant.ResultCode.ERR_CASH:
						errMsg = Util.NSL("보석이 부족합니다.");
						break;
					}
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("스킬 재감정 실패"), errMsg);
				}
				break;
			case (int)PACKET_DEFINE.RES_SKILL_LEARN:
				ResSkillLearn packetSkillLearn = P3ProtoBufSerializer.Deserialize<ResSkillLearn>(stream);
				Debug.Log("RES_SKILL_LEARN result =[" + packetSkillLearn.result + "]");
				if (packetSkillLearn.result == ResSkillLearn.ResultCode.SUCCESS) {
					Debug.Log(string.Format("NRecv ResSkillLearn. HeroSN:{0}, SkillSlot:{1}({2},{3},{4}), MaterialHeroSN:{5}, MaterialSkillSlot:{6}({7}), Gold:{8}"
					                        , packetSkillLearn.hero_sn
					                        , packetSkillLearn.skill_slot
					                        , packetSkillLearn.skill_enchant_level
					                        , packetSkillLearn.skill_enchant_bonus
					                        , packetSkillLearn.skill_enchant_bonus_grade
					                        , packetSkillLearn.resource_hero_sn
					                        , packetSkillLearn.resource_skill_slot
					                        , packetSkillLearn.learn_skill_index
					                        , packetSkillLearn.current_gold
					                        ));
					if (_character.iSN != packetSkillLearn.hero_sn) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_LEARN. hero_sn error.");
						break;
					}
					
					if (_skill.iSlotIndex != packetSkillLearn.skill_slot) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_LEARN. slot error.");
						break;
					}
					
					// The learn reply is also matched against the material stored by
					// ProcSkillLearn.
					if (_materialCharacter.iSN != packetSkillLearn.resource_hero_sn) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_LEARN. resource_hero_sn error.");
						break;
					}
					
					if (_materialSkill.iSlotIndex != packetSkillLearn.resource_skill_slot) {
						Debug.Log("@@@ dralelor.RES_GAME_PROTOCOL.RES_SKILL_LEARN. resource_skill_slot error.");
						break;
					}
					
					// The analytics call reads the material character's data from dicCharacters,
					// so it runs before RemoveCharacter is called below. It is skipped when that
					// serial is no longer in the dictionary.
					if (P3GameMgr.Instance.dicCharacters.ContainsKey(packetSkillLearn.resource_hero_sn.ToString()) == true)
					{
						// Flurry
						int prevJewel = packetSkillLearn.spend_cash;
						P3Character materialCharacter = P3GameMgr.Instance.dicCharacters[packetSkillLearn.resource_hero_sn.ToString()];
						P3FlurryAnalytics.Instance.SkillEnchant((int)P3GameMgr.Instance.account.userLevel,	// player_level
						                                        (int)_character.tiCharacter.grade,	// worked_hero_grade
						                                        _character.tiCharacter.NSL_name(),	// worked_hero_name
						                                        (int)_skill.tiSkill.grade,	// worked_skill_grade
						                                        _character.GetSkillName(_skill.iSlotIndex),	// worked_skill_name
						                                        (int)materialCharacter.tiCharacter.grade,// material_hero_grade
						                                        materialCharacter.tiCharacter.NSL_name(),	// material_hero_name
						                                        P3String.GetSkillGrade(packetSkillLearn.learn_skill_index),	// material_skill_grade
						                                        P3String.GetSkillName(packetSkillLearn.learn_skill_index),	// material_skill_name
						                                        prevJewel	// diamond
						                                        );
					}
					
					// The enchant level and the learned skill index both come from the server.
					// Gold and jewels are updated only when the reply reports them as spent.
					_skill.iEnchantLevel = packetSkillLearn.skill_enchant_level;
					_skill.iLearnSkillIndex = packetSkillLearn.learn_skill_index;
					_skill.UpdateEnchantEffect();
					
					if (packetSkillLearn.spend_gold > 0)
					{
						P3GameMgr.Instance.iGold = packetSkillLearn.current_gold;
						P3GlobalDatas.UpdateGold();
					}
					if (packetSkillLearn.spend_cash > 0)
					{
						P3GameMgr.Instance.iJewel = packetSkillLearn.current_cash;
						P3GlobalDatas.UpdateJewel();
					}
					
					P3GameMgr.Instance.RemoveCharacter(packetSkillLearn.resource_hero_sn);
					
					ProcSkillLearnComplete();
				}
				else {
					string errMsg = string.Empty;
					switch (packetSkillLearn.result) {
					case ResSkillLearn.ResultCode.ERR_NOT_FOUND:
						errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_DB:
						errMsg = Util.NSL("테이블 데이터 오류입니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_HERO:
						errMsg = Util.NSL("영웅 정보가 잘못되었습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_SLOT:
						errMsg = Util.NSL("스킬 슬롯 정보가 잘못되었습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_HERO_:
						errMsg = Util.NSL("재료 영웅 정보가 잘못되었습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_SLOT_:
						errMsg = Util.NSL("재료 스킬 정보가 잘못되었습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_GOLD:
						errMsg = Util.NSL("골드가 부족합니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_MATERIAL_EFFECT:
						errMsg = Util.NSL("같은 효과의 스킬은 전수할 수 없습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_MATERIAL_ELEMENT:
						errMsg = Util.NSL("대상이 다른 스킬은 전수할 수 없습니다.");
						break;
					case ResSkillLearn.ResultCode.ERR_REQUIRE_LEVEL:
						errMsg = Util.NSL("스킬을 전수받기 위한 레벨이 부족합니다.");
						break;
					}
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("스킬 전수 실패"), errMsg);
				}
				break;
			// The body stream is created before the switch, so an unknown packet id is only
			// logged.
			default:
				Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
				break;
		}
	}
	#endregion
}
