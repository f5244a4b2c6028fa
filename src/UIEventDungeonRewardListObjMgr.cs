/*
 * Builds one row of an event dungeon rank reward list, showing a rank label, a message and up to
 * two reward icons. Init clears the row with Reset, writes the labels, then passes the rank entry
 * to UpdateReward. UpdateReward takes reward icon objects from P3PrefabMemoryPoolMgr and parents
 * them under the reward root objects. OnDisable hands those pooled objects back and clears the
 * slots, so the next Init fetches fresh ones.
 */
using UnityEngine;

public class UIEventDungeonRewardListObjMgr : cUIScrollListBase {
	public UISprite spriteBG;
	public UILabel 	labelLevel;
	public UILabel 	labelInfo;
	
    public GameObject[]					    aGoRewardRoot = new GameObject[3];
    public UIBattleRewardListObjMgr[]		aScriptUIBattleRewardListObjMgr = new UIBattleRewardListObjMgr[3];
	public UISprite[]						aSpriteRewardBG = new UISprite[3];

	void OnDisable() {
        // The loop starts at 1 because UpdateReward increments its slot index before use, so slot
        // 0 is never filled. UpdateBG(true) runs before each object goes back to the pool.
        for (int i = 1; i < aScriptUIBattleRewardListObjMgr.Length; i++) {
            if (aScriptUIBattleRewardListObjMgr[i] != null) {
                aScriptUIBattleRewardListObjMgr[i].UpdateBG(true);
                P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, aScriptUIBattleRewardListObjMgr[i].gameObject);
                aScriptUIBattleRewardListObjMgr[i] = null;
            }
        }
	}

	void Reset() {
        // Hides the reward roots and background sprites from index 1 up, matching the slots
        // UpdateReward fills. Any icon objects that are still pooled here stay assigned and are
        // reused.
        for (int i = 1; i < aGoRewardRoot.Length; i++) {
            if (aGoRewardRoot[i].activeSelf == true) {
                aGoRewardRoot[i].SetActive(false);
            }
        }

        for (int i = 1; i < aSpriteRewardBG.Length; i++) {
            if (aSpriteRewardBG[i] != null) {
                aSpriteRewardBG[i].enabled = false;
            }
        }
	}

    public void Init(dralelor.EventDungeonRankRewardList rewardList, int iIndex) {
        Reset();

        // 순위형
        dralelor.EventDungeonRankRewardInfo rewardInfo = rewardList.list[iIndex];
        // Chooses among three rank label forms: 5/5 shows "5", 11/0 shows "11 ~" with no upper
        // bound, and 4/10 shows "4 ~ 10".
        if (rewardInfo.rank_min == rewardInfo.rank_max) {
            labelLevel.text = string.Format("{0}", rewardInfo.rank_min);

        } else {
            if (rewardInfo.rank_max == 0) {
                labelLevel.text = string.Format("{0} ~", rewardInfo.rank_min);
            } else {
                labelLevel.text = string.Format("{0} ~ {1}", rewardInfo.rank_min, rewardInfo.rank_max);
            }
        }

        labelInfo.text = rewardInfo.message;

        UpdateReward(rewardInfo);
    }

	// 보상 정보를 화면에 출력
    void UpdateReward(dralelor.EventDungeonRankRewardInfo info) {
        int iCurrSlotIndex = 0;
        if (info != null) {
	        // Checks only the two reward fields. A reward type of 0 takes no slot, so the filled
	        // rewards are packed from slot 1. For example, if reward_type1 is 0 and reward_type2
	        // is set, the second reward goes into slot 1.
	        for (int iRewardCount = 2, iRewardIndex = 1; iRewardIndex <= iRewardCount; iRewardIndex++) {

                // _None은 Init하지 않는다.
                if (iRewardIndex == 1 && info.reward_type1 == 0) {
                    continue;
                }
                if (iRewardIndex == 2 && info.reward_type2 == 0) {
                    continue;
                }

                iCurrSlotIndex++;
                // Stops once the slot index passes the end of the icon array, so a short array
                // shows fewer rewards.
                if (iCurrSlotIndex >= aScriptUIBattleRewardListObjMgr.Length) {
                    Debug.Log("@@@ UpdatePVPLeagueReward. iCurrSlotIndex >= aScriptRewardMgr.Length");
                    break;
                }

                if (aGoRewardRoot[iCurrSlotIndex].activeSelf == false) {
                    aGoRewardRoot[iCurrSlotIndex].SetActive(true);
                }

                // Fetches a pooled icon only for an empty slot. A slot kept from an earlier Init
                // is reused without another fetch.
                if (aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] == null) {
                    GameObject goMng = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, aGoRewardRoot[iCurrSlotIndex].transform);
                    aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] = goMng.GetComponent<UIBattleRewardListObjMgr>();
                }
		        eBattleRewardType eBattleRewardType = eBattleRewardType._None;

                if (iRewardIndex == 1) {
                    eBattleRewardType = aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].AddPostTypeToRewardType(info.reward_type1);
				    aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].Init(eBattleRewardType, info.reward_index1, info.reward_count1, true, false, false);

                } else {
                    eBattleRewardType = aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].AddPostTypeToRewardType(info.reward_type2);
				    aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].Init(eBattleRewardType, info.reward_index2, info.reward_count2, true, false, false);
                }
                aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].UpdateBG(false);
            }
        }
	}
}
