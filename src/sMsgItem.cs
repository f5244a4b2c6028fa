using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A default value leaves every reference field null and every number zero. Being a struct, it is
/// copied on assignment, but reference fields such as targetObject and dicSelect stay shared
/// between copies.
/// </summary>
public struct sMsgItem
{
    public eMsgType msgType; ///< 메세지의 타입.

    public string strTitle; ///< 창의 타이틀.
    public string strMessage; ///< 창의 메세지.

    public P3Item item; ///< 구매 할 아이템.
    public eShopMode shopMode; ///< 상점의 모드.

    public P3Skill skill; ///< 배울 스킬.

    public GameObject targetObject; ///< 불러질 오브젝트.
    /// <summary>
    /// The targetFunc fields hold method names as strings, so the compiler does not check them
    /// against targetObject. Renaming a method needs the matching string changed too.
    /// </summary>
    public string targetFuncOk; ///< 예를 눌러서 호출될 함수.
    public string targetFuncCancel; ///< 아니오를 눌러서 호출된 함수.
    public string targetFuncClose; ///< x를 눌러서 호출된 함수.
    public string targetFuncA; ///< 함수 A.
    public string targetFuncB; ///< 함수 B.
    public string targetFuncC; ///< 함수 C.

    public eForgeMode forgeMode; ///< 강화의 종류.

    public int iMaterialItemIndex; ///< 강화의 재료 아이템
    public int iForgeTableIndex; ///< 강화 테이블키.

    public string targetFuncOkByCash; ///< 캐시를 넣어서 호출될 함수.
    public string targetFuncOkByGold; ///< 골드를 넣어서 호출될 함수.

    public bool bForgeComplete; ///< 강화를 성공하면 true, 실패하면 false이다.

    public P3Item materialItem; ///< 강화의 재료 아이템.

    public int iGold; ///< 필요 골드.

    public int iCharacterJobIndex; // 스킬 장착/해제 시에 쓰이는 인덱스.
    public P3Character character; // 스킬 장착/해제 시에 쓰이는 캐릭터.

    public bool isRetryHeroLevelUp; // 다시 영웅 레벨업 시킬때.
    public bool isUseCashForRetryHeroLevelUp;  // 캐시를 사용해서 다시 영웅 레벨업 시킬때.
    
    public int iMonsterIndex; // 격마전 승리 / 실패 몬스터 정보.
    public int iMonsterGrade; // 격마전 승리 / 실패 몬스터 정보.
    public int iMonsterLevel; // 격마전 승리 / 실패 몬스터 정보.

    public P3SuperBoss superBoss; // 격마전 승리 / 실패 몬스터 정보.

    public GainItems gainItems; // 획득 아이템들.
    public bool bWin; // 격마전 승리 / 실패 정보.
    public int iTotalDamage; // 격마전 승리 / 실패 정보.

    public P3Quest quest;   // 퀘스트.
    public bool    bQuestOpen; // 퀘스트 오픈.

    public P3Achievement achievement;   // 업적.

    public P3FloorClearMission floorClearMission; // 던전 클리어 미션.
    public P3EventFloorClearMission eventFloorMission;

    public bool bFirstMaxLevel; // 영웅이 만렙 - 성공.

    public bool bSucc;
    public P3Character sourceCharacter; // 만렙 영웅.
    public P3Character materialCharacter; // 재료 영웅.
    public P3Character resultCharacter; // 결과.

    public eElement elementType; // 속성.

    public int iHeroEnchantStoneGrade; // 영웅 강화석 강화시도.

    /// <summary>
    /// Keyed by long. A new struct leaves this null until it is assigned.
    /// </summary>
    public Dictionary<long, P3Character> dicSelect; // 영웅 강화석 강화시도 재료 영웅.

    public dralelor.ResDevilCastleReward castleReward; // 악마성 리워드.

    public bool isUp;

    public bool isLearnSkill;
    public int iGainCP;
    public bool bCPMaxLimit;

    public Vector3 position;    // 위치.
    public int iLocalPositionY;
}
