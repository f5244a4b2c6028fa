/*
 * Shows a popup asking whether to raise a user skill's level. ShowForLevelUp fills the labels,
 * picks either a single confirm button or a buy/cancel pair, wires the caller's delegates to them,
 * and scales the window open. Close scales the window to zero and then deactivates the object.
 * Both animations ignore the time scale, so they still run when Time.timeScale is zero.
 */
using UnityEngine;

public class UIUserSkillMessageMgr : MonoBehaviour {

	public GameObject goBlackBG = null;
	public GameObject goWindowRoot = null;
	public UILabel  labelTitle = null;				// @ ex) '유저 스킬 강화', '유저 스킬 초기화'
	public UILabel labelUserSkillInfo = null;			// @ ex) 이름, 종류, 설명, 강화 수치, 강화 결과 수치
	public UILabel  labelMessage = null;				// @ ex) 강화할 수 있는 상태인지, 강화 가능한지 알려줌.
	public GameObject goButtonRoot = null;
	public UIButton btnModeBuy_Ok = null;
	public UIButton btnModeBuy_Cancel = null;
	public UIButton btnModeConfirm_Ok = null;


	private P3TIUserSkill	_tiUserSkill = null;
	private int				_iUserSkillLevel = 0;


	public void Close()
	{
		ShowCloseAni();
	}




	//============================================================
	void CloseComplete()
	{
		this.gameObject.SetActive(false);
	}
	void ShowOpenAni()
	{
		// Grows from whatever scale goWindowRoot already has, such as zero after a previous close.
		iTween.ScaleTo( goWindowRoot, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack) );
	}
	/// <summary>
	/// Passing a method name replaces CloseComplete as the callback, so the object then stays
	/// active unless that method deactivates it.
	/// </summary>
	void ShowCloseAni( string targetFunc = null )
	{
		if(targetFunc == null)
			iTween.ScaleTo( goWindowRoot, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CloseComplete", "oncompletetarget", this.gameObject ) );
		else
			iTween.ScaleTo( goWindowRoot, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", targetFunc, "oncompletetarget", this.gameObject ) );
	}


	public void ShowForLevelUp(P3TIUserSkill		tiUserSkill,		int				iUserSkillLevel,
	                           EventDelegate		edOk,				EventDelegate	edCancel,			EventDelegate edConfirm)
	{
		_tiUserSkill = tiUserSkill;
		_iUserSkillLevel = iUserSkillLevel;
		
		this.gameObject.SetActive(true);


		// For level 5 of a skill whose max_lv is 5, the title ends in 5/5, and the first check
		// below selects the maximum-level message.
		labelTitle.text = string.Format("{0} : {1}/{2}", Util.NSL("유저 스킬 강화", string.Empty), iUserSkillLevel, tiUserSkill.max_lv);
		
		bool	isEnbaleCheck = false;
		bool	isShowButton = false;

		// The checks run in order: maximum level, then whether the skill's floor is open, then
		// remaining points. Only when all of them pass can the player confirm the level up.
		if(iUserSkillLevel >= tiUserSkill.max_lv)
		{
			labelMessage.text = string.Format("[c][ff0000]{0}[-][/c]", Util.NSL("유저 스킬이 최대 레벨입니다.", string.Empty));
			
			isEnbaleCheck = true;
			isShowButton = false;	// @ 강화 불가능... 확인 버튼만 보여줌
		}
		else if(!P3GameMgr.Instance.userSkillMgr.IsOpenFloor((eUserSkillGroupType)tiUserSkill.tab, tiUserSkill.floor))
		{
			labelMessage.text = string.Format("[c][ff0000]{0}[-][/c]", Util.NSL("상위 단계의 유저 스킬 포인트가 부족합니다.", string.Empty));
			
			isEnbaleCheck = true;
			// Still true here and passed on to GetUserSkillInfo, even though this case shows only
			// the confirm button.
			isShowButton = true;
		}
		else if(P3GameMgr.Instance.userSkillMgr.iLeftUserSkillPoint <= 0)
		{
			labelMessage.text = string.Format("[c][ff0000]{0}[-][/c]", Util.NSL("유저 스킬 포인트가 부족합니다.", string.Empty));
			
			isEnbaleCheck = true;
			isShowButton = true;
		}
		else
		{
			labelMessage.text = Util.NSL("강화하시겠습니까?", string.Empty);
			
			isEnbaleCheck = false;
			isShowButton = true;
		}


		// @ 유저 스킬 내용 설정 : 스킬 아이콘(강화 수치 복사) 이름, 종류, 설명, 현재 강화 수치 복사, 다음 레벨 강화 결과를 미리 보여줌 ==> new message text
		labelUserSkillInfo.text = _tiUserSkill.GetUserSkillInfo( iUserSkillLevel, isShowButton, true );


		
		if(isEnbaleCheck)
		{
			if(		btnModeBuy_Ok.gameObject.activeSelf)
				btnModeBuy_Ok.gameObject.SetActive(false);
			if(		btnModeBuy_Cancel.gameObject.activeSelf)
				btnModeBuy_Cancel.gameObject.SetActive(false);
			if(!	btnModeConfirm_Ok.gameObject.activeSelf)
				btnModeConfirm_Ok.gameObject.SetActive(true);
			
			// oneShot removes the delegate after it fires, and clearing before adding keeps
			// delegates from earlier calls from piling up on the reused buttons.
			edConfirm.oneShot = true;
			btnModeConfirm_Ok.onClick.Clear();
			btnModeConfirm_Ok.onClick.Add(edConfirm);
		}
		else
		{
			if(!	btnModeBuy_Ok.gameObject.activeSelf)
				btnModeBuy_Ok.gameObject.SetActive(true);
			if(!	btnModeBuy_Cancel.gameObject.activeSelf)
				btnModeBuy_Cancel.gameObject.SetActive(true);
			if(		btnModeConfirm_Ok.gameObject.activeSelf)
				btnModeConfirm_Ok.gameObject.SetActive(false);
			
			edOk.oneShot = true;
			edCancel.oneShot = true;
			btnModeBuy_Ok.onClick.Clear();
			btnModeBuy_Ok.onClick.Add(edOk);
			btnModeBuy_Cancel.onClick.Clear();
			btnModeBuy_Cancel.onClick.Add(edCancel);
		}


		// ani
		ShowOpenAni();
	}

};
