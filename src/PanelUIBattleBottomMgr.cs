/*
 * Drives the bottom battle HUD, made up of hero panels, the move counter with its footprint gauge,
 * a fading skill-name label, a pulsing help button, formation labels and damage-boost labels.
 * Awake registers this instance in P3GlobalBattleDatas.UIBattleBottomMgr, which the state skill
 * code uses to reach hero panels, and OnDestroy clears that reference. Init and InitForBattle bind
 * the hero panels to the battle manager's character array by matching index, skipping index 0, and
 * then refresh the team attack total. Most other methods pass one call on to hero panels 1 to 4 or
 * to their two skill buttons.
 */
using UnityEngine;

public class PanelUIBattleBottomMgr : MonoBehaviour
{
	// - TEMP 변수 - : 아직 변하지 않았을 경우에 임시로 사용됨
	public int TeamATT = 0;
	/// <summary>
	/// This value adds up across UpdateTeamStatInfo calls until Init or InitForBattle sets it back
	/// to zero.
	/// </summary>
	private int ElementTeamATT = 0;
	// - TEMP 변수 -

	// 숫자 폰트
	public UIFont NumberG;
	public UIFont NumberY;
	public UIFont NumberR;

	// MoveCounter
	public GameObject goMoveCountRoot;
	public UILabel moveCounterLabel;
	public EffectManager moveCounterTextEffectManager_Yellow;
	public EffectManager moveCounterTextEffectManager_Red;
	public UISprite moveCounterBG;

	// 스킬 정보
	public GameObject goSkillInfoRoot;
	public UILabel labelSkillName;
	public UILabel labelSkillDesc;

	// 돕말
	public GameObject goHelpRoot;
	public GameObject goButtonHelp;
	public GameObject goButtonHelpBack;

	// Foot Gage
	public UISlider sliderFootPrint;

	// 포메이션 보너스
	public GameObject goFormationRoot;
	public UILabel lableAttRate;
	public UILabel lableDefRate;
	public UILabel lableDamageBoostingTurn;
	public UILabel lableDamageBoostingRate;

	// 캐릭터별 내용
	public UIBattleHeroMgr[] aScriptUIBattleHeroMgr = new UIBattleHeroMgr[5];

	// Map Info
	public GameObject mapInfo;

	// PowerUps
	public GameObject powerUps;


	/// <summary>
	/// Awake hides the move counter, map info and power-ups unless the scene is a dungeon or an
	/// event dungeon. MoveCountRootSetActive can turn the first two back on later.
	/// </summary>
	void Awake()
	{
		P3GlobalBattleDatas.UIBattleBottomMgr = this;

		labelSkillName.fontSize = 32;
		labelSkillDesc.fontSize = 25;

        if (P3GlobalDatas.BattleSceneType != BattleSceneDefine.cSceneType.eDungeon && !P3GlobalDatas.IsEventBattleDungeon())
        {
            goMoveCountRoot.SetActive(false);
            mapInfo.SetActive(false);
            powerUps.SetActive(false);
        }

		labelSkillName.text = string.Empty;
		labelSkillDesc.text = string.Empty;
	}

	// Use this for cleanup
	void OnDestroy()
	{
		// The global reference is cleared first. Then the serialized references are dropped and
		// this component destroys itself.
		P3GlobalBattleDatas.UIBattleBottomMgr	= null;

		for( int i = 0 ; i < 5 ; i++ )
			aScriptUIBattleHeroMgr[ i ] = null;

		goMoveCountRoot				= null;

		goSkillInfoRoot				= null;
		mapInfo						= null;
		goHelpRoot					= null;
		goButtonHelp				= null;
		goButtonHelpBack			= null;

		Destroy( this );
	}

