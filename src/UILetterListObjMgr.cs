/*
 * Shows one mailbox letter in a scroll list: the sender's icon and name, the message, either the
 * attachment or a confirm button, and the time left before the letter is deleted. Init stores the
 * letter and the target for the receive click. UpdateContents fills the row and copies the
 * deletion time, and UpdateDeleteTime writes the remaining-time label. Update calls
 * UpdateDeleteTime again whenever the server clock's second changes. The receive click sends the
 * letter itself to the target by SendMessage, and the bLetterListObjAdded flag is kept on the
 * letter rather than on this object.
 */
using UnityEngine;
using System;

/// <summary>
/// 우편함 리스트 오브젝트 담당 매니저.
/// 
/// </summary>
public class UILetterListObjMgr : cUIScrollListBase 
{
    public UIFriendIconMgr scriptFriendIconMgr;
    public UILabel labelSendUserName;
    public UILabel labelMessage;

    public UIButton buttonRecv;
    public UIBattleRewardListObjMgr scriptUIBattleRewardListObjMgr;

    public UILabel labelLeftDeleteTime;
    public GameObject goConfirmButtonSprite;
    
    public GameObject goSpriteDotLine;     ///< 영웅 시트 아래 dot line

    private P3Letter _letter = null;
    private GameObject _targetObject;
    private string _targetRecvFunc = null;

    /// <summary>
    /// The server time of the last label refresh. Update compares only its Second field.
    /// </summary>
    private DateTime _dtCurrentTime;
    private DateTime _dtDeleteTime;  ///< 추가로, 삭제해야할 시간. 1초마다 삭제가 임박했는지 확인하는 용도로 쓰이는 것

    [HideInInspector]
    public bool bLetterListObjAdded
    {
        get
        {
            // Reads and writes go to the letter, so the flag follows the letter data. With no
            // letter set, reads give false and writes are dropped.
            if (_letter != null)
            {
                return _letter.bLetterListObjAdded;
            }
            return false;
        }
        set
        {
            if (_letter != null)
            {
                _letter.bLetterListObjAdded = value;
            }
        }
    }

    private void Awake()
    {
    }

    private void Update()
    {
        // Only the Second fields are compared. A stored 10:00:05 against a server time of 10:00:06
        // differs, so the new time is stored and the label redone, giving roughly one refresh per
        // second rather than one per frame.
        if (false == _dtCurrentTime.Second.Equals(Util.GetDateTimeNowByServer().Second))
        {
            _dtCurrentTime = Util.GetDateTimeNowByServer();
            UpdateDeleteTime();

        }
    }

    private void Reset()
    {
    }


    private void OnClicked_Recv()
    {
        Debug.Log("OnClicked_Recv");
        // The letter itself is the message argument. DontRequireReceiver keeps a target without
        // that method from raising an error.
        if (_targetObject != null && _targetRecvFunc != null)
            _targetObject.SendMessage(_targetRecvFunc, _letter, SendMessageOptions.DontRequireReceiver);
    }

    public void Init(P3Letter letter, GameObject targetObject, string targetRecvFunc)
    {
        _letter = letter;
        _targetObject = targetObject;
        _targetRecvFunc = targetRecvFunc;

        // UpdateContents must run first, because it copies the deletion time that UpdateDeleteTime
        // formats.
        UpdateContents();
        UpdateDeleteTime();
    }

