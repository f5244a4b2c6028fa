/*
 * Drives one reward box on the battle result screen. Init resets the widget and fills it from a
 * P3BattleBoxReward, showing either a closed box icon that pulses when openable or the revealed
 * reward when the reward is already marked opened. OnClicked_Box reveals the reward once: it sends
 * the reward to a target object, swaps the icon for the reward list object or a hero model, shows
 * name and description labels, and plays the open effect. _boxReward, _bBoxOpenable, _bBoxOpened
 * and _listTypeNum are set by Init and read by the later calls, so Init must run before clicks,
 * hero loading or hero info. OnClickHeroInfo pauses the reward skip timer for the current scene
 * type before opening the hero info popup.
 */
using System.Collections;
using UnityEngine; 

public class UIBattleRewardBoxMgr : MonoBehaviour 
{
	/// <summary>
	/// Overwritten by Init with its argument on every call.
	/// </summary>
	public int iBoxIndex;

	/// <summary>
	/// Assigned in the Inspector, but Awake replaces it with the TweenScale found on (or added to)
	/// goBoxIconRoot, so the pulse always scales the icon root.
	/// </summary>
	public TweenScale tsButtonBox;
	public UIButton scriptButtonBox;
	public GameObject goBoxIconRoot;
	public UISprite	spriteBoxIcon;
	public UIBattleRewardListObjMgr scriptBattleListObj;
	public ParticleSystem psBoxOpenEffect;

	public UILabel  labelItemName;
	public UILabel  labelItemDesc;

	public GameObject goHeroRoot;
	public GameObject goHeroPosition;
	public GameObject goHero;

	public UISprite spriteGrade;
	public UISprite spriteElement;
	public UILabel  labelName;
	public GameObject goButtonHeroDetail;
	public UITexture textureHeroPortrait;


	/// <summary>
	/// Read only by RewardPause; while SetRewardMgr has not been called, RewardPause does nothing.
	/// </summary>
	private UIBattleRewardMgr _rewardMgr = null;

    void Awake()
    {
        // This lookup must come before Reset, because Reset reads tsButtonBox to stop the tween
        // and restore the scale.
        tsButtonBox = goBoxIconRoot.gameObject.GetComponent<TweenScale>();

        if (tsButtonBox == null)
        {
            // A created tween pulses between scale 1.0 and 0.95 every 0.5 s in PingPong style and
            // stays disabled until Init plays it for an openable box.
            tsButtonBox = goBoxIconRoot.gameObject.AddComponent<TweenScale>();
            tsButtonBox.from = new Vector3(1.0f, 1.0f, 1f);
            tsButtonBox.to = new Vector3(0.95f, 0.95f, 1f);
            tsButtonBox.duration = 0.5f;
            tsButtonBox.style = UITweener.Style.PingPong;
            tsButtonBox.enabled = false;
        }
        Reset();
        // playOnAwake is cleared and the DestoryObject component on the effect is turned off, so
        // the effect plays only when OnClicked_Box calls Play.
        psBoxOpenEffect.GetComponent<DestoryObject>().enabled = false;
        psBoxOpenEffect.playOnAwake = false;
    }


	public void SetRewardMgr( UIBattleRewardMgr reward_mgr )
	{
		_rewardMgr = reward_mgr;
	}


	public void RewardPause( bool val )
	{
		if( _rewardMgr != null )
			_rewardMgr.SkipTimerPause( val );
	}


    /// <summary>
    /// Uses the same test that guards OnClicked_Box, so callers can check before sending a click.
    /// </summary>
    public bool CanBoxOpen()
    {
        return (_bBoxOpenable && !_bBoxOpened);
    }


    public P3BattleBoxReward GetP3BattleBoxReward()
    {
        return _boxReward;
    }


    /// <summary>
    /// _bBoxOpenable is set only by Init; _bBoxOpened is cleared by Reset and set by Init for an
    /// already opened reward or by a successful click.
    /// </summary>
    private bool _bBoxOpenable = false;
    private bool _bBoxOpened = false;
    /// <summary>
    /// The collider stays on but isEnabled is false, so the button is inert until Init enables it
    /// for an openable box. Reset also hides the icon and list object, stops the pulse at scale one
    /// and stops the effect.
    /// </summary>
    private void Reset()
    {
        _bBoxOpened = false;
        scriptButtonBox.collider.enabled = true;
        scriptButtonBox.isEnabled = false;

        scriptButtonBox.gameObject.SetActive(true);

        if (spriteBoxIcon.gameObject.activeSelf)
            spriteBoxIcon.gameObject.SetActive(false);

        if (scriptBattleListObj != null && scriptBattleListObj.gameObject.activeSelf)
            scriptBattleListObj.gameObject.SetActive(false);

        if (tsButtonBox != null && tsButtonBox.enabled)
        {
            tsButtonBox.enabled = false;
            tsButtonBox.gameObject.transform.localScale = Vector3.one;
        }

        if (psBoxOpenEffect != null)
            psBoxOpenEffect.Stop();
    }

