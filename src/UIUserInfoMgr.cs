/*
 * Top bar showing user info in one of two modes. In own-account mode (Init with no argument) it
 * reads the account and counters from P3GameMgr.Instance. In friend mode (Init with a friend) it
 * shows only that friend's face, nickname and level. UpdateAllInfo switches the currency, letter,
 * quest, friend and option groups on or off by mode, fills the badges in own mode, and always
 * finishes with level and exp. The component registers itself in P3GlobalDatas.scriptUIUserInfoMgr
 * so other code can call the single-item Update methods to refresh one value.
 */
using UnityEngine;

public class UIUserInfoMgr : MonoBehaviour 
{
	// FriendRoom
	
	public UISprite			spriteUserFace;
	public UILabel			labelUserLevel;
	public UILabel 			labelUserNickName;
	public UISlider         sliderUserExp;	
	
	public GameObject		goJewelRoot;
	public UILabel 			labelJewel;
	
	public GameObject		goGoldRoot;
	public UILabel 			labelGold;
	
	public GameObject		goDPRoot;
	public UILabel 			labelDPPoint;
	
	public GameObject		goLetterRoot;
	
	public GameObject		goNewLetterIcon;
	public UILabel			labelNewLetterCount;
	
	
	public GameObject		goQuestRoot;
	public GameObject		goNewQuestRewardIcon;
	
	public GameObject		goFriendRoot;

	public GameObject		goNewFriendEventIcon;
	public UILabel			labelNewFriendEventCount;
	
	public GameObject		goOptionRoot;
	
	public GameObject 		goButtonUserExpUp;

	/// <summary>
	/// Read by UpdateAllInfo, UpdateUserLevelAndExpInfo and UpdateDPPointInfo to choose which data
	/// source is shown.
	/// </summary>
	private bool				_bFriendMode = false;
	private P3Friend			_friend = null;

	// Use this for initialization
	void Awake() 
	{
		// Awake and OnEnable both register, so the most recently enabled instance becomes the
		// global one.
		if(P3GlobalDatas.scriptUIUserInfoMgr != this)
			P3GlobalDatas.scriptUIUserInfoMgr = this;
	}
	
	void OnEnable()
	{
		if(P3GlobalDatas.scriptUIUserInfoMgr != this)
			P3GlobalDatas.scriptUIUserInfoMgr = this;
	}
	
	void OnDisable()
	{
		// Clears the global only when it still points here, so disabling a stale instance does not
		// unregister a newer one.
		if(P3GlobalDatas.scriptUIUserInfoMgr == this)
			P3GlobalDatas.scriptUIUserInfoMgr = null;
	}
	
	void Start () 
	{
		// Start calls own-mode Init, so a friend-mode Init made before Start would be overwritten
		// by it.
		this.Init();
	}
	
	
	public void Init()
	{	
		this._bFriendMode = false;
		this._friend = null;
		
		this.UpdateAllInfo();
	}
	
	public void Init(P3Friend friend)
	{
		this._bFriendMode = true;
		// friend must be non-null, because UpdateAllInfo and UpdateUserLevelAndExpInfo read its
		// fields without checks.
		this._friend = friend;
		
		this.UpdateAllInfo();
	}
	
	public void UpdateAllInfo()
	{
		if(this._bFriendMode)
		{
			// Friend mode hides every own-account group, including the exp-up button.
			if(goJewelRoot.activeSelf)
				goJewelRoot.SetActive(false);

			if(goGoldRoot.activeSelf)
				goGoldRoot.SetActive(false);
			
			if(goDPRoot.activeSelf)
				goDPRoot.SetActive(false);
			
			if(goLetterRoot.activeSelf)
				goLetterRoot.SetActive(false);

			if(goQuestRoot.activeSelf)
				goQuestRoot.SetActive(false);
			
			if(goFriendRoot.activeSelf)
				goFriendRoot.SetActive(false);

			if(goOptionRoot.activeSelf)
				goOptionRoot.SetActive(false);
			
			if(goButtonUserExpUp.activeSelf)
				goButtonUserExpUp.SetActive(false);
			

			this.spriteUserFace.spriteName = P3String.GetFaceIconFileName(_friend.iRepresentHeroIndex, false);
			this.labelUserNickName.text = _friend.strUserNick;
		}
		else
		{
			if(!goJewelRoot.activeSelf)
				goJewelRoot.SetActive(true);
			
			if(!goGoldRoot.activeSelf)
				goGoldRoot.SetActive(true);
			
			if(!goDPRoot.activeSelf)
				goDPRoot.SetActive(true);
			
			if(!goLetterRoot.activeSelf)
				goLetterRoot.SetActive(true);
			
			if(!goQuestRoot.activeSelf)
				goQuestRoot.SetActive(true);
			
			if(!goFriendRoot.activeSelf)
				goFriendRoot.SetActive(true);
			
			if(!goOptionRoot.activeSelf)
				goOptionRoot.SetActive(true);
			
			// The exp-up button is hidden in both modes.
			if(goButtonUserExpUp.activeSelf)
				goButtonUserExpUp.SetActive(false);
			
			this.spriteUserFace.spriteName = P3String.GetFaceIconFileName((int)P3GameMgr.Instance.account.iRepresentHeroIndex, false);
			this.labelUserNickName.text = P3GameMgr.Instance.account.userNickName;
	        // The badges refresh only in own mode, since their groups are hidden for a friend.
	        this.UpdateJewelInfo();
			this.UpdateGoldInfo();
			this.UpdateDPPointInfo();
			this.UpdateLettetInfo();
			this.UpdateQuestInfo();
			this.UpdateFriendInfo();
		}
		// Level and exp are updated after the branch for both modes.
		this.UpdateUserLevelAndExpInfo();
	}
	