    private void UpdateContents()
    {
        // The letter must be non-null here; nothing in this method checks it.
        scriptFriendIconMgr.Init(_letter.iSendUserSN, _letter.iSendHeroIndex);

        labelSendUserName.text = _letter.strSendUserName;

        labelMessage.text = _letter.strMessage;

        // Message-only letters show the confirm button sprite and hide the reward icon. Every
        // other type hides the button sprite and shows the reward icon, which is created under
        // buttonRecv the first time it is needed.
        if (_letter.letterAttachType == eLetterAttachType.OnlyMsg)
        {
            // 버튼 보이기
            if (false == goConfirmButtonSprite.activeSelf)
                goConfirmButtonSprite.SetActive(true);

            if (scriptUIBattleRewardListObjMgr != null && scriptUIBattleRewardListObjMgr.gameObject.activeSelf)
                scriptUIBattleRewardListObjMgr.gameObject.SetActive(false);
        }
        else
        {
            // 보상 보이기
            if (goConfirmButtonSprite.activeSelf)
                goConfirmButtonSprite.SetActive(false);


            // 보상 아이템 UI
            if (scriptUIBattleRewardListObjMgr == null)
            {
                GameObject goItemObj = Util.AddPrefabsObject("ui/prefBattleRewardListObj", buttonRecv.transform);
                scriptUIBattleRewardListObjMgr = goItemObj.GetComponent<UIBattleRewardListObjMgr>();
            }

            if (false == scriptUIBattleRewardListObjMgr.gameObject.activeSelf)
                scriptUIBattleRewardListObjMgr.gameObject.SetActive(true);
        }

        // Each attach type maps to one reward kind. Types that carry a sub item pass
        // iLetterAttachType2 as the sub type and the others pass 0, and every call passes
        // iLetterAttachValue as the count. OnlyMsg does nothing, so the reward icon, which may not
        // exist for such letters, is never touched.
        switch (_letter.letterAttachType)
        {
            // 팬텀 스톤
            case eLetterAttachType.DP:                
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.DP, 0, _letter.iLetterAttachValue, true);
                break;
            // 로열 코인
            case eLetterAttachType.BP:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.BP, 0, _letter.iLetterAttachValue, true);
                break;
            // 골드
            case eLetterAttachType.Gold:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.Gold, 0, _letter.iLetterAttachValue, true);
                break;
            // 쥬얼
            case eLetterAttachType.Jewel:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.Jewel, 0, _letter.iLetterAttachValue, true);
                break;
            // 유저 경험치
            case eLetterAttachType.UserExp:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.UserExp, 0, _letter.iLetterAttachValue, true);
                break;
            // 재료
            case eLetterAttachType.Material:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.Material, _letter.iLetterAttachType2, _letter.iLetterAttachValue, true);
                break;
            // 장비, 소환석, 소울소환석, 에테르소환석, 아이템 선택상자
            case eLetterAttachType.Item:
            case eLetterAttachType.SummonStone:
            case eLetterAttachType.SoulSummonStone:
            case eLetterAttachType.EtherSummonStone:
            case eLetterAttachType.ItemSummonStone:
            case eLetterAttachType.HeroChoice:
                // All these item-like types share the Item reward view, with iLetterAttachType2
                // passed as the sub type.
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.Item, _letter.iLetterAttachType2, _letter.iLetterAttachValue, true);
                break;
            // 영웅
            case eLetterAttachType.Hero:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.Hero, _letter.iLetterAttachType2, _letter.iLetterAttachValue, true);
                break;
            // 원소
            case eLetterAttachType.Element:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.Element, _letter.iLetterAttachType2, _letter.iLetterAttachValue, true);
                break;
            // 영웅 강화석
            case eLetterAttachType.HeroEnchantStone:
                // For enchant stones the sub type is not iLetterAttachType2 itself but the grade
                // that Util.GetHeroEnchantStoneGradeByItemIndex derives from it.
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.HeroEnchantStone, Util.GetHeroEnchantStoneGradeByItemIndex(_letter.iLetterAttachType2), _letter.iLetterAttachValue, true);
                break;
            // 시뮬레이션 던전 입장권
            case eLetterAttachType.SimulationTicket:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.SimulationTicket, 0, _letter.iLetterAttachValue, true);
                break;
            // 메세지 단품
            case eLetterAttachType.OnlyMsg:
                break;
            // 닉네임 변경권
            case eLetterAttachType.ChangeNick:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.ChangeNick, 0, _letter.iLetterAttachValue, true);
                break;
            // 골드 부스트
            case eLetterAttachType.GoldBoost:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.GoldBoost, 0, _letter.iLetterAttachValue, true);
                break;
            // 경험치 부스트
            case eLetterAttachType.ExpBoost:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.ExpBoost, 0, _letter.iLetterAttachValue, true);
                break;
            // 정액제
            case eLetterAttachType.FixedCharge:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.FixedCharge, 0, _letter.iLetterAttachValue, true);
                break;
			// 프리미엄 입장권
            case eLetterAttachType.PremiumSimulationTicket:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.PremiumSimulationTicket, 0, _letter.iLetterAttachValue, true);
                break;
			// SP
            case eLetterAttachType.SP:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.SP, 0, _letter.iLetterAttachValue, true);
                break;
            // USP
            case eLetterAttachType.USP:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.USP, 0, _letter.iLetterAttachValue, true);
                break;
            // 우정 포인트
            case eLetterAttachType.PP:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.PP, 0, _letter.iLetterAttachValue, true);
                break;
			// 인벤 영웅 확장 슬롯
            case eLetterAttachType.InvenHeroSlot:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.InvenHeroSlot, 0, _letter.iLetterAttachValue, true);
                break;
		    // 인벤 아이템 확장 슬롯
            case eLetterAttachType.InvenItemSlot:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.InvenItemSlot, 0, _letter.iLetterAttachValue, true);
                break;
            // 슈퍼보스 회차 입장권
            case eLetterAttachType.SuperBossKey:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.SuperBossKey, 0, _letter.iLetterAttachValue, true);
                break;
            // 딥심층 입장권
            case eLetterAttachType.AbyssDungeonTicket:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.AbyssDungeonTicket, 0, _letter.iLetterAttachValue, true);
                break;
            // 희망의 빛
            case eLetterAttachType.CP:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.CP, 0, _letter.iLetterAttachValue, true);
                break;
            // 에테르 선택 상자
            case eLetterAttachType.ChangeEtherTicket:
                scriptUIBattleRewardListObjMgr.Init(eBattleRewardType.ChangeEtherTicket, 0, _letter.iLetterAttachValue, true);
                break;

            default:
                // Unknown types only log. The reward icon was already made active above, but its
                // Init is not called.
                Debug.Log("@@@ LetterAttachType error! : " + _letter.letterAttachType);
                break;
        }

        // Copied here so the per-second refresh can reuse it without going back to the letter.
        _dtDeleteTime = _letter.dtDeleteTime;
    } 

    private void UpdateDeleteTime()
    {
        // The label is a fixed prefix followed by the text that Util.GetLeftTimeStringFromDateTime
        // gives for the stored deletion time.
        labelLeftDeleteTime.text = string.Format("{0}{1}", "残り", Util.GetLeftTimeStringFromDateTime(_dtDeleteTime, false, false));
    }
}