	public void Init()
	{
		TeamATT = 0;
		ElementTeamATT = 0;

		NewBattleBase battleChar = null;
		// Index 0 of the character array is skipped, and each other index goes to the hero panel
		// with the same index, so the array can have at most five entries. Filled entries must be
		// characters, because they are cast. Empty slots are passed to Init as null.
		for( int i = 1 ; i < NewBattleManager.Instance.arrayBattleBaseChars.Length ; ++i )
		{
			battleChar = NewBattleManager.Instance.arrayBattleBaseChars[ i ];
			if( battleChar != null )
			{
				aScriptUIBattleHeroMgr[ i ].Init( (NewBattleCharacter)battleChar );
			}
			else
			{
				aScriptUIBattleHeroMgr[ i ].Init( null );
			}
		}
		
		UpdateTeamStatInfo( 0 );
	}

	// 우리편 단일 업데이트
	public void InitForBattle( int new_hero_slot )
	{
		TeamATT = 0;
		ElementTeamATT = 0;
		
		NewBattleBase battleChar = null;
		for( int i = 1 ; i < NewBattleManager.Instance.arrayBattleBaseChars.Length ; ++i )
		{
			battleChar = NewBattleManager.Instance.arrayBattleBaseChars[ i ];
			// Only the panel at new_hero_slot is rebound and switched to battle mode, and the
			// other panels keep their state. A value of 0, or one at or beyond the array length,
			// matches nothing.
			if( i == new_hero_slot )
			{
				aScriptUIBattleHeroMgr[ i ].Init( (NewBattleCharacter)battleChar );				
				aScriptUIBattleHeroMgr[ i ].SetBattleMode( true );
			}
		}		
		UpdateTeamStatInfo( 0 );
	}

	// TEAM ATT update
	public void UpdateTeamStatInfo( int elementTeamATT )
	{
		// Each call replaces TeamATT with the current attack sum over index 1 onward.
		// ElementTeamATT instead keeps adding its argument, so two calls with 10 give 20 until the
		// next Init.
		int TotalHP = 0;
		int totalATT = 0;
		int totalDEF = 0;
		
		NewBattleBase battleChar = null;
		for( int i = 1 ; i < NewBattleManager.Instance.arrayBattleBaseChars.Length ; ++i )
		{
			battleChar = NewBattleManager.Instance.arrayBattleBaseChars[ i ];
			if( battleChar != null )
			{
				TotalHP		+= battleChar._P3Base.GetCurrentTotalInstanceCombatStat(eCombatStatType.HP);
				totalATT	+= battleChar._P3Base.GetCurrentTotalInstanceCombatStat(eCombatStatType.Attack);
				totalDEF	+= battleChar._P3Base.GetCurrentTotalInstanceCombatStat(eCombatStatType.Defense);
			}
		}

		ElementTeamATT += elementTeamATT;
		TeamATT = totalATT;
	}

	public void StopSkillCoolTimeForHero()
	{
		// These loops touch only hero panels 1 to 4, and each of those must be assigned.
		for( int i = 1; i <= 4; ++i )
			aScriptUIBattleHeroMgr[ i ].StopSkillCoolTime();
	}

	public void ResetSkillCoolTimeForHero()
	{
		for( int i = 1; i <= 4; ++i )
			aScriptUIBattleHeroMgr[ i ].ResetSkillCoolTime();
	}

	public void ResetSkillCoolTimeForBattleEnd()
	{
		for( int i = 1; i <= 4; ++i )
			aScriptUIBattleHeroMgr[ i ].ResetSkillCoolTimeBattleEnd();
	}

	public void ResetSkillCoolTimeForPuzzle()
	{
		for( int i = 1; i <= 4; ++i )
			aScriptUIBattleHeroMgr[ i ].ResetSkillCoolTime_ForPuzzle();
	}

	public void SetGlobalCoolTimeForHero()
	{
		//battle manager ready에서 호출해준다.
		//cool 타임 상태모양을 턴 오버의 상태로 바꾼다.
		
		for( int i = 1; i <= 4; ++i )
			aScriptUIBattleHeroMgr[ i ].SetGlobalCooltime();
	}

	/// <summary>
	/// Both skill buttons of a single hero panel are refreshed together.
	/// </summary>
	public void RefreshSkillCoolTime( int iSlotIndex )
	{
		//오버 리프레시 상황에서 스킬 쿨타임을 모두 줄인다.
		aScriptUIBattleHeroMgr[ iSlotIndex ].scriptSkillButtonMgr_1.RefreshCoolTime();
		aScriptUIBattleHeroMgr[ iSlotIndex ].scriptSkillButtonMgr_2.RefreshCoolTime();
	}