	public void OnClicked_Box()
	{
        if (_bBoxOpenable && !_bBoxOpened)
        {
            // DontRequireReceiver means a target without a method named _boxOpenFunc produces no
            // error.
            if (_targetObject != null && _boxOpenFunc != null)
            {
                _targetObject.SendMessage(_boxOpenFunc, _boxReward, SendMessageOptions.DontRequireReceiver);
            }

            if (spriteBoxIcon.gameObject.activeSelf)
                spriteBoxIcon.gameObject.SetActive(false);


            // The reveal is built only while the list object is hidden; Init hides it for unopened
            // boxes, so this branch runs on their first click.
            if ( !scriptBattleListObj.gameObject.activeSelf )
            {
                if (_boxReward.battleRewardType == eBattleRewardType.Hero)
                {
                    // A hero reward in list type 1 shows the hero model unless Time.timeScale is
                    // exactly 6, in which case the list icon is shown instead; every other list
                    // type shows the list icon.
                    if( _listTypeNum == 1 )
                    {
                        if (Time.timeScale != 6f)
                            LoadHero(_boxReward.iSubType);
                        else
                            scriptBattleListObj.gameObject.SetActive(true);
                    }
                    else
                    {
                        scriptBattleListObj.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (goHeroRoot)
                        goHeroRoot.SetActive(false);
                    scriptBattleListObj.gameObject.SetActive(true);
                }


                SetItemDescription( true );

                // Box types above 3 (for example 4) resize the list object's material sprite to
                // its native size.
                if( _boxReward.iBoxType > 3 )
                {
                    scriptBattleListObj.spriteMaterial.MakePixelPerfect();
                }
            }

            // The button is hidden after opening; together with _bBoxOpened this stops a second
            // reveal.
            tsButtonBox.enabled = false;
            scriptButtonBox.gameObject.transform.localScale = Vector3.one;
            scriptButtonBox.gameObject.SetActive(false);

            // Stop before Play restarts the particle from the beginning even if it was still
            // running.
            psBoxOpenEffect.Stop();
            psBoxOpenEffect.Play();

            _bBoxOpened = true;
        }
	}

	/// <summary>
	/// Builds a P3Character from the job index and shows its grade, element and name. Normal heroes
	/// get a 3D model under goHeroPosition, created only while goHero is null, so an existing model
	/// is kept whatever iJobIndex is. Exp and Joker heroes are drawn with a portrait texture
	/// instead.
	/// </summary>
	private void LoadHero(int iJobIndex)
	{
        _character = new P3Character();
        _character.SetNewInfo(iJobIndex);

        switch ((eHeroType)_character.tiCharacter.hero_type)
		{
			case eHeroType.Normal:
				if (goHero == null)
				{
					goHero = P3AniObjectMgr.Instance.GetAniObject(eAniObjectType.Player, iJobIndex);
					goHero.transform.parent = goHeroPosition.transform;
					goHero.transform.localPosition	= Vector3.zero;
					goHero.transform.localScale		= Vector3.one;
				}

				// Normal heroes use the 3D model, so the portrait texture is hidden and cleared.
				if (textureHeroPortrait.enabled == true)
					textureHeroPortrait.enabled	= false;

				textureHeroPortrait.mainTexture = null;

				break;
			case eHeroType.Exp:
				if (textureHeroPortrait.enabled == false)
					textureHeroPortrait.enabled	= true;
				textureHeroPortrait.mainTexture	= Util.AddTexture_HeroType_Exp();
				// The portrait is bottom-pivoted at the origin and sized to its native pixels, so
				// it stands on the hero position like a model would.
				textureHeroPortrait.pivot = UIWidget.Pivot.Bottom;
				textureHeroPortrait.transform.localPosition = Vector3.zero;
				textureHeroPortrait.MakePixelPerfect();
				break;
			case eHeroType.Joker:
				if (textureHeroPortrait.enabled == false)
					textureHeroPortrait.enabled	= true;
				textureHeroPortrait.mainTexture	= Util.AddTexture_HeroType_Joker();
				textureHeroPortrait.pivot = UIWidget.Pivot.Bottom;
				textureHeroPortrait.transform.localPosition = Vector3.zero;
				textureHeroPortrait.MakePixelPerfect();
				break;
		}

        spriteGrade.spriteName = P3String.GetJobGradeIconFileName(_character.tiCharacter.grade);
        // The table stores element_type in encrypted form; it goes through Util.Decrypt before
        // being cast to eElement.
        spriteElement.spriteName = P3String.GetElementCrystalIconFileName( (eElement)Util.Decrypt(_character.tiCharacter.element_type) );
        labelName.text = P3String.GetCharacterName(_character);

		goHeroRoot.SetActive(true);

		// The idle animation is started from a coroutine rather than directly.
		StartCoroutine(HeroHappyAni());

        if (goHero != null)
        {
            // GetComponentInChildren checks the object itself first, so this returns goHero's own
            // Transform and only the root object's layer is changed.
            Transform transformHero = goHero.GetComponentInChildren<Transform>();
            transformHero.gameObject.layer = 21;        // UIHero의 Layer
        }

	}

	/// <summary>
	/// Set only by LoadHero; while it is null, OnClickHeroInfo does nothing.
	/// </summary>
	P3Character _character = null;

    public void OnClickHeroInfo()
    {   // 능력치 확인
        if (_character != null)
        {
            // The timer is found through the scene's global battle data rather than through
            // _rewardMgr. Scene types not listed open the info without pausing anything.
            switch (P3GlobalDatas.BattleSceneType)
            {
                case BattleSceneDefine.cSceneType.eDungeon:
                case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
                case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
                case BattleSceneDefine.cSceneType.EventNpcBuy:
                case BattleSceneDefine.cSceneType.EventNpcPresent:
                    {
                        var ui_battle_reward_mgr = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.
                            GetComponent<UIBattleRewardMgr>();
                        if (ui_battle_reward_mgr != null)
                            ui_battle_reward_mgr.SkipTimerPause(true);
                    }
                    break;
                case BattleSceneDefine.cSceneType.eSuperBoss:
                    {
                        var ui_battle_reward_mgr = P3GlobalBattleDatas._superbossbase.ui_super_boss_result;
                        if (ui_battle_reward_mgr != null)
                            ui_battle_reward_mgr.SkipTimerPause(true);
                    }
                    break;
            }

            // SystemMsgMgr gets "HideHeroInfo" as the callback to call on its own object when the
            // info closes.
            SystemMsgMgr.Instance.ShowHeroInfo(_character, SystemMsgMgr.Instance.gameObject, "HideHeroInfo");
        }
    }
    
    private IEnumerator HeroHappyAni()
    {
        // Two end-of-frame waits leave frames after LoadHero before the model's animation is
        // played.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (goHero != null)
            goHero.GetComponent<SmoothMoves.BoneAnimation>().Play("idle_04");
    }

	/// <summary>
	/// Adds a test log line for the reward. Only box types 1 to 3 get a prefix label, and boxes
	/// that are not openable lose it. For example, an openable type 3 box with 500 Gold logs the
	/// type 3 label followed by "500 Gold", inside brackets.
	/// </summary>
	private void TestLog( P3BattleBoxReward boxReward )
	{
		string type = string.Empty;
		string log = string.Empty;

		switch ( boxReward.iBoxType )
		{
			case 3: type = Util.NSL("금상자: ", string.Empty); break;
			case 2: type = Util.NSL("은상자: ", string.Empty); break;
			case 1: type = Util.NSL("나무상자: ", string.Empty); break;
		}

		if ( !_bBoxOpenable )
			type = string.Empty;

		log = string.Format("[{0}{1}]", type, GetRewardItemString(boxReward) );
		NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_REWARD, log);
	}