	public void UpdateUserLevelAndExpInfo()
	{
		if(this._bFriendMode)
		{
			labelUserLevel.text = P3String.GetLevelString(_friend.iUserLevel);
			
			// A friend's exp is not shown, so the slider is emptied.
			this.sliderUserExp.value = 0;
		}
		else
		{
			this.labelUserLevel.text = P3String.GetLevelString((int)P3GameMgr.Instance.account.userLevel);
	
			// Current exp over the amount needed to level up; for example, 300 of 1200 gives 0.25.
			this.sliderUserExp.value = ((float)P3GameMgr.Instance.account.userExp / (float)P3GameMgr.Instance.account.GetRequireExpForLevelUp());
		}
	}
	
	public void UpdateDPPointInfo()
	{
		// In friend mode the DP label is left unchanged.
		if(this._bFriendMode)
		{
			
		}
		else
		{
			this.labelDPPoint.text = string.Format("{0}/{1}", P3GameMgr.Instance.iDP, P3GameMgr.Instance.iMaxDP);
		}
	}
	
	public void UpdateJewelInfo()
	{
        // The count is cast to int before comma formatting.
        this.labelJewel.text = Util.GetCommaString((int)P3GameMgr.Instance.iJewel);
	}
	
	public void UpdateGoldInfo()
	{
        this.labelGold.text = Util.GetCommaString((int)P3GameMgr.Instance.iGold);
	}
	
	
	/// <summary>
	/// A positive new-letter count shows the icon and the number. Zero or less hides the icon and
	/// writes "0".
	/// </summary>
	public void UpdateLettetInfo()
	{
		// NewLetter는 갱신되지 않은 상태로 가능하다며 편지함 정보를 가져온 후 호출해줘야한다.
		// 0이 되었을 때 교체되어야 하고 1이상일 때 교체되어야 한다.
		
		if(P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount > 0)
		{
			if(goNewLetterIcon.activeSelf == false)
				goNewLetterIcon.SetActive(true);
			
			this.labelNewLetterCount.text = P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount.ToString();
		}
		else
		{
			if(goNewLetterIcon.activeSelf == true)
				goNewLetterIcon.SetActive(false);
			
			this.labelNewLetterCount.text = "0";
		}	
		
		
	}
	
	public void UpdateQuestInfo()
	{
		// Both managers recount before the totals are summed; for example, 2 quest rewards plus 1
		// achievement reward gives 3, which shows the icon. This badge has no number label.
		P3GameMgr.Instance.questMgr.UpdateRewardCount();
		P3GameMgr.Instance.achievementMgr.UpdateRewardCount();
		
		int count = P3GameMgr.Instance.questMgr.iTotalQuestRewardCount + P3GameMgr.Instance.achievementMgr.iAchievementRewardCount;
		
		if(count > 0)
		{
			if(goNewQuestRewardIcon.activeSelf == false)
				goNewQuestRewardIcon.SetActive(true);		
		}
		else
		{
			if(goNewQuestRewardIcon.activeSelf == true)
				goNewQuestRewardIcon.SetActive(false);			
		}		
		

		
	}
	
	public void UpdateFriendInfo()
	{
		// Same rule as letters: a positive count shows the icon with the number, otherwise it is
		// hidden and the label reads "0".
		if(P3GameMgr.Instance.friendListMgr.iNewFriendEventCount > 0)
		{
			if(goNewFriendEventIcon.activeSelf == false)
				goNewFriendEventIcon.SetActive(true);
			
			this.labelNewFriendEventCount.text = P3GameMgr.Instance.friendListMgr.iNewFriendEventCount.ToString();
		}
		else
		{
			if(goNewFriendEventIcon.activeSelf == true)
				goNewFriendEventIcon.SetActive(false);
			
			this.labelNewFriendEventCount.text = "0";
		}					
		
	}
	
}