	/// <summary>
	/// Any skill_index other than 1 or 2 is ignored.
	/// </summary>
	public void RefreshSkillCoolTimeForTutorial( int iSlotIndex , int skill_index )
	{
		if( skill_index == 1 ) aScriptUIBattleHeroMgr[ iSlotIndex ].scriptSkillButtonMgr_1.Reset_ForTutorial();
		else if( skill_index == 2 ) aScriptUIBattleHeroMgr[ iSlotIndex ].scriptSkillButtonMgr_2.Reset_ForTutorial();
	}

	public void OpenBattle( bool enable )
	{
		for( int i = 1; i <= 4; ++i )
			aScriptUIBattleHeroMgr[ i ].SetBattleMode( enable );		
	}

	//스킬 사용 후에 스킬 이펙트 종료 시점에 쓴 것을 표시
	public void SetClearUsedSkillIcon( int iSlotIndex , int skillindex )
	{
		if( skillindex == 1 )
			aScriptUIBattleHeroMgr[iSlotIndex].scriptSkillButtonMgr_1.ReservationActive(false);
		else if( skillindex == 2)
			aScriptUIBattleHeroMgr[iSlotIndex].scriptSkillButtonMgr_2.ReservationActive(false);
	}

	//스킬사용 직전에 스킬 무효가 됐을 경우에 모두 해제를 위해 사용
	public void SetClearReservedSkillIcon( int iSlotIndex )
	{
		aScriptUIBattleHeroMgr[iSlotIndex].scriptSkillButtonMgr_1.ReservationActive(false);
		aScriptUIBattleHeroMgr[iSlotIndex].scriptSkillButtonMgr_2.ReservationActive(false);
	}

	/// <summary>
	/// Reservation mode is set on each panel. Only switching it off also clears both buttons'
	/// reservation flags; switching it on leaves those flags as they are.
	/// </summary>
	public void SetReservedSkillIcon( bool IsReserved )
	{
		for( int i = 1; i <= 4; ++i )
		{
			aScriptUIBattleHeroMgr[ i ].SetReservedSkillMode( IsReserved );

			if(IsReserved == false)
			{
				aScriptUIBattleHeroMgr[i].scriptSkillButtonMgr_1.ReservationActive(IsReserved);
				aScriptUIBattleHeroMgr[i].scriptSkillButtonMgr_2.ReservationActive(IsReserved);
			}
		}
	}

	public void ClearReservedSkillIcon()
	{
		for( int i = 1 ; i <= 4 ; ++i )
			SetClearReservedSkillIcon(i);
	}

	public void UpdateMoveCounter( int moveCounter, int limitMoveCounter )
	{
		// The format pads to at least two digits, so 7 shows as 07 and 123 shows as 123.
		moveCounterLabel.text = string.Format("{0:D02}", moveCounter);
		// Below 5 the label turns red and the red effect replaces the yellow one; at 5 or more,
		// yellow is used. After this block, just one of the two effect objects is active.
		if( moveCounter < 5 )
		{
            moveCounterLabel.color = Color.red;
			
			if( moveCounterTextEffectManager_Yellow.gameObject.activeSelf )
				moveCounterTextEffectManager_Yellow.gameObject.SetActive(false);
			if( !moveCounterTextEffectManager_Red.gameObject.activeSelf )
				moveCounterTextEffectManager_Red.gameObject.SetActive(true);

			moveCounterTextEffectManager_Red.Text = string.Format("{0:D02}", moveCounter);
			moveCounterTextEffectManager_Red.PlayAnimation();
		}
		else
		{
            moveCounterLabel.color = Color.yellow;

			if( moveCounterTextEffectManager_Red.gameObject.activeSelf )
				moveCounterTextEffectManager_Red.gameObject.SetActive(false);
			if( !moveCounterTextEffectManager_Yellow.gameObject.activeSelf )
				moveCounterTextEffectManager_Yellow.gameObject.SetActive(true);


			moveCounterTextEffectManager_Yellow.Text = string.Format("{0:D02}", moveCounter);
			moveCounterTextEffectManager_Yellow.PlayAnimation();
		}

		// The gauge is the move count divided by the limit, clamped to the range 0 to 1. For
		// example, 12 of 20 gives 0.6, 25 of 20 gives 1, and a negative count gives 0.
		float footGageValue = (float)moveCounter/(float)limitMoveCounter;
		if( footGageValue > 1.0f )
		{
			footGageValue = 1.0f;
		}
		else if( footGageValue <= 0.0f )
		{
			footGageValue = 0.0f;
		}

		sliderFootPrint.sliderValue = footGageValue;
	}