    private P3BattleBoxReward _boxReward = null;
    private GameObject _targetObject = null;
    private string _boxOpenFunc = null;
    private int _listTypeNum = 1;
    /// <summary>
    /// Reset runs first so nothing from an earlier reward remains. A null boxReward leaves the box
    /// reset with its button disabled.
    /// </summary>
    public void Init(int iBoxIndex, P3BattleBoxReward boxReward, bool bOpenable, GameObject targetObject, string boxOpenFunc, int iListTypeNum)
    {
        Reset();

        this.iBoxIndex = iBoxIndex;
        _boxReward = boxReward;
        _bBoxOpenable = bOpenable;
        _targetObject = targetObject;
        _boxOpenFunc = boxOpenFunc;
        _listTypeNum = iListTypeNum;

        if (_boxReward != null)
        {
            // Logging is skipped when the scene type's numeric value is 0 or the list type is not
            // 1.
            if ( (int)P3GlobalDatas.BattleSceneType != 0 && iListTypeNum == 1 )
                TestLog( boxReward );

            // The list object is activated before its Init call and hidden again below when the
            // box is still closed.
            if (!scriptBattleListObj.gameObject.activeSelf)
                scriptBattleListObj.gameObject.SetActive(true);

            scriptBattleListObj.Init(_boxReward.battleRewardType, GetElementSubType(_boxReward), _boxReward.iCount, true, false, false);

            // An already opened reward is shown directly, with no SendMessage, pulse or particle
            // effect.
            if (boxReward.bOpened)
            { // 이미 상자가 열려있는 케이스
			    _bBoxOpened = true;

                if (_boxReward.battleRewardType == eBattleRewardType.Hero)
                {
                    scriptBattleListObj.gameObject.SetActive(false);

                    if (_listTypeNum == 1)
                        LoadHero(_boxReward.iSubType);
                    else
                        scriptBattleListObj.gameObject.SetActive(true);
                }
                else
                {
                    if (goHeroRoot)
                        goHeroRoot.SetActive(false);

                    scriptBattleListObj.gameObject.SetActive(true);
                }

                if (spriteBoxIcon.gameObject.activeSelf)
                    spriteBoxIcon.gameObject.SetActive(false);

                SetItemDescription( true );
            }
            else
            {
                // A closed box shows the icon for its box type at native size, with the icon root
                // moved back to the origin and the hero and list objects hidden.
                _bBoxOpened = false;

                SetItemDescription( false );

                if (!spriteBoxIcon.gameObject.activeSelf)
                    spriteBoxIcon.gameObject.SetActive(true);

                spriteBoxIcon.spriteName = P3String.GetBoxIconSpriteName(_boxReward.iBoxType);
                spriteBoxIcon.MakePixelPerfect();

                goBoxIconRoot.transform.localPosition = Vector3.zero;

                if (goHeroRoot)
                    goHeroRoot.SetActive(false);

                scriptBattleListObj.gameObject.SetActive(false);

                // The pulse plays for any openable box, but the button is enabled only when the
                // scene type's value is not 0 and CurrUIRenewal is false.
                if (_bBoxOpenable)
                {
                    if ( (int)P3GlobalDatas.BattleSceneType != 0 && !NewBattleManager.Instance.CurrUIRenewal )
			            scriptButtonBox.isEnabled = true;

                    tsButtonBox.Play(true);
                }
            }
        }
    }


