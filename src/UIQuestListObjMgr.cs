/*
 * A scroll-list row that shows one quest or one achievement: its condition text, a progress
 * percentage and bar, its completion or reward state, a reward icon and, for floor-clear or
 * material-clear quests, a type marker sprite. Each Init stores the item and the message target,
 * fills the info label, and then calls UpdateContents, which redraws the whole row. UpdateContents
 * also rewires the row's one button through scriptUIButtonMessage.functionName. In Progress state
 * the button calls OnClicked_Progress, which writes search indices into P3GlobalDatas and asks the
 * main scene to open the tower. In Complete state it calls OnClicked_Reward, which hands the item
 * to the target's reward method.
 */
using UnityEngine;

public class UIQuestListObjMgr : cUIScrollListBase
{
	// Inspector Assigned
	public GameObject goCheck;
	public UISprite spriteCompleteQuest;
	public UILabel labelInfo;
	public UILabel labelProgress;
	public UILabel labelComplete;
	public UILabel labelRewardComplete;
	public UIProgressBar progressBar;
	public UISprite spriteProgressBarForeground;
	public GameObject goButton;
	public UIButtonMessage scriptUIButtonMessage;
	public UIBattleRewardListObjMgr scriptUIBattleRewardListObjMgr;
	
	// Private
	private P3Quest _quest;
	/// <summary>
	/// Floor index returned by the quest's progress lookup; 0 means there is nowhere to go, so the
	/// progress button stays hidden.
	/// </summary>
	private int _iFloorIndexForQuestProgress;
	/// <summary>
	/// Filled through ref by the same lookup; a value above 0 selects material search instead of
	/// quest-floor search.
	/// </summary>
	private int _iMaterialIndexForQuestProgress;
	private P3Achievement _achievement;
	private GameObject _targetObject;
	/// <summary>
	/// Method name that OnClicked_Reward invokes on _targetObject, passing the completed quest or
	/// achievement.
	/// </summary>
	private string _rewardFunc;
	/// <summary>
	/// Written through ref by GetReqConditionString; it is used both as the percentage text and as
	/// the bar value.
	/// </summary>
	private float _fProgressValue;
	/// <summary>
	/// One instance is reused for every redraw; SetInfo overwrites it from the current quest or
	/// achievement.
	/// </summary>
	private P3BattleBoxReward _battleBoxReward = new P3BattleBoxReward();
	
	/// <summary>
	/// Reached only when UpdateContents has pointed the button here. For example, floor 3 with
	/// material 0 sets currSearchQuestFloorIndex to 3 and then opens the tower.
	/// </summary>
	private void OnClicked_Progress()
	{
		if (0 < _iFloorIndexForQuestProgress) {
			
			if (0 < _iMaterialIndexForQuestProgress) {
				P3GlobalDatas.currSearchMaterialFloorIndex = _iFloorIndexForQuestProgress;
				P3GlobalDatas.currSearchMaterialItemIndex = _iMaterialIndexForQuestProgress;
			} else {
				P3GlobalDatas.currSearchQuestFloorIndex = _iFloorIndexForQuestProgress;
			}
			
			// The main scene manager may be absent, so the navigation request is skipped in that
			// case.
			if( P3GlobalDatas.scriptMainSceneMgr != null ) {
				P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_MenuButton_Tower" , SendMessageOptions.DontRequireReceiver);		
			}
		}
	}
	