	private void AlertToRed()
	{
		// Fades the screen over 0.2 to a red with 0.7 alpha. AlertToEmpty fades back to fully
		// transparent.
		NewBattleManager.Instance.ScreenFade( 0.2f, new Color(1.0f,0.0f,0.0f,0.7f) );
	}

	private void AlertToEmpty()
	{
		NewBattleManager.Instance.ScreenFade( 0.2f, new Color(0f,0f,0f,0f) );
	}

	public void UpdateTotalRate()
	{
	}

	private void TEST_SkillCombo()
	{
		NewBattleManager.Instance.SkillComboCount++;

		UpdateSkillCombo();
		UpdateSkillInfo( "방어의 문장!", "전 파티원에게 방어력을 5초간 50%향상 시킵니다." );

		switch( NewBattleManager.Instance.SkillComboCount )
		{
		case 1:	ResetSkillComboTime();	break;
		case 2:	PlaySkillComboTime();	break;
		case 3:	ResetSkillComboTime();	break;
		case 4:	PlaySkillComboTime();	break;
		case 5:	ShowHelpButton( 1, gameObject, "TEST_Help1" ); break;
		case 6:	ShowHelpButton( 2, gameObject, "TEST_Help2" ); break;
		case 7:	ShowHelpButton( 3, gameObject, "TEST_Help3" ); break;
		case 8:	ShowHelpButton( 4, gameObject, "TEST_Help4" ); break;
		case 9:	HideHelpButton();							break;
		}
	}

	private void TEST_Help1()
	{
		Debug.Log ("TEST_Help1");
	}

	private void TEST_Help2()
	{
		Debug.Log ("TEST_Help2");
	}

	private void TEST_Help3()
	{
		Debug.Log ("TEST_Help3");
	}

	private void TEST_Help4()
	{
		Debug.Log ("TEST_Help4");
	}

	/// <summary>
	/// 콤보 UI를 보여준다.
	/// </summary>
	public void ShowSkillCombo()
	{
		// 숨기기
		if( goMoveCountRoot.activeSelf == true )
		{
			goMoveCountRoot.SetActive( false );
		}

		UpdateSkillCombo(); // Show 후에 반드시 업데이트 할 것
		UpdateSkillInfo( string.Empty, string.Empty );
	}

	/// <summary>
	/// 콤보 UI를 숨긴다.
	/// </summary>
	public void HideSkillCombo()
	{
		// 보이기
		if( goMoveCountRoot.activeSelf == false )
		{
			goMoveCountRoot.SetActive( true );
		}
	}

	/// <summary>
	/// 콤보 UI를 업데이트 한다.
	/// </summary>
	public void UpdateSkillCombo()
	{
		// The rate grows 2 points per combo step after the first: a count of 1 gives 0, and a
		// count of 6 gives 10.
		float rate = Mathf.Max( NewBattleManager.Instance.SkillComboCount - 1f, 0f ) * 0.02f;
		rate *= 100.0f;
		
		UpdateTotalRate();
	}

	public void UpdateSkillCombo( int visualSkillComboCount )
	{
		float rate = Mathf.Max( visualSkillComboCount - 1f, 0f ) * 0.02f;
		rate *= 100.0f;
		
		ResetSkillComboTime();
		UpdateTotalRate();
	}

	public void ResetSkillComboTime()
	{
	}

	public void PlaySkillComboTime()
	{
	}

	private void UpdateSkillComboTime( float fValue )
	{
	}