	/// <summary>
	/// Builds the reward text for TestLog. For example, Gold with iCount 500 gives "500 Gold", and
	/// Item gives "name" followed by "x" and the count. A Hero whose table row is missing, and any
	/// type not listed, gives an empty string.
	/// </summary>
	private string GetRewardItemString( P3BattleBoxReward box )
	{
		string result = string.Empty;

		switch ( box.battleRewardType )
		{
			case eBattleRewardType.PT:
				result = string.Format( "{0} PT", box.iCount );
				break;

			case eBattleRewardType.Gold:
				result = string.Format( "{0} Gold", box.iCount );
				break;

			case eBattleRewardType.Item:
				P3Item item = new P3Item();
				item.Set(box.iSubType, 0, 1);
				result = string.Format( "{0}x{1}", Util.GetItemFullName(item), box.iCount );
				break;

			case eBattleRewardType.Hero:
				P3TICharacter hero = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, box.iSubType);
				if (hero != null)
				{
					result = string.Format( "{0}★{1}", hero.NSL_name(), hero.grade );
				}
                break;

            case eBattleRewardType.SuperBossKey:
                result = string.Format("{0}x{1}", Util.NSL("토끼단 추적기", string.Empty), box.iCount);
                break;

            case eBattleRewardType.CP:
                result = string.Format("{0}x{1}", Util.NSL("에테르 조각", string.Empty), box.iCount);
                break;

            case eBattleRewardType.Element:
                // In wave scenes the stored sub type is an item index; it is read as an element
                // type here without changing the stored reward.
                result = string.Format("{0}{1}x{2}", P3String.GetElementNameString((eElement)GetElementSubType(box)), Util.NSL("의 정수", string.Empty), box.iCount);
                break;

			default:
				break;
		}

