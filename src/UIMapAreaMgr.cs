/*
 * Drives one area tile on the tower map. Init chooses the background sprite from the tower type
 * and collects the dungeons that belong to this area or week from the Dungeon table.
 * UpdateAreaCompleteInfo sums mission and clear counts over those dungeons into a percentage
 * label. It then calls UpdateChapterAllMissionClearInfo, which shows the chapter-wide reward icon
 * from an achievement (Normal towers) or a quest (other types). When that reward is ready, a click
 * is routed back here and passed on to the tower panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMapAreaMgr : MonoBehaviour 
{
	public UISprite spriteAreaBG;
    public UISprite spriteAreaIcon;
    public GameObject goComplete;
	public UILabel labelComplete;

	public eTowerType towerType;
	public int iAreaIndex;
    public int iWeekIndex;

	public GameObject goChapterAllMissionClearRoot;
	public UIFloorMissionIconMgr scriptUIFloorMissionIconMgr;
	public UISprite spriteRewardReady;
	public UISprite spriteRewardReceived;

    /// <summary>
    /// These totals span every dungeon in _listDungeonsInArea and are rebuilt from zero on each
    /// UpdateAreaCompleteInfo.
    /// </summary>
    int _iMissionCount = 0;
    int _iClearMissionCount = 0;
    List<P3TIDungeon> _listDungeonsInArea = new List<P3TIDungeon>();

	/// <summary>
	/// Init sets at most one of these two and nulls the other; which one is non-null picks the
	/// branch in UpdateChapterAllMissionClearInfo.
	/// </summary>
	P3Quest _questChapterAllMissionClear;
	P3Achievement _achievementChapterAllMissionClear;

	public void Init(eTowerType towerType , int iAreaIndex, int iWeekIndex = 0)
	{
		this.towerType = towerType;
		this.iAreaIndex = iAreaIndex;
        this.iWeekIndex = iWeekIndex;

		// Normal towers look up an achievement by area index alone, while every other tower type
		// looks up a quest keyed by tower type, area and week.
		if(towerType == eTowerType.Normal)
		{
			_achievementChapterAllMissionClear = P3GameMgr.Instance.achievementMgr.GetAchievementForClearChapterAllMission(iAreaIndex);
			_questChapterAllMissionClear = null;
		}
		else
		{
			_achievementChapterAllMissionClear = null;
			_questChapterAllMissionClear = P3GameMgr.Instance.questMgr.GetQuestForClearChapterAllMission(towerType, iAreaIndex, iWeekIndex);
		}

		if(spriteAreaBG.gameObject.activeSelf == false)
			spriteAreaBG.gameObject.SetActive(true);

        switch(towerType)
        {
            case eTowerType.Elite:
            {
                // D02 pads the week to two digits, e.g. week 3 gives "BG_Area_Day03"; Elite also
                // shows its icon when one is assigned.
                spriteAreaBG.spriteName = string.Format("BG_Area_Day{0:D02}", iWeekIndex);
                
                if (spriteAreaIcon != null)
                {
                    if (spriteAreaIcon.gameObject.activeSelf == false)
                        spriteAreaIcon.gameObject.SetActive(true);

                    spriteAreaIcon.spriteName = "UI_Elite01";
                }
            }
            break;
            // Week and Element use the same week-based background as Elite but hide the icon.
            case eTowerType.Week:
            case eTowerType.Element:
            {
                spriteAreaBG.spriteName = string.Format("BG_Area_Day{0:D02}", iWeekIndex);

                if (spriteAreaIcon != null && spriteAreaIcon.gameObject.activeSelf == true)
                    spriteAreaIcon.gameObject.SetActive(false);
            }
            break;
            default :
            {
                // Normal and every other type use the area index, e.g. area 7 gives "BG_Area07".
                spriteAreaBG.spriteName = string.Format("BG_Area{0:D02}", iAreaIndex);
                
                if (spriteAreaIcon != null && spriteAreaIcon.gameObject.activeSelf == true)
                    spriteAreaIcon.gameObject.SetActive(false);
            }
            break;
        }

        // Cleared so a repeated Init does not add the dungeons twice.
        _listDungeonsInArea.Clear();

        int recordCount = P3TableMgr.Instance.GetCount(eTableType.Dungeon);

        // Records are fetched by index from 1 to the table count; missing rows and rows of another
        // tower type are skipped.
        for (int i = 1; i <= recordCount; i++)
        {
            P3TIDungeon dungeonData = P3TableMgr.Instance.GetData(eTableType.Dungeon, i) as P3TIDungeon;
            if (dungeonData == null || dungeonData.tower_type != (int)towerType)
                continue;

            // Normal matches on area_type and the three week-based types match on week; any other
            // tower type matches nothing, which leaves the list empty and the label at 0%.
            if ((towerType == eTowerType.Normal && iAreaIndex == dungeonData.area_type)
                || (towerType == eTowerType.Week && iWeekIndex == dungeonData.week)
                || (towerType == eTowerType.Elite && iWeekIndex == dungeonData.week)
                || (towerType == eTowerType.Element && iWeekIndex == dungeonData.week))
            {
                _listDungeonsInArea.Add(dungeonData);
            }
        }

        UpdateAreaCompleteInfo();
	}

    public void UpdateAreaCompleteInfo()
    {
        if (goComplete != null)
        {
            switch (towerType)
            {
                case eTowerType.Normal:
                    break;
                case eTowerType.Elite:
                    break;
                case eTowerType.Event:
                    break;
                case eTowerType.PVP:
                    break;
                case eTowerType.SuperBoss:
                    break;
                case eTowerType.Week:
                    break;
                case eTowerType.Element:
                    break;
            }

            // 이벤트/PVP/슈퍼보스 막기위해서 강제로 세팅
            if (goComplete.activeSelf == false)
                goComplete.SetActive(true);
        }

        // Reset before summing, because this method runs again whenever progress changes.
        _iMissionCount = 0;
        _iClearMissionCount = 0;

        foreach (P3TIDungeon tiDungeon in _listDungeonsInArea)
        {
            // A dungeon with no mission record adds nothing to either count.
            P3FloorClearMission floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(tiDungeon.index);
            if (floorClearMission == null)
                continue;

            _iMissionCount += floorClearMission.GetMissionCount();
            _iClearMissionCount += floorClearMission.GetClearMissionCount();            
        }

        // For example, 7 cleared of 12 gives 0.583 and the label shows "58%"; with no missions the
        // ratio is forced to 0 instead of dividing by zero.
        float fProcent = _iMissionCount > 0 ? (float)_iClearMissionCount / (float)_iMissionCount : 0f;
        
		if (labelComplete != null)
		{
			labelComplete.text = string.Format("{0}%", Mathf.RoundToInt(fProcent * 100));
		}

		UpdateChapterAllMissionClearInfo();
    }

	public void UpdateChapterAllMissionClearInfo()
	{
		// Tiles without this root show no chapter reward at all.
		if(goChapterAllMissionClearRoot == null)
			return;

		if(_achievementChapterAllMissionClear != null)
		{
			if(goChapterAllMissionClearRoot.activeSelf == false)
				goChapterAllMissionClearRoot.SetActive(true);
				
			// The icon, reward sprites and click target all assume the root's child references are
			// assigned.
			scriptUIFloorMissionIconMgr.Init(_achievementChapterAllMissionClear.tiAchievement);

			switch(_achievementChapterAllMissionClear.state)
			{
			// Complete means the reward can be claimed: the ready mark shows and a click calls
			// OnClicked_ChapterAllMissionClearReward on this object.
			case eAchievementState.Complete:
				scriptUIFloorMissionIconMgr.SetEnable();
				spriteRewardReady.gameObject.SetActive(true);
				spriteRewardReceived.gameObject.SetActive(false);
				scriptUIFloorMissionIconMgr.SetClickEvent(gameObject, "OnClicked_ChapterAllMissionClearReward");
				break;
			case eAchievementState.RewardComplete:
				scriptUIFloorMissionIconMgr.SetEnable();
				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(true);
				// Once the reward has been received, the click target is cleared so the icon no
				// longer routes here.
				scriptUIFloorMissionIconMgr.SetClickEvent(null, null);
				break;
			default:
				scriptUIFloorMissionIconMgr.SetDisable();
				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(false);
				break;
			}
		}
		else if(_questChapterAllMissionClear != null)
		{
			if(goChapterAllMissionClearRoot.activeSelf == false)
				goChapterAllMissionClearRoot.SetActive(true);
				
			scriptUIFloorMissionIconMgr.Init(_questChapterAllMissionClear.tiQuest);

			switch(_questChapterAllMissionClear.state)
			{
			case eQuestState.Complete:
				scriptUIFloorMissionIconMgr.SetEnable();
				spriteRewardReady.gameObject.SetActive(true);
				spriteRewardReceived.gameObject.SetActive(false);
				scriptUIFloorMissionIconMgr.SetClickEvent(gameObject, "OnClicked_ChapterAllMissionClearReward_Quest");
				break;
			case eQuestState.RewardComplete:
				scriptUIFloorMissionIconMgr.SetEnable();
				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(true);
				scriptUIFloorMissionIconMgr.SetClickEvent(null, null);
				break;
			default:
				scriptUIFloorMissionIconMgr.SetDisable();
				spriteRewardReady.gameObject.SetActive(false);
				spriteRewardReceived.gameObject.SetActive(false);
				break;
			}
		}
		else
		{
			// With neither an achievement nor a quest, the reward root is hidden.
			if(goChapterAllMissionClearRoot.activeSelf == true)
				goChapterAllMissionClearRoot.SetActive(false);
		}
	}

	void OnClicked_ChapterAllMissionClearReward()
	{
		// The stored achievement is passed on only if the tower panel has registered itself;
		// otherwise the click does nothing.
		if(P3GlobalDatas.scriptPanelTowerMgr != null)
		{
			P3GlobalDatas.scriptPanelTowerMgr.Proc_ChapterAllMissionClearReward(_achievementChapterAllMissionClear);
		}
	}

	void OnClicked_ChapterAllMissionClearReward_Quest()
	{
		if(P3GlobalDatas.scriptPanelTowerMgr != null)
		{
			P3GlobalDatas.scriptPanelTowerMgr.Proc_ChapterAllMissionClearReward_Quest(_questChapterAllMissionClear);
		}
	}
}