	/// <summary>
	/// 콤보 시간이 끝났을 때
	/// </summary>
	private void SkillComboTimeExpire()
	{
		UpdateSkillCombo( 0 );
	}

	/// <summary>
	/// 스킬 사용 정보
	/// </summary>
	public void UpdateSkillInfo( string strSkillName, string strSkillDesc )
	{
		// Each call sets the label back to full alpha and starts a new fade to 0 over 0.25, which
		// begins after a delay of 3. Because ignoreTimeScale is off, the fade follows game time.
		labelSkillName.text			= strSkillName;

		labelSkillName.alpha		= 1.0f;

		TweenAlpha tweenAlpha = TweenAlpha.Begin( labelSkillName.gameObject, 0.25f, 0f );
		tweenAlpha.delay = 3f;
		tweenAlpha.ignoreTimeScale = false;
	}

	/// <summary>
	/// Puts the help root 50 units to the right of the hero panel's parent and points the button at
	/// targetObject and targetFunc. It then grows the root in from zero scale and starts the pulse
	/// loop.
	/// </summary>
	public void ShowHelpButton( int iPartySlotIndex, GameObject targetObject, string targetFunc )
	{
		// 보이기
		if( goHelpRoot.activeSelf == false )
		{
			goHelpRoot.SetActive( true );
		}

		// 버튼 위치 조절
		if( aScriptUIBattleHeroMgr[ iPartySlotIndex ] == null )
		{
			Debug.LogWarning( "aScriptUIBattleHeroMgr[ iPartySlotIndex ] == null" );

			if( aScriptUIBattleHeroMgr[ iPartySlotIndex ].transform.parent == null )
			{
				Debug.LogWarning( "aScriptUIBattleHeroMgr[ iPartySlotIndex ].transform.parent" );
			}
		}

		Vector3 parentUIBattleHeroMgrPosition = aScriptUIBattleHeroMgr[ iPartySlotIndex ].transform.parent.localPosition;
		parentUIBattleHeroMgrPosition.x += 50.0f;
		goHelpRoot.transform.localPosition = parentUIBattleHeroMgrPosition;

		// Function 지정
		UIButtonMessage buttonMessage = goButtonHelp.GetComponent<UIButtonMessage>();
		buttonMessage.target = targetObject;
		// UIButtonMessage calls the method by name, so targetFunc must name a method on
		// targetObject. The TEST_Help handlers are set up this way for this object.
		buttonMessage.functionName = targetFunc;

		// 강조 연출 재생
		goHelpRoot.transform.localScale = Vector3.zero;
		// This grow-in tween ignores time scale, so it still plays while game time is slowed or
		// paused.
		iTween.ScaleTo( goHelpRoot,
			iTween.Hash("scale", Vector3.one,
			            "time", 0.25f,
						"ignoretimescale", true,
						"easetype", iTween.EaseType.easeOutBack ) );
		
		SetScaleHelpButton( true );
	}

	private void SetScaleHelpButton( bool val )
	{
		if( val == true )
		{
			ScaleUpHelpButton();
		}
		else
		{
			// Stopping the tween breaks the ScaleUp and ScaleDown chain before the back image is
			// set to zero scale.
			iTween.Stop( goButtonHelpBack );
			goButtonHelpBack.transform.localScale = Vector3.zero;
		}
	}

	private void ScaleUpHelpButton()
	{
		// This tween and ScaleDownHelpButton each run for 0.5 and name each other as oncomplete,
		// which gives an endless pulse between 1.0 and 1.05. The callbacks are looked up by name
		// on this gameObject, so renaming either method ends the loop.
		iTween.ScaleTo( goButtonHelpBack,
		               iTween.Hash("scale", new Vector3( 1.05f, 1.05f, 1.05f ),
		            					"time", 0.5f,
		            				  "ignoretimescale", true,
									"easetype", iTween.EaseType.linear,
		            				"oncomplete", "ScaleDownHelpButton",
		            			"oncompletetarget", gameObject ) );
	}

