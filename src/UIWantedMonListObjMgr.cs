/*
 * A list row for one wanted super boss, shown in full or simple mode. Init stores the boss, the
 * mode and a callback, draws the row, and hides the buttons. UpdateContents switches between
 * cleared and uncleared looks, shows the HP detail only in full mode, then UpdateGradeStar shows
 * either a star row or a single grade sprite. Each SetButton method shows exactly one of three
 * buttons and replaces the callback. Clicks pass through gates, set
 * P3GlobalDatas.bUseJewelForSuperBossGo, and open ShowWantedMonMessage, whose OK calls
 * AttackWantedMobOk to send the boss to the target.
 */
using UnityEngine;


public class UIWantedMonListObjMgr : MonoBehaviour 
{
	public UISprite spriteBG;
	public GameObject goClear;

	public GameObject goBossInfoRoot;
	
	public UISprite spriteFaceIcon;
	/// <summary>
	/// Only indexes 1 to 6 are used by UpdateGradeStar.
	/// </summary>
	public UISprite[] aSpriteGradeStars = new UISprite[7];
	public UISprite spriteFaceElementBG;


	public UISprite spriteBossElement;	
	
	public GameObject goDetailRoot;
	public UILabel labelBossName;	
	public UISlider sliderBossHP;
	public UILabel labelLeftTime;
	
	public GameObject goButtonRoot;
	
	public UIButton buttonGO_Key;
	public UILabel labelGOKeyCount;
	
	public UIButton buttonGO_Jewel;
	public UILabel labelGOJewelCount;
	
	public UIButton buttonReset;
	public UILabel labelResetJewelCount;

	public GameObject goGradeRoot;
	public UISprite  spriteGrade;


	private P3SuperBoss _superBoss;
	/// <summary>
	/// True hides the detail root and shows the single grade sprite instead of stars.
	/// </summary>
	private bool _isSimpleMode;
	
	private GameObject _targetObject;
	private string _targetFunc;

	
	
	private bool _bUpdateLeftTime = true;

	

    /// <summary>
    /// Used as the dialog's cancel callback name. The notices in this class instead pass
    /// "CloseMessage" on SystemMsgMgr's own object.
    /// </summary>
    private void OnClicked_CloseMessage()
    {
        SystemMsgMgr.Instance.CloseMessage();
    }
	
	void OnClick()
	{
		if(this._superBoss == null)
			return;
		
		// Rows without a callback ignore clicks, before any sound plays.
		if(this._targetObject == null || _targetFunc == null)
			return;

		P3SoundPlayer.Touch01();
		
		// A cleared boss shows a notice; only this click path checks it.
		if(this._superBoss.iClearableCount <= 0)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("이미 퇴치한 토끼단입니다.", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");	
			return;
		}
		
		// Here a key shortage shows a notice, while OnClicked_GoKey returns silently.
		if(P3GameMgr.Instance.iSuperBossSummonKey < P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("추적기가 부족하여 토끼단을 찾을 수 없습니다.", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");	
			return;
		}
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty())
			return;
		
		// Each entry point sets this global before opening the dialog, so a value from an earlier
		// click never carries over.
		P3GlobalDatas.bUseJewelForSuperBossGo = false;
		SystemMsgMgr.Instance.ShowWantedMonMessage(this._superBoss, this.gameObject, "AttackWantedMobOk", "OnClicked_CloseMessage");
	}
	
	
	
	public void OnClicked_GoKey()
	{
		if(this._superBoss == null)
			return;
		
		if(this._targetObject == null || _targetFunc == null)
			return;

		P3SoundPlayer.Touch01();
		
		if(P3GameMgr.Instance.iSuperBossSummonKey < P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON)
		{
			return;
		}
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty())
			return;
		
