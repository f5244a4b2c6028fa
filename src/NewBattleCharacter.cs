/*
 * Sets up one battle unit and runs its animations, its two skill slots and its hero level-up retry
 * dialog. InitState receives the prepared P3Character, refreshes its stats, starts HP and
 * animation, copies grade, element and weapon/attack types, and then loads skill table rows into
 * the per-slot skill data. Each frame a caller runs one of the cooldown methods, which subtract
 * Time.deltaTime from AutoSkillData slots 1 and 2. When a slot is ready, they press the player's
 * skill button through the battle UI, or schedule an enemy skill by method name. Level-up retries
 * run through SystemMsgMgr dialogs, whose buttons call back into this object by method-name
 * strings.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewBattleCharacter : NewBattleBase
{
	/// <summary>
	/// Holds the same object as the inherited _P3Base. InitState sets both, and the skill, job and
	/// resource-name code reads it, so it must be assigned before any of them run.
	/// </summary>
	public P3Character Char;

	/// <summary>
	/// Remembers which currency the player picked, so ProcRetryHeroLevelUp knows whether to charge
	/// jewels or gold and passes the same choice to ProcLevelUp.
	/// </summary>
	bool _bIsUseCashForRetryHeroLevelUp;
	/// <summary>
	/// Assigned in Start, so the level-up dialog methods below depend on Start having run first.
	/// </summary>
	SystemMsgMgr SMMgr;
	/// <summary>
	/// Object and method name given to the two-argument ProcLevelUpComplete. CloseLevelUPMessage
	/// sends a message to them when the level-up dialog is dismissed.
	/// </summary>
	GameObject _targetObject;
	string _targetFunc = string.Empty;
	/// <summary>
	/// When true, UpdateSkillElement also raises max HP for each matching element; otherwise it
	/// only counts.
	/// </summary>
	bool game_mode;
	
	#region 초기 세팅 & 로딩.
	/// <summary>
	/// Runs from InitState after InitHP. InitAnimation reads strResourcename, which goes through
	/// Char, so Char must already be set.
	/// </summary>
	void InitChar()
	{
		Init();
		InitAnimation();
		InitAttackPosOffset();
	}

	void Start()
	{
		// Kept for the level-up dialogs; nothing in this class shows a message before this
		// assignment.
		SMMgr = SystemMsgMgr.Instance.Init( null );
		// Dungeon and the listed event scene types start in the non-battle idle (idle_01 via
		// PlayStopIdle). Every other scene type starts in battle_idle_01.
		if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || 
				P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss ||
				P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss ||
				P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy ||
				P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent) {
			PlayStopIdle();
		} else {
			PlayAni( AniType.eIdle );
		}
	}
	
	/// <summary>
	/// The clips death, idle_01, skill_start, win, idle_05, idle_06, empty and talk are indexed
	/// without an existence check, so every character model is expected to have them. attack_01,
	/// attack_02, flip1 and flip-1 are optional.
	/// </summary>
	void InitAnimation()
	{
		// ClampForever keeps death on its final pose after Dead plays it.
		_Bone[ "death" ].wrapMode 		= WrapMode.ClampForever;
		_Bone[ "idle_01" ].wrapMode		= WrapMode.Loop;
		int clipIndex = _Bone.GetAnimationClipIndex( "attack_01" );
		if( clipIndex != -1 )	_Bone[ "attack_01" ].wrapMode 	= WrapMode.Once;

		_Bone["idle_01"].frame = 0.1f;
		
		_Bone[ "skill_start" ].wrapMode	= WrapMode.Once;
		_Bone[ "win" ].wrapMode			= WrapMode.Once;
		if (_Bone.AnimationClipExists("flip1")) {
			_Bone["flip1"].wrapMode = WrapMode.Once;
		}
		
		if (_Bone.AnimationClipExists("flip-1")) {
			_Bone["flip-1"].wrapMode = WrapMode.Once;
		}
		
		
		// A model that has attack_02 is flagged through IsHaveSpecialAttackAni; models without it
		// leave the flag untouched.
		clipIndex = _Bone.GetAnimationClipIndex( "attack_02" );
		if( clipIndex != -1 )	
		{
			_Bone[ "attack_02" ].wrapMode 	= WrapMode.Once;
			IsHaveSpecialAttackAni			= true;
		}
		
		// These looping clips are the ones GetAniName returns for stun, sleep, freeze and silence,
		// so those status poses repeat until changed.
		_Bone[ "idle_05" ].wrapMode		= WrapMode.Loop;
		_Bone[ "idle_06" ].wrapMode		= WrapMode.Loop;
		_Bone[ "empty" ].wrapMode		= WrapMode.Loop;
		_Bone[ "talk" ].wrapMode		= WrapMode.Loop;
		
		// With _None this falls to the default case, so the starting state clip is battle_idle_01.
		SetStateAniName( eSkillEffectType._None );
		_projectileTransform_a	= _Bone.GetBoneTransform( "111" );
		_projectileTransform_b	= _Bone.GetBoneTransform( "222" );
		TrailType 				= Util.GetTrailTypeAttack( strResourcename );
	}

	public void InitUIBattleHeroMainMgr(UIBattleHeroMainMgr mgr)
	{
	}
	
	// 여기에서, 전투로 넘어가기 전 세팅된 데이터들을 넘겨받는다.
	public void InitState( P3Character _Char )
	{
		// Both references point to the same object: the base class uses _P3Base, and this class
		// uses Char.
		_P3Base = _Char;
		Char	= _Char;
		
		Char.UpdateStat();
		Char.UpdateState_ForBattle();
		Char.UpdateEquipStat_ForTest();
		
		
		// Slots 1 and 2 are the skill slots; their enchant effects are refreshed here before
		// SetSkillData reads the totals. The values read here are only logged.
		if(Char.aSkill[1] != null)
		{
			Char.aSkill[1].UpdateEnchantEffect();
		    float EnchantCoolTimeValue = Char.aSkill[1].GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease);
			float EnchantChanceValue   = Char.aSkill[1].GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease);
			float EnchantTurnValue     = Char.aSkill[1].GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease);
			
			Debug.Log (_Char.tiCharacter.name);
			Debug.Log (string.Format("cooltime = {0} rate = {1} turn {2}",EnchantCoolTimeValue,EnchantChanceValue,EnchantTurnValue));
		}
		
		if(Char.aSkill[2] != null)
		{
			Char.aSkill[2].UpdateEnchantEffect();
		    float EnchantCoolTimeValue = Char.aSkill[2].GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease);
			float EnchantChanceValue   = Char.aSkill[2].GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease);
			float EnchantTurnValue     = Char.aSkill[2].GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease);
			
			Debug.Log (_Char.tiCharacter.name);
			Debug.Log (string.Format("cooltime = {0} rate = {1} turn {2}",EnchantCoolTimeValue,EnchantChanceValue,EnchantTurnValue));
		}
		
		// Sets HP before InitChar, as the comment on the next line explains.
		InitHP();
		InitChar();		// 내부에서 HP를 변경시키므로 아래같은 것보다 우선시된다.
		
					
		iGrade				= _Char.tiCharacter.grade;
		ElementType			= (ObscuredInt)_Char.tiCharacter.element_type;
		ElementLevel		= (ObscuredInt)_Char.iElementLevel;
		WeaponType			= (eWeaponType)_Char.tiCharacter.weapon_type;
		// AttackType must be set before InitSkillData, because any skill whose range_type is 3
		// copies it.
		AttackType			= (eAttackType)_Char.tiCharacter.range_type;
		
		InitSkillData();
	}
	#endregion

	/// <summary>
	/// Fills one skill slot (1 or 2). It expects tiSkill[index] and Char.aSkill[index] to be set;
	/// InitSkillData calls it only when that slot's skill index is above zero.
	/// </summary>
	private void SetSkillData(int index)
	{
		AutoSkillData[index].initData((int)tiSkill[index].skill_type, 1f);
						
		float RateA 			= Char.aSkill[index].GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease);
		float RateB 		    = Char.aSkill[index].GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease);
		float tRate  			= Char.aSkill[index].GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease);
		// effect1_type, scope and the element go through Util.Decrypt before the enum cast, but
		// target is cast directly.
		eSkillEffectType type 	= (eSkillEffectType)Util.Decrypt(tiSkill[index].effect1_type);
		eSkillScopeType  scope  = (eSkillScopeType)Util.Decrypt(tiSkill[index].scope);
		eSkillTargetType target = (eSkillTargetType)(tiSkill[index].target);
        eElement element        = (eElement)Util.Decrypt((int)ElementType);
		
		// Side-wide bonuses come from NewBattleManager, keyed by IsPlayer(), so player and enemy
		// units look them up separately. Each value is logged only when it is above zero.
		float userCooltime = NewBattleManager.Instance.GetUserSkillCoolTime(IsPlayer(),type,scope,element);
		if(userCooltime > 0)
		{
			Debug.LogWarning(string.Format("UserSkillCoolTimeDecrease = {0} SkillType = {1} ScopeTpe = {2} element = {3}",
                                            userCooltime,type,scope,element));
		}
		
		float userRateA = NewBattleManager.Instance.GetUserSkillForRateA(IsPlayer(),type,scope,target);
		if(userRateA > 0)
		{
			Debug.LogWarning(string.Format("UserSkillRateA = {0} Skilltype = {1} ScopeTpe = {2} TargetType = {3}",userRateA,type,scope,target));
		}
		
		float userRateB = NewBattleManager.Instance.GetUserSkillForRateB(IsPlayer(),type,scope);
		if(userRateB > 0)
		{
			Debug.LogWarning(string.Format("UserSkillRateB = {0} Skilltype = {1} ScopeTpe = {2}",userRateB,type,scope));
		}
			
		float userValue = NewBattleManager.Instance.GetUserSkillForValue(IsPlayer(),type);
		if(userValue > 0)
		{
			Debug.LogWarning(string.Format("UserSkillValue = {0} Skilltype = {1}",userValue,type));
		}
		float IntervalTime = 0;
		// With no learned skill the interval stays 0. Otherwise cool_time is cast to int, so any
		// fractional part is dropped before the value is stored as a float.
		if(Char.aSkill[index].tiSkill_Learn != null)
			IntervalTime =  (int)(Char.aSkill[index].tiSkill_Learn.cool_time);
		
		Char.arrSkillDatas[index].InitSkillData( tiSkill[index],RateA,RateB,tRate,userCooltime,userRateA,userRateB,userValue,IntervalTime);	
		
		// A range_type of 3 means the skill uses the character's own AttackType. Any other value
		// is cast straight to eAttackType.
		if(tiSkill[index].range_type == 3)
		{
			Char.arrSkillDatas[index].AttackRangeType = AttackType;
		}
		else
		{
			Char.arrSkillDatas[index].AttackRangeType = (eAttackType)tiSkill[index].range_type;
		}
	}
	
	
	/// <summary>
	/// Loads the table rows for both skill slots and fills them. It then builds the separate
	/// arrSkillChanceDatas entries from the learned skills on each slot.
	/// </summary>
	public void InitSkillData()
	{
		// Slot 1 is looked up whatever iSkillIndex1 holds, while slot 2 is set to null when its
		// index is not positive. SetSkillData still runs only for a positive index.
		tiSkill[1] = (P3TISkill)P3TableMgr.Instance.GetData( eTableType.Skill, Char.iSkillIndex1 );

		if( Char.iSkillIndex2 > 0 )
			tiSkill[2] = (P3TISkill)P3TableMgr.Instance.GetData( eTableType.Skill, Char.iSkillIndex2 );
		else
			tiSkill[2] = null;

		if(Char.iSkillIndex1 > 0)
		{
			SetSkillData(1);
		}
		else
		{
			// A slot with nSkillType 0 is skipped by every cooldown method below, so an empty slot
			// never counts down or fires.
			AutoSkillData[1].nSkillType    = 0;
			AutoSkillData[1].fSkillCoolTime = 0;
		}
		
		if(Char.iSkillIndex2 > 0)
		{
			SetSkillData(2);
		}
		else
		{
			AutoSkillData[2].nSkillType    = 0;
			AutoSkillData[2].fSkillCoolTime = 0;
		}
		
		// 스킬을 배우고 난 뒤 스테이트를 계산한다.
		// 배운 뒤의 상태를.
		P3TISkill bef_skill = null;
		P3TISkill aft_skill = null;
		
	 	// bef_skill is slot 1's learned skill and aft_skill is slot 2's. Each is built only if the
	 	// character reports having learned it.
	 	if(Char.IsHaveSkillLearn(1))
			bef_skill = Char.aSkill[1].tiSkill_Learn;
		
		if(Char.IsHaveSkillLearn(2))
			aft_skill = Char.aSkill[2].tiSkill_Learn;
		
		if(bef_skill != null)
		{
			eSkillEffectType type = (eSkillEffectType)Util.Decrypt(bef_skill.effect1_type);
			eSkillScopeType  scope = (eSkillScopeType)Util.Decrypt(bef_skill.scope);
			eSkillTargetType target = (eSkillTargetType)(bef_skill.target);
			
			float userRateA = NewBattleManager.Instance.GetUserSkillForRateA(IsPlayer(),type,scope,target);
			if(userRateA > 0)
			{
				Debug.LogWarning(string.Format("UserSkillRateA = {0} Skilltype = {1} ScopeTpe = {2} TargetType = {3}",userRateA,type,scope,target));
			}
			
			float userRateB = NewBattleManager.Instance.GetUserSkillForRateB(IsPlayer(),type,scope);
			if(userRateB > 0)
			{
				Debug.LogWarning(string.Format("UserSkillRateB = {0} Skilltype = {1} ScopeTpe = {2}",userRateB,type,scope));
			}
			
			float userValue = NewBattleManager.Instance.GetUserSkillForValue(IsPlayer(),type);
			if(userValue > 0)
			{
				Debug.LogWarning(string.Format("UserSkillValue = {0} Skilltype = {1}",userValue,type));
			}
			
			// Learned skills get zero enchant values and zero interval; only the side-wide user
			// bonuses apply.
			_P3Base.arrSkillChanceDatas[1].InitSkillData( bef_skill,0, 0, 0, 0 ,userRateA,userRateB,userValue,0);	
			// Only the range_type 3 case is overridden here; any other range type is left as
			// InitSkillData set it.
			if(bef_skill.range_type == 3)
				{
					_P3Base.arrSkillChanceDatas[1].AttackRangeType = AttackType;
				}
		}
		
		if(aft_skill != null)
		{
			eSkillEffectType type = (eSkillEffectType)Util.Decrypt(aft_skill.effect1_type);
			eSkillScopeType  scope = (eSkillScopeType)Util.Decrypt(aft_skill.scope);
			eSkillTargetType target = (eSkillTargetType)(aft_skill.target);
			
			float userRateA = NewBattleManager.Instance.GetUserSkillForRateA(IsPlayer(),type,scope,target);
			if(userRateA > 0)
			{
				Debug.LogWarning(string.Format("UserSkillRateA = {0} Skilltype = {1} ScopeTpe = {2} TargetType = {3}",userRateA,type,scope,target));
			}
			
			float userRateB = NewBattleManager.Instance.GetUserSkillForRateB(IsPlayer(),type,scope);
			if(userRateB > 0)
			{
				Debug.LogWarning(string.Format("UserSkillRateB = {0} Skilltype = {1} ScopeTpe = {2}",userRateB,type,scope));
			}
			
			float userValue = NewBattleManager.Instance.GetUserSkillForValue(IsPlayer(),type);
			if(userValue > 0)
			{
				Debug.LogWarning(string.Format("UserSkillValue = {0} Skilltype = {1}",userValue,type));
			}
			
			// Same build as slot 1, written into chance slot 2.
			_P3Base.arrSkillChanceDatas[2].InitSkillData( aft_skill, 0, 0, 0, 0,userRateA,userRateB,userValue,0);
			
			if(aft_skill.range_type == 3)
				{
					_P3Base.arrSkillChanceDatas[2].AttackRangeType = AttackType;
				}
		}
	}


	#region 전체 상태 애니메이션 동작
	// Idle 상태.
	public void PlayIdle()
	{
		// With a flip-1 clip, the unit plays it once and then queues battle_idle_01 after it.
		// Without that clip, it switches straight to battle idle.
		if(_Bone != null) {
			if (_Bone.AnimationClipExists("flip-1")) {
				_Bone.Play("flip-1", PlayMode.StopAll);
				_Bone.PlayQueued("battle_idle_01");
			} else {
				_Bone.Play("battle_idle_01", PlayMode.StopAll);
			}
		}
	}
	
	// Win 상태.
	public void PlayWin()
	{
		if(_Bone != null) {
			_Bone.Play("win", PlayMode.StopAll);
		}
	}
	
	/// <summary>
	/// Gives callers the length of the win clip so they can wait for it to finish. It returns 0
	/// when there is no bone object.
	/// </summary>
	public float PlayWinTime()
	{
		float ret = 0f;
		if(_Bone != null)
			ret =_Bone["win"].length;
		
		return ret;
	}
	
	// Idle 대기 상태.
	public void PlayStopIdle()
	{
		if(_Bone != null) {
			// The flip1 transition plays only when leaving battle_idle_01. From any other clip,
			// the unit goes directly to idle_01.
			if (_Bone.AnimationClipExists("flip1") && _Bone.IsPlaying("battle_idle_01")) {
				_Bone.Play("flip1", PlayMode.StopAll);
				_Bone.PlayQueued("idle_01");
			} else {
				_Bone.Play("idle_01", PlayMode.StopAll);
			}
		}
	}
	
	// Walk 상태.
	public void PlayWalk()
	{
		if( _Bone != null )
		{
			// walk 모션 재생 시에 회전값을 초기화해서 돌진 버그 픽스.
		 	Transform tr = _Bone.GetBoneTransform( "Body" );
			tr.localRotation = Quaternion.Euler( 0f, 0f, 0f );

            // A zero fade time makes the switch to move_01 immediate.
            _Bone.CrossFade( "move_01", 0f, PlayMode.StopAll );

            _Bone.ForceAnimationEvent("move_01", 0);
		}
	}

	// AniType에 해당하는 애니메이션을 출력.
	public void PlayAni( AniType type )
	{
		if( _Bone != null )
			_Bone.Play( GetAniName( type ), PlayMode.StopAll );
	}
	
	// 애니중인지 자유롭게 확인
	public bool IsPlayAni( AniType type )
	{
		bool bRet = false;
		if( _Bone != null )
			bRet = _Bone.IsPlaying( GetAniName( type ) );

		return bRet;
	}

	// 공격 모션.
	public float PlayAttack()
	{
		// The returned duration is a fixed 0.3 seconds, not the clip's real length. It is 0 when
		// there is no bone object.
		float fAniLength = 0f;
		
		if( _Bone != null )
		{
			_Bone.Play( "attack_01", PlayMode.StopAll );
			fAniLength = 0.3f;
		}
		return fAniLength;
	}
	
	/// <summary>
	/// 공격 시 triger frame
	/// </summary>
	private int GetAttackTriggerFrame()
	{
		int trigerFrame = 0;
		
		return trigerFrame;
	}
	
	// move 속도.
	public void SetMoveSpeed( float val )
	{
		if( _Bone != null ) {
			// Changes only move_01, which is the clip PlayWalk, eMove and eWalk all use.
			_Bone["move_01"].speed 	= val;
		}
	}
	#endregion
	// move 애니 체크. walk.
	public bool IsMoveAni()
	{
		if( _Bone != null )
			return _Bone.IsPlaying( "move_01" );
		
		return false;
	}


	public void UpdateExp()
	{
	}

	public override void Dead()
	{
		// Plays the death clip before running the base death handling. Unlike the other play
		// methods, this one does not check _Bone for null.
		_Bone.Play( "death", PlayMode.StopAll );
		base.Dead();
	}
	
	/// <summary>
	/// Counts how many times the given element matches this unit's element. In game_mode each match
	/// passes count times 10 to AddMaxHPRate; for example, the third match passes 30.
	/// </summary>
	public void UpdateSkillElement(int element)
	{
		if((int)ElementType == element)
		{
			SkillElementCount++;
			
			
			if(game_mode)
			{
				AddMaxHPRate((int)SkillElementCount*10);
			}
		}
		
	}
	
	#region ITransform Methods

	public void DamageHero()
	{
	}
		
	#endregion

	public int GetElementType()
	{
		return (int)ElementType; 	
	}
	
	/// <summary>
	/// Clears the match count, so the next UpdateSkillElement match passes 10 again.
	/// </summary>
	public void UpdateResetElement()
	{
		SkillElementCount = 0;
	}

	#region IAnimator Methods

	/// <summary>
	/// AniType : idle, attack, death...등등 일반적인 캐릭터의 3D 애니메이션 상태를 enum으로 정의한 AniType을
	/// 실제 캐릭터 types의 Smoothmesh_bone_3D에서 Animation 탭의 Animation_Table에 
	/// add를 통해 저장해 놓은 애니메이션의 이름에 각각 mapping시켜 준다
	/// 
	/// eg. AniType 캐릭터 Types
	///		eNone : empty
	/// 	eIdle : battle_idle_01
	/// 	eAttack : attack_01
	/// 	eMove : move_01
	/// 	eHit : hit_01
	/// 	eDeath : death
	/// 	eNormalIdle : idle_01
	/// 	eWalk : move_01
	/// </summary>
	/// <param name="ani_type">Ani_type.</param>
	public override string GetAniName( AniType ani_type )
	{
		// Any AniType not listed below returns "idle".
		string ani = "idle";
		switch( ani_type )
		{
			case AniType.eNone:				ani = "empty";			break;
			case AniType.eIdle:				ani = "battle_idle_01";		break;
            case AniType.eAttack:			ani = "attack_01";		break;
            case AniType.eAttack_2:			ani = "attack_02";		break;
			case AniType.eMove:				ani = "move_01";		break;
			case AniType.eHit:				ani = "hit_01";			break;
			case AniType.eDeath:			ani = "death";			break;
			case AniType.eSkillStart:		ani = "skill_start";	break;
			case AniType.eSkill1:			ani = "skill_01";		break;
			case AniType.eSkill2:			ani = "skill_02";		break;
			case AniType.eSkill3:			ani = "skill_03";		break;
			case AniType.eSkill4:			ani = "skill_04";		break;
			case AniType.eSkill5:			ani = "skill_05";		break;
			case AniType.eSkill6:			ani = "skill_06";		break;
			case AniType.eNormalIdle:		ani = "idle_01";		break;
			case AniType.eWalk:				ani = "move_01";		break;
			case AniType.eWin:				ani = "win";			break;
			case AniType.eLose:				ani = "lose";			break;
			case AniType.eMoveFun:			ani = "move_01_fun";	break;
			// Some types share clips: eInvincible reuses battle idle, eFreez uses empty, and
			// eSleep/eStun use idle_06/idle_05, the same as eIdle06/eIdle05.
			case AniType.eInvincible:		ani = "battle_idle_01";	break;
			case AniType.eSleep:			ani = "idle_06";		break;
			case AniType.eStun:				ani = "idle_05";		break;
			case AniType.eFreez:			ani = "empty";			break;	
			case AniType.eSilence:			ani = "talk";			break;
			case AniType.eIdle02:			ani = "idle_02";		break;
			case AniType.eIdle03:			ani = "idle_03";		break;
			case AniType.eIdle04:			ani = "idle_04";		break;
			case AniType.eIdle05:			ani = "idle_05";		break;
			case AniType.eIdle06:			ani = "idle_06";		break;
			
		}
		
		return ani;
	}
	
	/// <summary>
	/// Chooses the pose clip for a status effect, with battle_idle_01 for any other effect. The
	/// choice is stored both as the state clip name and as the current playing clip.
	/// </summary>
	public override void SetStateAniName(eSkillEffectType skilltype)
	{
		strStateAniName = string.Empty;
		switch(skilltype)
		{
            case eSkillEffectType.INVINCIBLE:
            {
				strStateAniName = GetAniName( AniType.eInvincible );
			}
			break;
            case eSkillEffectType.SLEEP:
            {
				strStateAniName = GetAniName( AniType.eSleep );
			}
			break;
            case eSkillEffectType.STURN:
            {
				strStateAniName = GetAniName( AniType.eStun );
			}
			break;
            case eSkillEffectType.FREEZE:
            {
				strStateAniName = GetAniName( AniType.eFreez );
			}
			break;
            case eSkillEffectType.SILENCE:
            {
				strStateAniName = GetAniName( AniType.eSilence );
			}
			break;
			
			default:
			{
				strStateAniName = GetAniName( AniType.eIdle );
			}
			break;
		}
		
		strCurPlayingAni = strStateAniName;
	}
	#endregion

	#region 레벨업
	/// <summary>
	/// Called by name from the level-up dialog's jewel button. The open dialog must close first,
	/// and a false result stops the retry.
	/// </summary>
	void OnClicked_RetryHeroLevelUpByCash()
	{
		if( SMMgr.CloseMessage() == false )
			return;

		Debug.Log("OnClicked_RetryHeroLevelUpByCash");
		
		// With too few jewels, the player only sees a message, and nothing is charged or changed.
		if( P3GameMgr.Instance.iJewel < P3Constant.DEFAULT_RETRY_HERO_LEVEL_UP_JEWEL )
		{
			SMMgr.ShowMessage( Util.NSL( "레벨업 재시도 불가능" ),
			                  	Util.NSL( "보석이 부족하여 레벨업 재시도가 불가능합니다." ), gameObject, "OnClicked_CloseMessage" );
			return;
		}
			
		_bIsUseCashForRetryHeroLevelUp	= true;
		ProcRetryHeroLevelUp();
	}
	
	/// <summary>
	/// Called by name from the level-up dialog's gold button. It follows the same flow as the jewel
	/// path but checks and charges gold.
	/// </summary>
	void OnClicked_RetryHeroLevelUpByGold()
	{
		if( SMMgr.CloseMessage() == false )
			return;

		Debug.Log("OnClicked_RetryHeroLevelUpByGold");
		
		if (P3GameMgr.Instance.iGold < P3Constant.DEFAULT_RETRY_HERO_LEVEL_UP_GOLD)
		{
			SMMgr.ShowMessage( Util.NSL( "레벨업 재시도 불가능" ),
			                  	Util.NSL( "골드가 부족하여 레벨업 재시도가 불가능합니다." ), gameObject, "CloseLevelUPMessage" );
			return;
		}


		
		_bIsUseCashForRetryHeroLevelUp	= false;
		ProcRetryHeroLevelUp();
	}
	
	/// <summary>
	/// Retries stop once the character's retry count reaches 5. In that case the method returns
	/// before any currency is taken.
	/// </summary>
	private void ProcRetryHeroLevelUp()
	{
		P3Character charData = (P3Character)_P3Base;
		if ( charData.iLevelUpRetryCount >= 5 )
			return;
		
		if( _bIsUseCashForRetryHeroLevelUp )
		{
			// The cost is taken and the shown balance refreshed before the level-up is rerun.
			P3GameMgr.Instance.iJewel -= P3Constant.DEFAULT_RETRY_HERO_LEVEL_UP_JEWEL;
			P3GlobalDatas.UpdateJewel();
		}
		else
		{
			P3GameMgr.Instance.iGold -= P3Constant.DEFAULT_RETRY_HERO_LEVEL_UP_GOLD;
			P3GlobalDatas.UpdateGold();
		}
		
		charData.ProcLevelUp( true, _bIsUseCashForRetryHeroLevelUp );
		
		// Reopens the level-up dialog with the new result, so the player can retry again or close
		// it.
		ProcLevelUpComplete();
	}
	#endregion
	
	public void ProcLevelUpComplete()
	{
		P3Character charData = (P3Character)_P3Base;
		// The three strings are the methods this object receives for the jewel retry, gold retry
		// and close buttons.
		SMMgr.ShowHeroLevelUpMessage( charData, false, false, gameObject,
		                           	  "OnClicked_RetryHeroLevelUpByCash",
		                              "OnClicked_RetryHeroLevelUpByGold",
		                              "CloseLevelUPMessage");
	}
	
	/// <summary>
	/// Saves a target to notify when the dialog closes, then opens the dialog. The target stays
	/// saved across retries, because the reopened dialog uses the same close handler.
	/// </summary>
	public void ProcLevelUpComplete(GameObject targetObject, string targetFunc )
	{
		_targetObject	= targetObject;
		_targetFunc		= targetFunc;
		ProcLevelUpComplete();
	}
	
	void CloseLevelUPMessage()
	{
		SMMgr.CloseMessage();
		
		// With no saved target, closing the dialog only closes the message. DontRequireReceiver
		// lets the message go to a target with no matching method without raising an error.
		if (_targetObject != null)
			_targetObject.SendMessage( _targetFunc, SendMessageOptions.DontRequireReceiver );
	}
	
	public override bool IsSpecialDoubleAttackChar()
	{
		if(IsSpecialAttackAble())
			return false;
	
		return false;
	}
	
	#region 스킬을 통한 처리
	/// <summary>
	/// Both properties read through Char, so they are only valid after InitState.
	/// </summary>
	public int iJobIndex
	{
		get{ return Char.iJobIndex; }
	}
	
	public string strResourcename
	{
		get{ return Char.tiCharacter.resource_name; }
	}
	#endregion
	
	/// <summary>
	/// Runs by name through Invoke from UpdateAutoSkillCoolTime after the queue delay. It checks
	/// availability again, because the battle may have changed during that delay.
	/// </summary>
	private void UseEnemyCharacterSkill_1()
	{
		if(NewSkillManager.Instance.IsSkillActionAvailable(this) == false)
			return;
		
	    UseSkill(1);
	}
	
	private void UseEnemyCharacterSkill_2()
	{
		if(NewSkillManager.Instance.IsSkillActionAvailable(this) == false)
			return;
		
	    UseSkill(2);
	}
    
    /// <summary>
    /// Per-frame countdown for reserved skills. When a reserved slot is ready, a live unit marks it
    /// eSkillReady; a dead unit instead resets its auto-skill data and sends its side's auto
    /// manager back to Main.
    /// </summary>
    public override void UpdateSkillReservedCoolTime()
    {
        if( AutoSkillData[1].nSkillType > 0)
		{
			// The cooldown keeps going below zero after it expires, so later frames still meet the
			// ready condition.
			AutoSkillData[1].fSkillCoolTime -= Time.deltaTime;
			if(AutoSkillData[1].fSkillCoolTime <= 0 && NewSkillManager.Instance.IsSkillActionAvailable(this) && AutoSkillData[1].IsReservedState())
			{	
                if(IsDeadState() == true)
                {
                    ResetAutoSkillData();
                    
                    if(UserType == eUserType.Player)
                    {
                        NewBattleManager.Instance.PlayerAutoMgr.ChangeState(eNewAutoSkillState.Main);
                    }
                    else
                    {
                        NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
                    }		
                }
                else
                {
				    // For enemies only the state changes here. For the player, the hero slot's
				    // skill button receives OnReservedClickProcess after fInQueueDelayTime.
				    AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eSkillReady;
                    
                    if(UserType == eUserType.Player)
                    {
					    int slotnum = this.iBattleSlotIndex;
					    NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[slotnum].scriptSkillButtonMgr_1.Invoke("OnReservedClickProcess",AutoSkillData[1].fInQueueDelayTime);
                    }
                }
			}
		}
		
		// Slot 2 mirrors slot 1 and uses the second skill button.
		if( AutoSkillData[2].nSkillType > 0)
		{
			AutoSkillData[2].fSkillCoolTime -= Time.deltaTime;
			if(AutoSkillData[2].fSkillCoolTime <= 0 && NewSkillManager.Instance.IsSkillActionAvailable(this) && AutoSkillData[2].IsReservedState())
			{
                if(IsDeadState() == true)
                {
                    ResetAutoSkillData();
                    
                    if(UserType == eUserType.Player)
                    {
                        NewBattleManager.Instance.PlayerAutoMgr.ChangeState(eNewAutoSkillState.Main);
                    }
                    else
                    {
                        NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
                    }		
                }
                else
                {
				    AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eSkillReady;
                    
					if(UserType == eUserType.Player)
					{
						int slotnum = this.iBattleSlotIndex;
						NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[slotnum].scriptSkillButtonMgr_2.Invoke("OnReservedClickProcess",AutoSkillData[2].fInQueueDelayTime);
					}
                }
			}
		}
    }
    
	/// <summary>
	/// Only advances the cooldowns of slots that have a skill. It checks nothing and fires nothing.
	/// </summary>
	public void UpdateOnlyCoolTime()
	{
    	if( AutoSkillData[1].nSkillType > 0)
			AutoSkillData[1].fSkillCoolTime -= Time.deltaTime;
		
		if( AutoSkillData[2].nSkillType > 0)
			AutoSkillData[2].fSkillCoolTime -= Time.deltaTime;
	}
	
	public void CheckSkillCoolTimeForPlayer()
	{
		
	}
	
	
	/// <summary>
	/// Per-frame countdown for automatic skills. When a slot is ready, the player's skill button is
	/// pressed directly, or the enemy's skill use is scheduled by name.
	/// </summary>
	public override void UpdateAutoSkillCoolTime()
	{	
		if( AutoSkillData[1].nSkillType > 0)
		{
			AutoSkillData[1].fSkillCoolTime -= Time.deltaTime;
			if(AutoSkillData[1].fSkillCoolTime <= 0)
			{		
				// These return statements leave the whole method, so if slot 1 is blocked here,
				// slot 2 is not processed on that frame.
				if(NewBattleManager.Instance.IsContainsSkillQueue(this))	return;
				if(UserType == eUserType.Player)
				{
					// Player units wait while a different character holds the current skill click,
					// or while IsContainsHero reports true. Otherwise any previous clicked
					// character is cleared.
					if(NewBattleManager.Instance.NowSkillClickedChar != null && NewBattleManager.Instance.NowSkillClickedChar != this)
						return;
					
					if(NewBattleManager.Instance.IsContainsHero()) return;
					
					if(NewBattleManager.Instance.PastSkillClickedChar != null)
					NewBattleManager.Instance.PastSkillClickedChar = null;
				}
				if(NewSkillManager.Instance.IsSkillActionAvailable(this))
				{
					// Fires only from the reserved or clicked state; a slot in any other state
					// keeps counting down.
					if(AutoSkillData[1].IsReservedState() || AutoSkillData[1].IsClickedState())
					{
                        // A dead unit drops its pending auto skill data instead of firing. The
                        // side's auto manager goes back to Main.
                        if(IsDeadState() == true)
                        {
                            ResetAutoSkillData();
                            
                            if(UserType == eUserType.Player)
                            {
                                NewBattleManager.Instance.PlayerAutoMgr.ChangeState(eNewAutoSkillState.Main);
                            }
                            else
                            {
                                NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
                            }
                        }
                        else
                        {
                            // Player skills fire at once through the hero slot's skill button.
                            // Enemy skills run after fInQueueDelayTime through
                            // UseEnemyCharacterSkill_1.
                            AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eSkillReady;

                            int i = this.iBattleSlotIndex;
					
						    if(UserType == eUserType.Player)
						    {
							    NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[i].scriptSkillButtonMgr_1.OnClickProcess();
						    }
						    else if(UserType == eUserType.Enemy)
						    {
							    Invoke("UseEnemyCharacterSkill_1",AutoSkillData[1].fInQueueDelayTime);
						    }
                        }
					}
				}
			}
		}
		
		// Slot 2 repeats the slot 1 checks, uses the second button, and schedules
		// UseEnemyCharacterSkill_2.
		if( AutoSkillData[2].nSkillType > 0)
		{
			AutoSkillData[2].fSkillCoolTime -= Time.deltaTime;
			if(AutoSkillData[2].fSkillCoolTime <= 0)
			{	
				if(NewBattleManager.Instance.IsContainsSkillQueue(this))	return;
				if(UserType == eUserType.Player)
				{
					if(NewBattleManager.Instance.NowSkillClickedChar != null && NewBattleManager.Instance.NowSkillClickedChar != this)
						return;
				
					if(NewBattleManager.Instance.IsContainsHero()) return;
					
					if(NewBattleManager.Instance.PastSkillClickedChar != null)
					NewBattleManager.Instance.PastSkillClickedChar = null;
				}
				if(NewSkillManager.Instance.IsSkillActionAvailable(this))
				{
					if(AutoSkillData[2].IsReservedState() || AutoSkillData[2].IsClickedState())
					{
                        if(IsDeadState() == true)
                        {
                            ResetAutoSkillData();
                            
                            if(UserType == eUserType.Player)
                            {
                                NewBattleManager.Instance.PlayerAutoMgr.ChangeState(eNewAutoSkillState.Main);
                            }
                            else
                            {
                                NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
                            }		
                        }
                        else
                        {
                            AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eSkillReady;
                            
						    int i = this.iBattleSlotIndex;
						    if(UserType == eUserType.Player)
						    {
							    NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[i].scriptSkillButtonMgr_2.OnClickProcess();
						    }
						    else if(UserType == eUserType.Enemy)
						    {
							    Invoke("UseEnemyCharacterSkill_2",AutoSkillData[2].fInQueueDelayTime);
						    }
                        }
					}
				}
			}
		}
	}
}