	/// <summary>
	/// Each Init leaves one of _quest and _achievement null, so only one branch can send. An item
	/// that is not in Complete state returns without sending anything.
	/// </summary>
	private void OnClicked_Reward()
	{
		if( _quest != null ) {
			if (_quest.state != eQuestState.Complete) {
				return;
			}
			
			if (_targetObject != null && _rewardFunc != null) {
				_targetObject.SendMessage(_rewardFunc, _quest, SendMessageOptions.DontRequireReceiver);
			}
		}
		if( _achievement != null ) {
			if (_achievement.state != eAchievementState.Complete) {
				return;
			}
			
			if (_targetObject != null && _rewardFunc != null) {
				_targetObject.SendMessage(_rewardFunc, _achievement, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void Init(P3Quest quest, GameObject targetObject, string rewardFunc)
	{
		_quest = quest;
		_achievement = null;
		_targetObject = targetObject;
		_rewardFunc = rewardFunc;
		
		// This must run before UpdateContents, because it is what sets _fProgressValue through
		// ref.
		labelInfo.text = _quest.GetReqConditionString(ref _fProgressValue);
		
		UpdateContents();
	}
	
	public void Init(P3Achievement achievement, GameObject targetObject, string rewardFunc)
	{
		_quest = null;
		_achievement = achievement;
		_targetObject = targetObject;
		_rewardFunc = rewardFunc;
		
		// As with quests, the label text and _fProgressValue come from the same call, before the
		// redraw.
		labelInfo.text = _achievement.GetReqConditionString(ref _fProgressValue);
		
		UpdateContents();
	}
	
	private void UpdateContents()
	{
		// Reset so that indices left from earlier content cannot survive into a state that has no
		// progress destination.
		_iFloorIndexForQuestProgress = 0;
		_iMaterialIndexForQuestProgress = 0;
		
		// Stays at Progress if neither a quest nor an achievement is set.
		eQuestState questState = eQuestState.Progress;
		
		if( _quest != null ) {
			questState = _quest.state;
		}
		if( _achievement != null ) {
			// The achievement state is cast to eQuestState, so the switch depends on the two enums
			// sharing numeric values.
			questState = (eQuestState)_achievement.state;
		}
		
		switch (questState) {
		case eQuestState.Progress:
			if (goCheck.activeSelf == true) {
				goCheck.SetActive(false);
			}
			
			labelProgress.enabled = true;
			// The value is truncated, not rounded: 0.456 gives 45.6, which shows as "45%".
			labelProgress.text = string.Format("{0}%" , (int)(_fProgressValue*100f) );
			
			labelComplete.gameObject.SetActive(false);
			labelRewardComplete.gameObject.SetActive(false);
			
			progressBar.value = _fProgressValue;
			
			// At exactly zero the foreground sprite is hidden, presumably so that no sliver of bar
			// is drawn.
			if (_fProgressValue == 0f) {
				spriteProgressBarForeground.enabled = false;
			} else {
				spriteProgressBarForeground.enabled = true;
			}
			
			if( _quest != null ) {
				// The material index comes back through ref alongside the floor index.
				_iFloorIndexForQuestProgress = _quest.GetFloorIndexForProgress( ref _iMaterialIndexForQuestProgress );
				
				if (_iFloorIndexForQuestProgress > 0) {
					if (goButton.activeSelf == false) {
						goButton.SetActive(true);
					}
					scriptUIButtonMessage.functionName = "OnClicked_Progress";
				} else {
					if (goButton.activeSelf == true) {
						goButton.SetActive(false);
					}
				}
			}
			else {
				// Achievements in progress never get a navigation button.
				if (goButton.activeSelf == true) {
					goButton.SetActive(false);
				}
			}
			
			break;
		case eQuestState.Complete:
			if (goCheck.activeSelf == true) {
				goCheck.SetActive(false);
			}
			
			labelProgress.enabled = false;
			labelComplete.gameObject.SetActive(true);
			labelRewardComplete.gameObject.SetActive(false);
			
			progressBar.value = 1f;
			spriteProgressBarForeground.enabled = true;
			
			if (goButton.activeSelf == false) {
				goButton.SetActive(true);
			}
			scriptUIButtonMessage.functionName = "OnClicked_Reward";
			
			break;
		// Reward already claimed: the check mark shows and the button is removed, so no second
		// claim is possible from this row.
		case eQuestState.RewardComplete:
			if (goCheck.activeSelf == false) {
				goCheck.SetActive(true);
			}
			
			labelProgress.enabled = false;
			labelComplete.gameObject.SetActive(false);
			labelRewardComplete.gameObject.SetActive(true);
			
			progressBar.value = 1f;
			spriteProgressBarForeground.enabled = true;
			
			if (goButton.activeSelf == true) {
				goButton.SetActive(false);
			}
			break;
		}
		
		if( _quest != null )
		{
			// The reward icon is rebuilt from the type, subtype and count that SetInfo derives
			// from the quest.
			_battleBoxReward.SetInfo(_quest);
			scriptUIBattleRewardListObjMgr.Init(_battleBoxReward.battleRewardType, _battleBoxReward.iSubType, _battleBoxReward.iCount, true);
		}
		
		if( _achievement != null ) {
			_battleBoxReward.SetInfo(_achievement);
			scriptUIBattleRewardListObjMgr.Init(_battleBoxReward.battleRewardType, _battleBoxReward.iSubType, _battleBoxReward.iCount, true);
		}
		
		// 최초클리어보상 퀘스트라면..
		if(_quest != null) {
			// Only FloorClear and MaterialClear quests show the marker, each with its own sprite;
			// every other quest hides it.
			if(_quest.tiQuest.req_func == (int)eReqFuncType.FloorClear ||
				_quest.tiQuest.req_func == (int)eReqFuncType.MaterialClear) {
				
				// 활성시킴..
				if(!spriteCompleteQuest.gameObject.activeSelf) {
					spriteCompleteQuest.gameObject.SetActive(true);
				}
				
				// 일반, 보상퀘스트에 따라 스프라이트 바꿔줌.
				
					
				if(_quest.tiQuest.req_func == (int)eReqFuncType.FloorClear) {
					spriteCompleteQuest.spriteName = "UI_QuestType04";
				} else {
					spriteCompleteQuest.spriteName = "UI_QuestType05";
				}
				
				
			} else {
				if(spriteCompleteQuest.gameObject.activeSelf) {
					spriteCompleteQuest.gameObject.SetActive(false);
				}
			}
			// 아니면 일반 퀘스트, 안켠다.
		} else {
			// Achievements never show the quest-type marker.
			if(spriteCompleteQuest.gameObject.activeSelf) {
				spriteCompleteQuest.gameObject.SetActive(false);
			}
		}
	}
}