		return result;
	}


    /// <summary>
    /// Only Element rewards in wave scenes are converted, from an item index to an element type;
    /// every other case returns iSubType unchanged.
    /// </summary>
    private int GetElementSubType( P3BattleBoxReward box )
    {
        if (box.battleRewardType == eBattleRewardType.Element && P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
            return (int)Util.GetElementTypeByItemIndex(box.iSubType);
        return box.iSubType;
    }


    /// <summary>
    /// The labels are shown only when is_visible is true and the reward type filled them through
    /// SetItemInfo. PT, types not listed, and Hero rewards outside list type 2 hide both labels.
    /// </summary>
    private void SetItemDescription( bool is_visible )
    {
        bool is_set_enable = false;

        if( is_visible )
        {
            switch( _boxReward.battleRewardType )
            {
                case eBattleRewardType.PT:
                    break;

                case eBattleRewardType.Item:
                    P3Item rewardItem = new P3Item();

                    rewardItem.Set(_boxReward.iSubType, 0, 1);
                    SetItemInfo( Util.GetItemFullName(rewardItem), rewardItem.tiItem.NSL_description() );
                    is_set_enable = is_visible;
                    break;

                case eBattleRewardType.Hero:

                    // In list type 1 the hero model from LoadHero takes the place of the labels,
                    // so only list type 2 shows the hero name, with an empty description.
                    if( _listTypeNum == 2 )
                    {
                        P3TICharacter character = (P3TICharacter)P3TableMgr.Instance.GetData( eTableType.Character, _boxReward.iSubType );

                        if( character != null )
                        {
                            SetItemInfo( character.NSL_name(), string.Empty );
                            is_set_enable = is_visible;
                        }
                    }
                    else
                    {
                        is_set_enable = false;
                    }
                    break;

                case eBattleRewardType.SummonStone:
                case eBattleRewardType.HeroChoice:

                    P3Item summonStoneItem = new P3Item();

                    summonStoneItem.Set(_boxReward.iSubType, 0, 1);
                    SetItemInfo( Util.GetItemFullName(summonStoneItem), summonStoneItem.tiItem.NSL_description() );
                    is_set_enable = is_visible;
                    break;

                case eBattleRewardType.HeroEnchantStone:

                    P3Item enchantStoneItem = new P3Item();
                    // For enchant stones iSubType holds a grade, which is first mapped to an item
                    // index before the item is read.
                    int item_index = Util.GetItemIndexByHeroEnchantStoneGrade( _boxReward.iSubType );

                    enchantStoneItem.Set( item_index, 0, 1 );
                    SetItemInfo( Util.GetItemFullName( enchantStoneItem ), enchantStoneItem.tiItem.NSL_description() );
                    is_set_enable = is_visible;
                    break;

                case eBattleRewardType.SuperBossKey:
                    SetItemInfo( Util.NSL("토끼단 추적기", string.Empty), Util.NSL("토끼단을 추적할 때 사용", string.Empty) );
                    is_set_enable = is_visible;
				    break;

                case eBattleRewardType.CP:
                    SetItemInfo( Util.NSL("에테르 조각", string.Empty), Util.NSL("에테르 변환할 때 사용", string.Empty) );
                    is_set_enable = is_visible;
				    break;

                case eBattleRewardType.Element:
                    string name = string.Format("{0}{1}", P3String.GetElementNameString( (eElement)GetElementSubType(_boxReward) ), Util.NSL("의 정수", string.Empty) );
                    string desc = string.Empty;
                    P3Item elementStoneItem = new P3Item();
                    // The element type is mapped back to an item index so the description comes
                    // from that item's table entry.
                    int itemIndex = Util.GetItemIndexByElementType((eElement)GetElementSubType(_boxReward));

                    if (elementStoneItem != null)
                    {
                        elementStoneItem.Set(itemIndex, 0, 1);
                        desc = elementStoneItem.tiItem.NSL_description();
                    }
                    else
                        desc = "Error";

                    SetItemInfo( name, desc );
                    is_set_enable = is_visible;
                    break;

                case eBattleRewardType.SoulSummonStone: // 혼 소환석 추가
				case eBattleRewardType.EtherSummonStone: // 변이 소환석 추가
				case eBattleRewardType.ItemSummonStone: // 장비 소환석 추가
                    P3Item SS = new P3Item();

                    SS.Set( _boxReward.iSubType, 0, 1 );
                    SetItemInfo( Util.GetItemFullName(SS), SS.tiItem.NSL_description() );
                    is_set_enable = is_visible;
                    break;

                default:
                    is_set_enable = false;
                    break;
            }
        }

        // Both labels are optional, so each is checked before its visibility is set.
        if( labelItemName )
            labelItemName.gameObject.SetActive( is_set_enable );

        if( labelItemDesc )
            labelItemDesc.gameObject.SetActive( is_set_enable );
    }


    /// <summary>
    /// Sets only the text; SetItemDescription decides whether the labels are visible.
    /// </summary>
    private void SetItemInfo(string itemName, string itemDescription)
    {
        if (labelItemName)
            labelItemName.text = itemName;

        if (labelItemDesc)
            labelItemDesc.text = itemDescription;
    }
} // End of Class