		P3GlobalDatas.bUseJewelForSuperBossGo = false;
		SystemMsgMgr.Instance.ShowWantedMonMessage(this._superBoss, this.gameObject, "AttackWantedMobOk", "OnClicked_CloseMessage");
	}
	
	
	public void OnClicked_GoJewel()
	{
		if(this._superBoss == null)
			return;
		
		if(this._targetObject == null || _targetFunc == null)
			return;
		
		P3SoundPlayer.Touch01();
		
		// The jewel path checks the jewel balance against WANTED_GO_JEWEL_COUNT instead of
		// checking keys.
		if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughJewel((int)P3Constant.WANTED_GO_JEWEL_COUNT, true))
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty())
			return;
		
		
		P3GlobalDatas.bUseJewelForSuperBossGo = true;
		SystemMsgMgr.Instance.ShowWantedMonMessage(this._superBoss, this.gameObject, "AttackWantedMobOk", "OnClicked_CloseMessage");
	}

	public void OnClicked_ResetWanted()
	{
		if(this._superBoss == null)
			return;
		
		if(this._targetObject == null || _targetFunc == null)
			return;
		
		P3SoundPlayer.Touch01();
		
		// Checks jewels against the reset cost, then opens the same attack dialog and callback
		// with the jewel flag false.
		if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughJewel((int)P3Constant.WANTED_RESET_JEWEL_COUNT, true))
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty())
			return;
		
		
		P3GlobalDatas.bUseJewelForSuperBossGo = false;
		SystemMsgMgr.Instance.ShowWantedMonMessage(this._superBoss, this.gameObject, "AttackWantedMobOk", "OnClicked_CloseMessage");
	}

	void AttackWantedMobOk()
	{
		Debug.Log("AttackWantedMobOk");
		
		// Passes the boss as the single argument; a target lacking the method is silently ignored.
		if(this._targetObject != null)
			this._targetObject.SendMessage(_targetFunc, this._superBoss, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Init(P3SuperBoss superBoss, bool isSimpleMode, GameObject targetObject, string targetFunc)
	{
		this._superBoss = superBoss;
		this._isSimpleMode = isSimpleMode;
		
		this._targetObject = targetObject;
		this._targetFunc = targetFunc;
		
		// Set true only in full mode.
		this._bUpdateLeftTime = (this._isSimpleMode == false);
		
		this.UpdateContents();
		
		// The buttons stay hidden until a SetButton method is called after Init.
		if(this.goButtonRoot.activeSelf)
			this.goButtonRoot.SetActive(false);
	}
	
	void UpdateContents()
	{
		if(this._superBoss == null)
			return;
		
		
		if(this._superBoss.tiMonster == null)
			return;
		
		this.labelBossName.text = string.Format("Lv {0}\n{1}", this._superBoss.iLevel, this._superBoss.tiMonster.NSL_name());



		
		// The icon number is padded to three digits, so 5 becomes "005".
		this.spriteFaceIcon.spriteName = string.Format("{0:D03}", this._superBoss.tiDungeonSuperBoss.icon);
		this.spriteFaceElementBG.color = Util.GetElementColor2((eElement)Util.Decrypt(this._superBoss.tiMonster.element_type));
		// The D03 specifier has no effect on a string argument, so the name is the crystal icon
		// file name followed by "_2".
		this.spriteBossElement.spriteName = string.Format("{0:D03}_2", P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(this._superBoss.tiMonster.element_type)));

		
		// A positive clearable count gives the normal background with info shown. Zero or less
		// gives the cleared background and the clear marker, and hides the info.
		if(this._superBoss.iClearableCount > 0)
		{
			this.spriteBG.spriteName = "BG_Wanted01";
			this.goClear.SetActive(false);
		
			if(this.goBossInfoRoot.activeSelf == false)
				this.goBossInfoRoot.SetActive(true);

		}
		else
		{
			this.spriteBG.spriteName = "BG_Wanted01B";
			this.goClear.SetActive(true);

			if(this.goBossInfoRoot.activeSelf == true)
				this.goBossInfoRoot.SetActive(false);
		}
		
		if(_isSimpleMode)
		{
			if(this.goDetailRoot.activeSelf)
				this.goDetailRoot.SetActive(false);
		}
		else
		{
			if(this.goDetailRoot.activeSelf == false)
				this.goDetailRoot.SetActive(true);
			
			// The HP ratio is computed only in full mode, where the slider is visible.
			this.sliderBossHP.value = (float)this._superBoss.iHP/(float)this._superBoss.iMaxHP;
		}
		
		this.UpdateGradeStar();
	}
	
	void UpdateGradeStar()
	{
		int max_grade = 0;
		// The star count comes from mob1_grade.
		max_grade = this._superBoss.tiDungeonSuperBoss.mob1_grade;
		
		if(this._isSimpleMode)
		{
			// _isSimpleMode = DropItemPreview
			// sprite_grade
			// goGradeRoot.activeSelf = false
			// spriteGrade.gameObject.activeSelf = true

			if(this.spriteGrade == null)
				return;
			
			// Simple mode hides the star row and shows the single grade sprite instead.
			if(this.goGradeRoot != null && this.goGradeRoot.activeSelf == true)
				this.goGradeRoot.SetActive(false);
			
			if(this.spriteGrade.gameObject.activeSelf == false)
				this.spriteGrade.gameObject.SetActive(true);
			
			
			this.spriteGrade.spriteName = P3String.GetJobGradeIconFileName(max_grade);
		}
		else
		{
			// goGradeRoot.activeSelf = true
			// spriteGrade.gameObject.activeSelf = false
	
			if(this.goGradeRoot == null || _superBoss == null || _superBoss.tiDungeonSuperBoss == null) 
				return;
			
			if(this.goGradeRoot.activeSelf == false)
				this.goGradeRoot.SetActive(true);
			
			if(this.spriteGrade != null && this.spriteGrade.gameObject.activeSelf == true)
				this.spriteGrade.gameObject.SetActive(false);
			
			// Stars up to max_grade are shown; grade 4 shows 1 to 4 and hides 5 and 6, and any
			// grade above 6 shows all six.
			for (int i = 1; i <= 6; i++)
			{
				if (i <= max_grade)
                    this.aSpriteGradeStars[i].gameObject.SetActive(true);
                else
                    this.aSpriteGradeStars[i].gameObject.SetActive(false);
			}		
			
			// The x offset is 10 * (1 - max_grade): grade 1 gives 0 and grade 4 gives -30.
			this.goGradeRoot.transform.localPosition = new Vector3(10 * (1 - max_grade), this.goGradeRoot.transform.localPosition.y, this.goGradeRoot.transform.localPosition.z);
		}
		
	}
	

    /// <summary>
    /// Each SetButton variant activates only its own button and overwrites the callback set in
    /// Init.
    /// </summary>
    public void SetButtonGo_Key(int iKeyCount, GameObject targetObject, string targetFunc)
    {
        if (this.goButtonRoot.activeSelf == false)
            this.goButtonRoot.SetActive(true);
        if (this.buttonGO_Key.gameObject.activeSelf == false)
            this.buttonGO_Key.gameObject.SetActive(true);
        if (this.buttonGO_Jewel.gameObject.activeSelf == true)
            this.buttonGO_Jewel.gameObject.SetActive(false);
        if (this.buttonReset.gameObject.activeSelf == true)
            this.buttonReset.gameObject.SetActive(false);

        this._targetObject = targetObject;
        this._targetFunc = targetFunc;
        // The label shows the passed count only; the click gates read P3GameMgr and P3Constant
        // instead.
        this.labelGOKeyCount.text = iKeyCount.ToString();
    }

    public void SetButtonGo_Jewel(int iJewelCount, GameObject targetObject, string targetFunc)
    {
        if (this.goButtonRoot.activeSelf == false)
            this.goButtonRoot.SetActive(true);
        if (this.buttonGO_Key.gameObject.activeSelf == true)
            this.buttonGO_Key.gameObject.SetActive(false);
        if (this.buttonGO_Jewel.gameObject.activeSelf == false)
            this.buttonGO_Jewel.gameObject.SetActive(true);
        if (this.buttonReset.gameObject.activeSelf == true)
            this.buttonReset.gameObject.SetActive(false);

        this._targetObject = targetObject;
        this._targetFunc = targetFunc;
        this.labelGOJewelCount.text = iJewelCount.ToString();
    }

    public void SetButtonReset(int iJewelCount, GameObject targetObject, string targetFunc)
    {
        if (this.goButtonRoot.activeSelf == false)
            this.goButtonRoot.SetActive(true);

        if(this.buttonGO_Key.gameObject.activeSelf == true)
            this.buttonGO_Key.gameObject.SetActive(false);
        if (this.buttonGO_Jewel.gameObject.activeSelf == true)
            this.buttonGO_Jewel.gameObject.SetActive(false);
        if (this.buttonReset.gameObject.activeSelf == false)
            this.buttonReset.gameObject.SetActive(true);

        this._targetObject = targetObject;
        this._targetFunc = targetFunc;
        this.labelResetJewelCount.text = iJewelCount.ToString();
    }

}
