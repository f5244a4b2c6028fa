/*
 * Fills one floor row of a user skill tree. It shows up to five skill icons, colors the background
 * by skill group, dims locked floors, and sets the arrow and level text that lead to the next
 * floor. Icon slot 0 is never used, so list entry i maps to icon slot i.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUserSkillFloorMgr : MonoBehaviour {
	public UISprite spriteBG;
	public UIGrid gridUserSkill;
	public UILabel labelFloor;
	public GameObject goArrowRoot;
	public UISprite spriteArrow;
	public UILabel labelFloorLevel;

	public UIUserSkillIconMgr[] aUserSkillIconMgr = new UIUserSkillIconMgr[6];// slot 0번은 사용하지 않는다.=>grid slot

	private eUserSkillGroupType		_userSkillGroupType = eUserSkillGroupType.Max;
	private int						_iUserSkillGroupFloor = 0;

	//============================================================
	void Awake()
	{
		// @ 예외처리,
		// UIUserSkillIcon 오브젝트에 UIDragScrollView 컴포넌트 달아 주기
		for (int i=1; i<aUserSkillIconMgr.Length; ++i)
		{
			// Adds a UIDragScrollView to any icon that lacks one, so a drag that starts on an icon
			// still scrolls the surrounding view.
			if(aUserSkillIconMgr[i].gameObject.GetComponent<UIDragScrollView>() == null)
			{
				aUserSkillIconMgr[i].gameObject.AddComponent<UIDragScrollView>();
			}
		}
	}
	
	void Reset()
	{
		for (int i=1; i<aUserSkillIconMgr.Length; ++i)
		{
			if(aUserSkillIconMgr[i].gameObject.activeSelf)
				aUserSkillIconMgr[i].gameObject.SetActive(false);
		}

	}

	public void Init(PanelUserSkillMgr panelUserSkillMgr, eUserSkillGroupType userSkillGroupType, int iUserSkillGroupFloor, List<P3TIUserSkill> listTIUserSkill, bool isEnableFloor, bool isMaxFloor)
	{
		_userSkillGroupType = userSkillGroupType;
		_iUserSkillGroupFloor = iUserSkillGroupFloor;

		// Hides every slot first, so slots for skipped or absent entries stay hidden after
		// re-initialization.
		Reset();
		P3TIUserSkill	tiUserSkill = null;
		// Starts at 1 to match the unused slot 0; the list must not hold more entries than
		// aUserSkillIconMgr.
		for (int i=1; i<listTIUserSkill.Count; ++i)
		{
			tiUserSkill = listTIUserSkill[i];
			
			// @ type 0은 스킬을 뚫어주기 위한 0레벨 스킬이므로 제외
			if(tiUserSkill.type1 == eUserSkillType.none)
				continue;

			if(!aUserSkillIconMgr[i].gameObject.activeSelf)
				aUserSkillIconMgr[i].gameObject.SetActive(true);

			// init
			aUserSkillIconMgr[i].Init(tiUserSkill, panelUserSkillMgr.gameObject, "OnClicked_UserSkillIcon");


			// check : 아직 오픈되지 않았으면 아이콘을 회색으로...
			if(!isEnableFloor)
				aUserSkillIconMgr[i].SetGrayColor();
			else
				aUserSkillIconMgr[i].SetWhiteColor();
		}
		
		
		// Any group other than the three listed keeps the previous sprite name.
		switch (_userSkillGroupType) 
		{
		case eUserSkillGroupType.Attack:
			spriteBG.spriteName = "BG_S_12R";
			break;
		case eUserSkillGroupType.Defence:
			spriteBG.spriteName = "BG_S_12B";
			break;
		case eUserSkillGroupType.Util:
			spriteBG.spriteName = "BG_S_12";
			break;
		}
		

		if(isEnableFloor)
			spriteBG.alpha = 1.0f;
		else
			spriteBG.alpha = 0.4f;

		labelFloor.text = string.Format(Util.NSL("{0}단계", string.Empty), _iUserSkillGroupFloor );
		if(isMaxFloor)
		{
			// @ 다음층이 없음. 화살표 비활성화
			if(goArrowRoot.activeSelf)
				goArrowRoot.SetActive(false);
		}
		else
		{
			// @ 다음 층으로 가기 위한 정보 설정
			if(!goArrowRoot.activeSelf)
				goArrowRoot.SetActive(true);
			
			// The arrow sprite shows whether the floor after this one is already open.
			spriteArrow.spriteName = P3GameMgr.Instance.userSkillMgr.IsOpenFloor(_userSkillGroupType, _iUserSkillGroupFloor+1 ) ? "UI_DownArrow01" : "UI_DownArrow02";
			// Shows the total skill level on this floor against the level required to open the
			// next one, for example 3/5.
			labelFloorLevel.text = string.Format("{0}/{1}",
			                                     P3GameMgr.Instance.userSkillMgr.GetTotalUserSkillLevelOnFloor(_userSkillGroupType, _iUserSkillGroupFloor),
			                                     P3GameMgr.Instance.userSkillMgr.GetReqLevelForNextFloor(_userSkillGroupType, _iUserSkillGroupFloor+1));
		}


	}


};