	private void ScaleDownHelpButton()
	{
		iTween.ScaleTo( goButtonHelpBack,
		               iTween.Hash("scale", new Vector3( 1.00f, 1.00f, 1.00f ),
		            					"time", 0.5f,
		            				  "ignoretimescale", true,
									"easetype", iTween.EaseType.linear,
		            				"oncomplete", "ScaleUpHelpButton",
		            			"oncompletetarget", gameObject ) );
	}

	/// <summary>
	/// Hiding happens at once with no closing animation: the pulse stops, the root scale goes to
	/// zero, and then the root is deactivated.
	/// </summary>
	public void HideHelpButton()
	{
		SetScaleHelpButton( false );
		goHelpRoot.transform.localScale = Vector3.zero;
		HideHelpButtonComplete();
	}

	private void HideHelpButtonComplete()
	{
		// 숨기기
		if( goHelpRoot.activeSelf == true )
		{
			goHelpRoot.SetActive( false );
		}
	}

	/// <summary>
	/// 포메이션 수치 갱신
	/// </summary>
	public void UpdateFormatioBonus( int front, int back )
	{
		// Each label multiplies a count by the battle manager's rate after truncating the rate to
		// int. For example, back 3 with a rate of 5.5 shows 15%. The back count feeds the attack
		// label and the front count feeds the defense label.
		lableAttRate.text = string.Format("{0}%",back * (int)NewBattleManager.Instance.Formation_rear_damage_add);
        lableAttRate.color = GetFormationColor(back);

        lableDefRate.text = string.Format("{0}%",front * (int)NewBattleManager.Instance.Formation_front_damage_dec);
        lableDefRate.color = GetFormationColor(front);
	}

    /// <summary>
    /// 데미지 부스팅 UI
    /// </summary>
    public void SetActiveDamageBoosting( bool enable )
    {
        if( lableDamageBoostingTurn )
        { lableDamageBoostingTurn.enabled = enable; }

        if( lableDamageBoostingRate )
        { lableDamageBoostingRate.enabled = enable; }
    }

	/// <summary>
	/// 무브 카운트 표시 여부
	/// </summary>
	public void MoveCountRootSetActive( bool enable )
	{
		if( goMoveCountRoot )
		{
			goMoveCountRoot.SetActive( enable );
		}

		if( mapInfo )
		{
			mapInfo.SetActive( enable );
		}

        // The boost labels are enabled exactly when the move counter is hidden, and disabled when
        // it is shown.
        SetActiveDamageBoosting(!enable); // 역상
	}

	/// <summary>
	/// 포메이션 UI 표시 여부
	/// </summary>
	public void FormationSetActive( bool enable )
	{
		goFormationRoot.SetActive( enable );
	}

	private Color GetFormationColor( int count )
	{
		// Counts 0 and 1 give white, 2 and 3 give custom colours, and 4 gives red. Any other
		// value, including a negative one, falls back to red.
		Color color = Color.red;
		switch( count )
		{
		case 0:	color = Color.white;					break;
		case 1:	color = Color.white;					break;
		case 2:	color = new Color32( 0xff,0xff,0x00,0xff );	break;
		case 3:	color = new Color32( 0xff,0xa5,0x00,0xff );	break;
		case 4:	color = Color.red;						break;
		}

		return color;
	}

	/// <summary>
	/// 데미지 부스팅 갱신
	/// </summary>
	public void UpdateDamageBoosting()
	{
		string strTurnBoost = string.Empty;
		string strElementCount = string.Empty;

		// The boost text is built only in the editor. In a player build, both labels are set to
		// empty strings.
		if( Application.isEditor )
		{
			strTurnBoost = string.Format( Util.NSL("{0}/{1}턴"), NewBattleManager.Instance.Boost_turn, NewBattleManager.Instance.limit_turn );
			strElementCount = string.Format( Util.NSL("데미지{0}%[{1}/{2}]"), NewBattleManager.Instance.DamageBoosting, NewBattleManager.Instance.NormalAttCount, NewBattleManager.Instance.GetTotalLiveCount() );
		}

		lableDamageBoostingTurn.text = strTurnBoost;
		lableDamageBoostingRate.text = strElementCount;
	}
}
