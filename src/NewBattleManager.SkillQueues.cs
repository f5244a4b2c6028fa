/*
 * Picks battle targets and manages the attack, skill, reserved-skill and party-position queues for
 * the battle manager. Every picker points the shared field searchList at m_CharsLiveList or
 * m_EnemyLiveList and fills a ShuffleBag with list indices, sometimes weighted. It then returns
 * the gameObject at the drawn index. Because searchList is overwritten by each picker, including
 * the nested aggro check, a method must reassign it after calling another picker before reading it
 * again. GetSkillTarget is the entry point that routes a skill effect type to the matching picker.
 * The attack-speed turn updates move units whose gauge is full to the front of AttackQueue,
 * ordered by SortMyCurrentPoint.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class NewBattleManager : MonoBehaviour
{
	// 보스 슈퍼등장
	public void ShowSuperBoss()
	{
		// Passes true to show the super-boss entrance; CloseSuperBoss passes false to the same
		// stage-logic call.
		P3GlobalBattleDatas._stagelogic.SuperBossEnter(true);
	}
	public void CloseSuperBoss()
	{
		P3GlobalBattleDatas._stagelogic.SuperBossEnter(false);
	}

	public void GoOut()
	{
		BattleObjectAllRestore();
	}

	public void SetMoveAniSpeed()
	{
		eBattleTurboMode eTurbo = P3GlobalDatas.GetBattleTurboMode();
		// The value 2 is kept for any turbo mode other than x1 and x2; x1 gives 3 and x2 gives 1.
		float MoveAniSpeed = 2f;
		switch (eTurbo)
		{
			case eBattleTurboMode.x1:
				MoveAniSpeed = 3f;
				break;
			case eBattleTurboMode.x2:
				MoveAniSpeed = 1f;
				break;
		}

		// Only player characters get the new move speed; enemies are left as they are.
		for (int i = 0; i < m_CharsLiveList.Count; i++)
		{
			// A direct cast throws InvalidCastException if an entry in m_CharsLiveList is not a
			// NewBattleCharacter.
			NewBattleCharacter tempBC = (NewBattleCharacter)m_CharsLiveList[i];
			tempBC.SetMoveSpeed(MoveAniSpeed);
		}
	}

	/// <summary>
	/// Counts members of one formation row that already carry the given buff; members of the other
	/// row are ignored. For example, a front row of three with ATT_UP on two of them gives 2.
	/// </summary>
	public int GetFormationSkillEffectCount(bool isPlayerTarget, bool IsFront, eSkillEffectType eSkillType)
	{
		int tempCount = 0;

		if (isPlayerTarget)
		{
			for (int i = 0; i < m_CharsLiveList.Count; i++)
			{
				if((m_CharsLiveList[i].IsFormationFront == IsFront))
				{
					if(m_CharsLiveList[i].IshaveBuff(eSkillType))
						tempCount ++;
				}
			}
		}
		else
		{
			for (int i = 0; i < m_EnemyLiveList.Count; i++)
			{
				if((m_EnemyLiveList[i].IsFormationFront == IsFront))
				{
					if(m_EnemyLiveList[i].IshaveBuff(eSkillType))
						tempCount ++;
				}
			}
		}
		return tempCount;
	}

	// 진형에 따른 Skill 순차적으로 사용하기 (eSkillEffectType 타입별로 구분하여 사용 가능함)
	public GameObject GetTargetPositionOrdering(bool isPlayerTarget, bool IsFront, eSkillEffectType eSkillType)
	{
		// 최고존맛 어그로 스킬 체크
		GameObject goAttackTarget = GetSkillTargetForAggroAndOneTarget(isPlayerTarget);

		// An aggro or one-target holder on the searched side overrides all row logic below.
		if (goAttackTarget != null)
			return goAttackTarget;

		ShuffleBag shuffleBag = new ShuffleBag();

		bool freeze_flag = false;
		bool HideState = false;
		bool CanAttack = false;
		bool tmp_have_buff = false;

		if (isPlayerTarget)
		{
			// Assigned only after the aggro check, because that call also writes searchList.
			searchList = m_CharsLiveList;
		}
		else
		{
			searchList = m_EnemyLiveList;
		}

		// An empty side yields null before any formation counting.
		if (searchList.Count <= 0)
			return null;

		int areaCount = 0;
		int skill_buff = 0;

		if (IsFront)
		{
			areaCount = getFormationCount(isPlayerTarget, NewBattleBase.eFormationType.eFront);
		}
		else
		{
			areaCount = getFormationCount(isPlayerTarget, NewBattleBase.eFormationType.eBack);
		}

		// Comparing this count with the row size tells whether every member of the requested row
		// already has the effect.
		skill_buff = GetFormationSkillEffectCount(isPlayerTarget, IsFront, eSkillType);

		// 진형에 스킬이 다 걸려있지 않으면 반대편 캐릭터 또한 타겟이 될수 있음.
		if (areaCount > 0)
		{
			// The requested row still has unbuffed members, so it is searched first. A candidate
			// must be alive, lack the effect, and be neither frozen nor hidden.
			if (skill_buff < areaCount)
			{
				for (int i = 0; i < searchList.Count; i++)
				{
					if (searchList[i].IsFormationFront == IsFront)
					{
						CanAttack = searchList[i].IsLiveState();
						tmp_have_buff = searchList[i].IshaveBuff(eSkillType);
						freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
						HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

						if ((CanAttack) && (!tmp_have_buff) && (!freeze_flag) && (!HideState))
						{
							shuffleBag.Add(i);
						}
					}
				}

				//남은 진형에 모두 버프가 걸려있을시 체크.
				//반대진형에 버프가 안걸린  녀석을 타겟으로 한다.
				if (shuffleBag.GetSize() <= 0)
				{
					// The requested row had members but none qualified, for example two members
					// where one is buffed and the other frozen. The opposite row is then searched
					// with the same filters.
					for (int i = 0; i < searchList.Count; i++)
					{
						if (searchList[i].IsFormationFront != IsFront)
						{
							CanAttack = searchList[i].IsLiveState();
							tmp_have_buff = searchList[i].IshaveBuff(eSkillType);
							freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
							HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

							if ((CanAttack) && (!tmp_have_buff) && (!freeze_flag) && (!HideState))
							{
								shuffleBag.Add(i);
							}
						}
					}
				}
			}
			// 진형에 모두 스킬이 걸려있음
			else
			{
				// Every member of the requested row already has the effect, so only the opposite
				// row is searched.
				for (int i = 0; i < searchList.Count; i++)
				{
					if (searchList[i].IsFormationFront != IsFront)
					{
						CanAttack = searchList[i].IsLiveState();
						tmp_have_buff = searchList[i].IshaveBuff(eSkillType);
						freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
						HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

						if ((CanAttack) && (!tmp_have_buff) && (!freeze_flag) && (!HideState))
						{
							shuffleBag.Add(i);
						}
					}
				}
			}
		}
		// 한쪽 진형이 빈경우
		else
		{
			// The requested row is empty, so the opposite row is searched with the same filters.
			for (int i = 0; i < searchList.Count; i++)
			{
				if (searchList[i].IsFormationFront != IsFront)
				{
					CanAttack = searchList[i].IsLiveState();
					tmp_have_buff = searchList[i].IshaveBuff(eSkillType);
					freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
					HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

					if ((CanAttack) && (!tmp_have_buff) && (!freeze_flag) && (!HideState))
					{
						shuffleBag.Add(i);
					}
				}
			}
		}

		// This first fallback drops the effect and freeze filters. It accepts any live, non-hidden
		// member of either row.
		if (shuffleBag.GetSize() <= 0)
		{
			// 10.10 프리징 이펙트가 유닛적용되어 있을수도, 남아있는 유닛들이 모두 히드상태일 경우
			// 프리징, 히드상태는 무시하고 랜덤으로 타겟 선태하도록  수정함.
			for (int i = 0; i < searchList.Count; i++)
			{
				HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

				if (HideState)
				{
					continue;
				}

				if (searchList[i].IsLiveState())
				{
					shuffleBag.Add(i);
				}
			}
		}


		// 그래도 샷플이 없을시에는 아무 타겟이나 선택해서 보냄.
		if (shuffleBag.GetSize() <= 0)
		{
			// The last fallback adds every index, including dead and hidden members, so a
			// non-empty list always yields a target.
			for (int i = 0; i < searchList.Count; i++)
			{
				shuffleBag.Add(i);
			}
		}

		return searchList[shuffleBag.Next()].gameObject;
	}

	// 근접 공격 대상을 뽑는다.
	public GameObject GetSkillDamageTarget(bool isPlayer)
	{
		//@@@ 2012.11.16 어그로 스킬 체크 하기
		GameObject goAttackTarget = GetSkillTargetForAggroAndOneTarget(isPlayer);

		// An aggro or one-target holder is returned before any row logic.
		if (goAttackTarget != null)
			return goAttackTarget;


		if (isPlayer)
		{
			searchList = m_CharsLiveList;
		}
		else
		{
			searchList = m_EnemyLiveList;
		}

		ShuffleBag shuffleBag = new ShuffleBag();
		// areaCount is the front-row size. hideCount is the getFrontMessStateCount result for the
		// same row, and the front row is preferred only while it is smaller.
		int areaCount = getFormationCount(isPlayer, NewBattleBase.eFormationType.eFront);
		int hideCount = getFrontMessStateCount(isPlayer, NewBattleBase.eFormationType.eFront);
		bool freeze_flag = false;
		bool HideState = false;

		if (areaCount > 0)
		{
			// The front row is searched alone for live, non-frozen, non-hidden members; hidden
			// members are skipped before the other checks.
			if (hideCount < areaCount)
			{
				// 전열만 검사
				for (int i = 0; i < searchList.Count; i++)
				{
					freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
					HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

					if (HideState)
					{
						continue;
					}

					if ((searchList[i].IsLiveState()) && (searchList[i].IsFormationFront) && (!freeze_flag))
					{
						shuffleBag.Add(i);
					}
				}


				// If no front member qualified, back-row members are tried with the same filters.
				if (shuffleBag.GetSize() <= 0)
				{
					// 반대편 진형 검사
					for (int i = 0; i < searchList.Count; i++)
					{
						freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
						HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

						if (HideState)
						{
							continue;
						}
						if ((searchList[i].IsLiveState()) && (!searchList[i].IsFormationFront) && (!freeze_flag))
						{
							shuffleBag.Add(i);
						}
					}
				}
			}
			else
			{
				// When hideCount reaches the front-row size, both rows are searched together.
				for (int i = 0; i < searchList.Count; i++)
				{
					freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
					HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);

					if (HideState)
					{
						continue;
					}

					if ((searchList[i].IsLiveState()) && (!freeze_flag))
					{
						shuffleBag.Add(i);
					}
				}
			}
		}
		else
		{
			// With an empty front row, every live, non-frozen, non-hidden member of either row
			// qualifies.
			for (int i = 0; i < searchList.Count; i++)
			{
				freeze_flag = searchList[i].IshaveBuff(eSkillEffectType.FREEZE);
				HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);
				if (HideState)
				{
					continue;
				}

				if ((searchList[i].IsLiveState()) && (!freeze_flag))
				{
					shuffleBag.Add(i);
				}
			}
		}


		// 프리징 이펙트가 유닛적용되어 있을수도, 남아있는 유닛들이 모두 히드상태일  프리징, 히드상태는 무시하고 랜덤으로 타겟 선태하도록  수정함.
		if (shuffleBag.GetSize() <= 0)
		{
			// The freeze filter is dropped here, so a frozen but visible live member can still be
			// chosen.
			for (int i = 0; i < searchList.Count; i++)
			{
				HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);
				if (HideState)
				{
					continue;
				}

				if (searchList[i].IsLiveState())
				{
					shuffleBag.Add(i);
				}
			}
		}

		//남은 유닛을 전부 히드가 걸려있을수도 있으므로 전부 공격가능하게 수정
		if (shuffleBag.GetSize() <= 0)
		{
			// The hide filter is dropped last; only live members are added.
			for (int i = 0; i < searchList.Count; i++)
			{
				if (searchList[i].IsLiveState())
				{
					shuffleBag.Add(i);
				}
			}
		}

		// Unlike the other pickers, this one never falls back to dead members. It returns null
		// with a warning when nobody is alive.
		if (shuffleBag.GetSize() > 0)
		{
			int rndIndex = shuffleBag.Next();

			// The negative-index check guards the list access in case the bag's draw reports no
			// entry.
			if (rndIndex < 0)
			{
				Debug.LogWarning("target null 1");
				return null;
			}
			else
			{
				return searchList[rndIndex].gameObject; 
			}
		}
		else
		{
			Debug.LogWarning("target null 2");

			return null;
		}
	}

	// 원거리 공격 대상을 뽑는다.
	public GameObject GetAttackProbabilityForRangeAttack(bool isPlayer)
	{
		// This picker does no aggro check itself; GetAttakTargetForRangeAttack does that before
		// calling it.
		if (isPlayer)
		{
			searchList = m_CharsLiveList;
		}
		else
		{
			searchList = m_EnemyLiveList;
		}

		ShuffleBag shuffleBag = new ShuffleBag();

		int formationFrontCount = getFormationCount(isPlayer, NewBattleBase.eFormationType.eFront);
		int formationBackCount = getFormationCount(isPlayer, NewBattleBase.eFormationType.eBack);
		// Front members counted by getFrontMessStateCountForRangeAttack are removed from the front
		// count, so they do not dilute the per-member front weight.
		int hideCount = getFrontMessStateCountForRangeAttack(isPlayer, NewBattleBase.eFormationType.eFront);

		int tempFrontRate = 0;
		int tempBackRate = 0;

		formationFrontCount = formationFrontCount - hideCount;

		//전열확률
		if (formationFrontCount > 0)
			tempFrontRate = formation_front_rate / formationFrontCount;

		//후열확률
		if (formationBackCount > 0)
		{
			// When formation_front_rate is 100 and the front row has members, back members get
			// weight 0 and are not added to the weighted bag.
			if (formation_front_rate == 100)
			{
				//평열에 캐릭이 있는경우
				if (formationFrontCount > 0)
				{
					tempBackRate = 0;
					formationBackCount = 0;

				}
				//후열에 캐릭이 있는경우
				else
				{
					tempBackRate = 100 / formationBackCount;
				}
			}
			else if (formationFrontCount > 0)
			{
				// The back weight is split from 100 minus one front member's weight. Continuing
				// the example with two back members, (100 - 35) / 2 gives 32 each.
				tempBackRate = (100 - tempFrontRate) / formationBackCount;
			}
			//전열에 캐릭이 없는경우
			else
			{
				// With no effective front members, the back row shares 100 evenly; three back
				// members get 33 each.
				tempBackRate = 100 / formationBackCount;
			}
		}


		for (int i = 0; i < searchList.Count; i++)
		{
			if (searchList[i].IsFormationFront)
			{
				// Frozen front members are skipped only when hideCount is above zero; otherwise
				// only hidden front members are skipped.
				if (hideCount > 0) //전열에 있는 스텔스캐릭 갯수.
				{
					//  전열의 어그로 캐릭이 프리징 효과를 받는경우
					if (searchList[i].IshaveBuff(eSkillEffectType.FREEZE))
						continue;

					// 전열의 어그로 캐릭이 히드 상태인경우는 원거리에서 타겟이 되지 않도록 했다.
					if (searchList[i].IshaveBuff(eSkillEffectType.HIDE))
						continue;

					if (tempFrontRate > 0)
						shuffleBag.Add(i, tempFrontRate);
				}
				else
				{
					if (searchList[i].IshaveBuff(eSkillEffectType.HIDE))
						continue;

					if (tempFrontRate > 0)
						shuffleBag.Add(i, tempFrontRate);
				}
			}
			else
			{
				// Back members are skipped when hidden. Neither row's weighted pass checks
				// IsLiveState.
				if (searchList[i].IshaveBuff(eSkillEffectType.HIDE))
					continue;

				if (tempBackRate > 0)
					shuffleBag.Add(i, tempBackRate);
			}
		}


		// 히드잡혀있는 놈들이 타겟팅 x
		if (shuffleBag.GetSize() <= 0)
		{
			// If no weights were added, any live, non-hidden member is taken with equal chance.
			for (int i = 0; i < searchList.Count; i++)
			{
				bool HideState = searchList[i].IshaveBuff(eSkillEffectType.HIDE);
				if (HideState)
				{
					continue;
				}

				if (searchList[i].IsLiveState())
				{
					shuffleBag.Add(i);
				}
			}
		}

		// 그래도 샷플이 없을시에는 아무 타겟이나 선택해서 보냄.
		if (shuffleBag.GetSize() == 0)
		{
			// As a last resort every index is added, regardless of state.
			for (int i = 0; i < searchList.Count; i++)
				shuffleBag.Add(i);
		}

		return searchList[shuffleBag.Next()].gameObject;
	}

	// 원거리 공격 대상을 뽑는다.
	public GameObject GetAttackProbability(bool isPlayer)
	{
		if (isPlayer)
		{
			searchList = m_CharsLiveList;
		}
		else
		{
			searchList = m_EnemyLiveList;
		}

		// Unlike the range variant, this version stops early on an empty side.
		if (searchList.Count <= 0)
			return null;

		ShuffleBag shuffleBag = new ShuffleBag();

		int formationFrontCount = getFormationCount(isPlayer, NewBattleBase.eFormationType.eFront);
		int formationBackCount = getFormationCount(isPlayer, NewBattleBase.eFormationType.eBack);
        // Frontline hide state plays no part in the weights here; the full front count is used.
        int hideCount = getFrontMessStateCountForRangeAttack(isPlayer, NewBattleBase.eFormationType.eFront);

        int tempFrontRate = 0;
		int tempBackRate = 0;

		//전열확률
		if (formationFrontCount > 0)
			tempFrontRate = formation_front_rate / formationFrontCount;

		//후열확률
		if (formationBackCount > 0)
		{
			if (formation_front_rate == 100)
			{
				//평열에 캐릭이 있는경우
				if (formationFrontCount > 0)
				{
					tempBackRate = 0;
					formationBackCount = 0;
				}
				//후열에 캐릭이 있는경우
				else
				{
					tempBackRate = 100 / formationBackCount;
				}
			}
			else if (formationFrontCount > 0)
			{
				tempBackRate = (100 - tempFrontRate) / formationBackCount;
			}
			//전열에 캐릭이 없는경우
			else
			{
				tempBackRate = 100 / formationBackCount;
			}
		}

		// No live, freeze or hide filtering is applied; every member with a positive row weight is
		// a candidate.
		for (int i = 0; i < searchList.Count; i++)
		{
			if (searchList[i].IsFormationFront)
			{
				if (tempFrontRate > 0)
					shuffleBag.Add(i, tempFrontRate);
			}
			else
			{
				if (tempBackRate > 0)
					shuffleBag.Add(i, tempBackRate);
			}
		}

		return searchList[shuffleBag.Next()].gameObject;
	}


	// 모든 파티원 버프가 걸려있는지 체크 하기.
	public bool IsHaveAllBuffPartyMembers(bool IsPlayer, eSkillEffectType eSkillType)
	{
		// Returns false as soon as one member lacks the effect. An empty list and any effect type
		// not listed return true.
		switch(eSkillType)
		{
			case eSkillEffectType.ATT_UP:
			case eSkillEffectType.DEF_UP:
			case eSkillEffectType.CRI_UP:
			case eSkillEffectType.ACC_UP:
			case eSkillEffectType.EVADE_UP:
			case eSkillEffectType.ATT_SPEED_UP:
			case eSkillEffectType.INVINCIBLE:
			case eSkillEffectType.SHIELD:
			case eSkillEffectType.DAMAGE_REFLECT:
			case eSkillEffectType.AGGRO:
			case eSkillEffectType.VAMPIRE:
			case eSkillEffectType.COOLTIME_FAST:
			case eSkillEffectType.HIDE:
			case eSkillEffectType.IMMUNE:
			case eSkillEffectType.BADSKILL_COPY:
			{
				// Buff-type effects are checked on the caller's own side; IsPlayer true means the
				// player characters.
				if(IsPlayer)
					searchList = m_CharsLiveList;
				else
					searchList = m_EnemyLiveList;

				for(int i = 0 ; i < searchList.Count ; i++)
				{
					bool tempSkillBuff = searchList[i].IshaveBuff(eSkillType);

					if(tempSkillBuff == false)
					{
						return false;
					}
				}
			}
			break;
			case eSkillEffectType.ATT_DOWN:
			case eSkillEffectType.DEF_DOWN:
			case eSkillEffectType.CRI_DOWN:
			case eSkillEffectType.ACC_DOWN:
			case eSkillEffectType.EVADE_DOWN:
			case eSkillEffectType.ATT_SPEED_DOWN:
			case eSkillEffectType.SLEEP:
			case eSkillEffectType.STURN:
			case eSkillEffectType.FREEZE:
			case eSkillEffectType.SILENCE:
			case eSkillEffectType.BLIND:
			case eSkillEffectType.COOLTIME_SLOW:
			case eSkillEffectType.ONE_TARGET:
			case eSkillEffectType.FORMATION_REVERSE:
			{
				// Debuff-type effects are checked on the opposite side, so IsPlayer true inspects
				// the enemy list.
				if(IsPlayer)
					searchList = m_EnemyLiveList;
				else
					searchList = m_CharsLiveList;

				for(int i = 0 ; i < searchList.Count ; i++)
				{
					bool tempSkillBuff = searchList[i].IshaveBuff(eSkillType);

					if(tempSkillBuff == false)
					{
						return false;
					}
				}
			}
			break;
		}
		return true;
	}

	// 어그로 , 원 타겟 스킬을 가지고 있는 캐릭터가
	public GameObject GetSkillTargetForAggroAndOneTarget(bool IsPlayer)
	{
		if(IsPlayer)
			searchList = m_CharsLiveList;
		else
			searchList = m_EnemyLiveList;

		if (searchList.Count <= 0)
			return null;

		// 어그로 스킬을 뽑는다. 최고존맛
		bool isAggroSkill = false;
		bool isOneTargetSkill = false;
		ShuffleBag shuffleBag = new ShuffleBag();

		// Presence in the effect list is tested with IshaveEffectList rather than IshaveBuff.
		// Liveness is not checked, and each holder has an equal chance.
		for (int i = 0; i < searchList.Count; i++)
		{
			isAggroSkill = searchList[i].IshaveEffectList(eSkillEffectType.AGGRO);
			isOneTargetSkill = searchList[i].IshaveEffectList(eSkillEffectType.ONE_TARGET);

			if (isAggroSkill || isOneTargetSkill)
			{
				shuffleBag.Add(i);
			}
		}

		if (shuffleBag.GetSize() > 0)
		{
			return searchList[shuffleBag.Next()].gameObject;
		}
		return null;
	}


	public GameObject GetSkillCleansTarget(bool IsPlayer)
	{
		if(IsPlayer)
			searchList = m_CharsLiveList;
		else
			searchList = m_EnemyLiveList;

		if (searchList.Count <= 0)
			return null;


		// The four fixed slots assume at most four members on a side; a fifth would throw
		// IndexOutOfRangeException. Unfilled slots stay 0.
		int[] SkillCount = new int[4];
		var shuffleBag = new ShuffleBag();

		for (int i = 0; i < searchList.Count; i++)
		{
			// Passing false asks GetSkillCount for one kind of count; the nullify picker passes
			// true.
			SkillCount[i] = searchList[i].GetSkillCount(false);
		}

		// The highest count wins and ties are drawn at random. Counts {2, 0, 2} give a max of 2
		// and candidates 0 and 2.
		var getMaxCount = Mathf.Max(SkillCount);

		for (int i = 0; i < searchList.Count; i++)
		{
			if (getMaxCount == SkillCount[i])
			{
				shuffleBag.Add(i);
			}
		}
		if (shuffleBag.GetSize() > 0)
		{
			return searchList[shuffleBag.Next()].gameObject;
		}
		else
		{
			// With no candidate, the pick falls back to the weighted row picker on the same side.
			return GetAttackProbability(IsPlayer);
		}
	}

	public GameObject GetSkillNullifyTarget(bool IsPlayer)
	{
		if(IsPlayer)
			searchList = m_CharsLiveList;
		else
			searchList = m_EnemyLiveList;

		if (searchList.Count <= 0)
			return null;


		int[] SkillCount = new int[4];
		var shuffleBag = new ShuffleBag();

		for (int i = 0; i < searchList.Count; i++)
		{
			// Same as the cleanse picker except GetSkillCount is asked with true.
			SkillCount[i] = searchList[i].GetSkillCount(true);
		}

		var getMaxCount = Mathf.Max(SkillCount);

		for (int i = 0; i < searchList.Count; i++)
		{
			if (getMaxCount == SkillCount[i])
			{
				shuffleBag.Add(i);
			}
		}
		if (shuffleBag.GetSize() > 0)
		{
			return searchList[shuffleBag.Next()].gameObject;
		}
		else
		{
			return GetAttackProbability(IsPlayer);
		}
	}


	// 어그로 스킬이 있는 녀석이 우선시 된다.
	private bool IsHaveAggroTarget(bool IsPlayer)
	{
		if(IsPlayer)
			searchList = m_CharsLiveList;
		else
			searchList = m_EnemyLiveList;


		for (int i = 0; i < searchList.Count; i++)
		{
			// Unlike GetSkillTargetForAggroAndOneTarget, this check also requires the aggro holder
			// to be alive. It only reports whether one exists.
			if (searchList[i].IshaveEffectList(eSkillEffectType.AGGRO) && searchList[i].IsLiveState())
			{
				return true;
			}
		}
		return false;
	}

	// 어그로 , 원 타겟 스킬을 가지고 있는 캐릭터가
	private GameObject GetAttakTargetForRangeAttack(bool IsPlayer)
	{
		if(IsPlayer)
			searchList = m_CharsLiveList;
		else
			searchList = m_EnemyLiveList;

		if (searchList.Count <= 0)
			return null;

		bool isAggroSkill = false;
		bool isOneTargetSkill = false;
		ShuffleBag shuffleBag = new ShuffleBag();


		for (int i = 0; i < searchList.Count; i++)
		{
			isAggroSkill = searchList[i].IshaveEffectList(eSkillEffectType.AGGRO);
			isOneTargetSkill = searchList[i].IshaveEffectList(eSkillEffectType.ONE_TARGET);

			// Any aggro or one-target holder is chosen first; otherwise the hide-aware weighted
			// range picker decides.
			if (isAggroSkill || isOneTargetSkill)
			{
				shuffleBag.Add(i);
			}
		}

		if (shuffleBag.GetSize() > 0)
		{
			return searchList[shuffleBag.Next()].gameObject;
		}
		return GetAttackProbabilityForRangeAttack(IsPlayer);
	}


	// 치유 대상을 뽑는다.
	public GameObject GetHealTarget(bool isPlayer)
	{
		return GetLowHpGO(isPlayer);
	}

	// 최저 체력량 캐릭터를 뽑는다.
	public GameObject GetLowHpGO(bool isPlayer)
	{
		if (isPlayer)
		{
			searchList = m_CharsLiveList;
		}
		else
		{
			searchList = m_EnemyLiveList;
		}

		if (searchList.Count <= 0)
			return null;


		// Slots start at 999999, so unused slots and dead members lose to any live member's ratio,
		// which is at most 1 when hp does not exceed maxhp.
		float[] hpData = new float[] { 999999.0f, 999999.0f, 999999.0f, 999999.0f };

		//최저 체력 찾기
		for (int i = 0; i < searchList.Count; i++)
		{
			if (searchList[i].IsLiveState() == true)
			{
				// The HP ratio is a float fraction; hp 30 of maxhp 120 gives 0.25.
				hpData[i] = ((float)searchList[i].hp) / ((float)searchList[i].maxhp);
			}
		}

		var shuffleBag = new ShuffleBag();

		// 최저의 퍼센티지 체력량을 가진 캐릭터는? 
		var getMinHp = Mathf.Min(hpData);

		for (int i = 0; i < searchList.Count; i++)
		{
			if (getMinHp == hpData[i])
			{
				shuffleBag.Add(i);
			}
		}

		return searchList[shuffleBag.Next()].gameObject;
	}

	public GameObject GetSkillTarget(bool IsPlayer, eSkillEffectType NewSkillEffectType, eSkillTargetType eTargetType, GameObject _goUser, bool isSkillTargetFront)
	{
		// IsPlayer names the side to search, not the caster's side. _goUser and eTargetType are
		// only used on the default path, through GetSkillOrderValue.
		GameObject goTarget = null;

		switch (NewSkillEffectType)
		{
			case eSkillEffectType.HP_RECOVER__INSTANCE:
			case eSkillEffectType.HP_RECOVER:
				{
					goTarget = GetHealTarget(IsPlayer); // 치유 타겟 리턴
				}
				break;

			case eSkillEffectType.CLEANS:
				{
					goTarget = GetSkillCleansTarget(IsPlayer);
				}
				break;

			case eSkillEffectType.NULLIFY:
				{
					goTarget = GetSkillNullifyTarget(IsPlayer);
				}
				break;

			case eSkillEffectType.DAMAGE_INSTANCE:
			case eSkillEffectType.DAMAGE:
			case eSkillEffectType.VAMPIRE_INSTANCE:
			case eSkillEffectType.DEFENCE_SMASH:
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF:
			case eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY:
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF:
				{
					// Damage-style effects use the melee picker, which prefers the front row.
					goTarget = GetSkillDamageTarget(IsPlayer);
				}
				break;

			case eSkillEffectType.ATT_UP:
			case eSkillEffectType.ATT_DOWN:
			case eSkillEffectType.DEF_UP:
			case eSkillEffectType.DEF_DOWN:
			case eSkillEffectType.CRI_UP:
			case eSkillEffectType.CRI_DOWN:
			case eSkillEffectType.ACC_UP:
			case eSkillEffectType.ACC_DOWN:
			case eSkillEffectType.EVADE_UP:
			case eSkillEffectType.EVADE_DOWN:
			case eSkillEffectType.ATT_SPEED_UP:
			case eSkillEffectType.ATT_SPEED_DOWN:
			case eSkillEffectType.INVINCIBLE:
			case eSkillEffectType.SHIELD:
			case eSkillEffectType.DAMAGE_REFLECT:
			case eSkillEffectType.SLEEP:
			case eSkillEffectType.STURN:
			case eSkillEffectType.FREEZE:
			case eSkillEffectType.SILENCE:
			case eSkillEffectType.BLIND:
			case eSkillEffectType.VAMPIRE:
			case eSkillEffectType.COOLTIME_FAST:
			case eSkillEffectType.COOLTIME_SLOW:
			case eSkillEffectType.ONE_TARGET:
			case eSkillEffectType.FORMATION_REVERSE:
			case eSkillEffectType.HIDE:
			case eSkillEffectType.IMMUNE:
			case eSkillEffectType.BADSKILL_COPY:
			{
				// Buffs and debuffs go through row ordering, so an already-affected member is
				// passed over in favour of one without the effect.
				goTarget = GetTargetPositionOrdering(IsPlayer, isSkillTargetFront, NewSkillEffectType);
			}
			break;

			default:
				// Effects not listed above try the skill-count ordering; the weighted row picker
				// is used only when that returns null.
				goTarget = GetSkillOrderValue(IsPlayer, eTargetType, NewSkillEffectType);
				if (goTarget == null)
				{
					goTarget = GetAttackProbability(IsPlayer);
				}
				break;
		}
		return goTarget;
	}

	public GameObject GetSkillOrderValue(bool IsPlayer, eSkillTargetType eTargetType, eSkillEffectType NewSkillEffectType)
	{
		if(IsPlayer)
			searchList = m_CharsLiveList;
		else
			searchList = m_EnemyLiveList;

		if (searchList.Count <= 0)
			return null;
	
		int formationFrontCount = getFormationCount(IsPlayer, NewBattleBase.eFormationType.eFront);
		int formationBackCount = getFormationCount(IsPlayer, NewBattleBase.eFormationType.eBack);


		// Whether the effect is a benefit selects which kind of count GetSkillCount returns
		// further down.
		bool SkillEffectType = NewSkillManager.Instance.IsBenefitSkill(NewSkillEffectType);
		ShuffleBag shuffleBag = new ShuffleBag();

		for(int i=0; i<searchList.Count; i++)
		{
			// The front row is the candidate row whenever it has members; otherwise only back
			// members are considered. Members already carrying the effect are excluded.
			if (formationFrontCount > 0)
			{
				if ((searchList[i].IshaveEffectList(NewSkillEffectType) == false)
					&& (searchList[i].IsFormationFront))
				{
					shuffleBag.Add(i);
				}
			}
			else
			{
				if ((searchList[i].IshaveEffectList(NewSkillEffectType) == false)
					&& (searchList[i].IsFormationFront == false))
				{
					shuffleBag.Add(i);
				}
			}
		}

		if (shuffleBag.GetSize() > 0)
		{
			return searchList[shuffleBag.Next()].gameObject;
		}

		// Slots start at 100, so members outside the candidate row and unused slots rank behind
		// any real count below 100.
		int[] SkillCount = new int[4] { 100, 100, 100, 100 };

		for (int i = 0; i < searchList.Count; i++)
		{
			if (formationFrontCount > 0)
			{
				if (searchList[i].IsFormationFront)
				{
					SkillCount[i] = searchList[i].GetSkillCount(SkillEffectType);
				}
			}
			else
			{
				if (searchList[i].IsFormationFront == false)
				{
					SkillCount[i] = searchList[i].GetSkillCount(SkillEffectType);
				}
			}
		}

		// The lowest count wins; counts {1, 3, 100, 100} pick index 0.
		var getMinCount = Mathf.Min(SkillCount);

		ShuffleBag bag = new ShuffleBag();
		for (int i = 0; i < SkillCount.Length; i++)
		{
			if (getMinCount == SkillCount[i])
			{
				bag.Add(i);
			}
		}

		if (bag.GetSize() > 0)
		{
			return searchList[bag.Next()].gameObject;
		}

		// acc/evd 공격 확률
		ShuffleBag bagByRate = new ShuffleBag();
		int formationFrontRate = 0;
		int formationBackRate = 0;

		// The front share comes from constant table entry 51, and the back row shares the rest of
		// 100. A value of 60 with three front and two back members gives 20 each.
		var tempFormationRateValue = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 51);
		int formationRateValue = tempFormationRateValue.value;

		if (formationFrontCount > 0)
		{
			formationFrontRate = formationRateValue / formationFrontCount;
		}

		if (formationBackCount > 0)
		{
			formationBackRate = (100 - formationRateValue) / formationBackCount;
		}

		for (int i = 0; i < searchList.Count; i++)
		{
			if (searchList[i].IsFormationFront)
			{
				if (formationFrontRate > 0)
					bagByRate.Add(i, formationFrontRate);
			}
			else
			{
				if (formationBackRate > 0)
					bagByRate.Add(i, formationBackRate);
			}
		}

		return searchList[bagByRate.Next()].gameObject;
	}

	public int GetLiveMonsterCount()
	{
		return m_EnemyLiveList.Count;
	}

	public int GetLiveCharCount()
	{
		return m_CharsLiveList.Count;
	}

	public Queue<NewBattleBase> _AttackQueue { get { return AttackQueue; } }
	public NewBattleBase _Attacker { get { return Attacker; } }
	
	/// <summary>
	/// AttackQueue is first-in first-out; the attack-speed updates below can reorder it.
	/// </summary>
	public void AddAttackQueue(NewBattleBase battlebase)
	{
		AttackQueue.Enqueue(battlebase);
	}

	public bool IsContainsSkillQueue(NewBattleBase SkillUser)
	{
		if(SkillQueue.Contains(SkillUser))
		{
			return true;
		}
		else
		{
			return false;
		}
    }

	public bool IsContainsHero()
    {
		// A snapshot array is scanned, so the queue is left unchanged; the result is true if any
		// queued user is a player.
		var arr = SkillQueue.ToArray();

		for(int i = 0; i < arr.Length; i++)
        {
			if (arr[i].IsPlayer())
				return true;
		}

        return false;
    }

	public void ClearReservedSkillQueue()
	{
		SkillReservedQueue.Clear();
	}
	public void AddReservedSkillQueue(NewBattleBase battlebase)
	{
		SkillReservedQueue.Enqueue(battlebase);
	}
	public void AddSkillQueue(NewBattleBase battlebase)
	{
		SkillQueue.Enqueue(battlebase);
	}
	public void AddPartyPositionQueue(NewBattleBase battlebase)
	{
		PartyPositionQueue.Enqueue(battlebase);
	}
	public void SkillDequeue()
	{
		// This removes the head without returning it, so callers must already hold the user being
		// processed.
		SkillQueue.Dequeue();
	}
	public void PartyPositionDequeue()
	{
		PartyPositionQueue.Dequeue();
	}
	

	/// <summary>
	/// Reserved skills go to a separate queue from immediate ones; ClearReservedSkillQueue empties
	/// only that queue.
	/// </summary>
	public void UseReservedSkill(NewBattleBase Battlebase)
	{
		AddReservedSkillQueue(Battlebase);
	}

	public void UseSkill(NewBattleBase Battlebase)
	{
		AddSkillQueue(Battlebase);
	}

	public void UseFriend()
	{
		// During the puzzle tutorial, the assist can only be used in tutorial battle index 8.
		if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
		{
			if(PuzzleTutorialMgr.Instance.GetBattleIndex() != 8)
			{
				return;
			}
		}

		if (P3GlobalDatas.currAssist != null)
		{
			// Assist may only be called while the battle is running (the board is not idle), and
			// only once until on_help is reset.
			if(IsClickAbleState() == false)
			{
				if((int)assist_count > 0)
				{
					if(on_help == false)
					{
						// Online, on_help is not set here; it is set in UseFriendForServer when
						// the server answers.
						if(BattleNetWork.Instance.IsConnectOnline() == true)
						{
							// With no friend slot assigned, the method returns before the help
							// button is hidden.
							if (friend_slot == -1)
							{
								return;
							}

							P3Character tempMC = GetMemberCharacter(friend_slot);
							long tempIsn = 0;

							// A missing member character sends 0 as the hero serial.
							if(tempMC != null)
								tempIsn = tempMC.iSN;

							BattleNetWork.Instance.ReqChangeAssistHero(tempIsn);
						}
						else
						{
							on_help = true;
						}

						// The help button is hidden in both the online and offline paths, so a
						// second tap cannot send another request.
						UnableHelpButton();
					}
				}
			}
		}
	}

	public void UseFriendForServer(dralelor.ResChangeAssistHero res)
	{
		on_help = true;

		// Records the server-chosen assist hero's serial for the rest of the battle.
		P3GlobalDatas.currAssist.iHeroSN = res.new_hero.sn;
	}

	public void EnableHelpButton()
	{
		if((int)assist_count > 0)
		{
			ui_assist.Enable();
			// The handler is passed as the method name string "ClickHelpButton" on the assist
			// object.
			uiBattleBottomMgr.ShowHelpButton(friend_slot, ui_assist.gameObject, "ClickHelpButton");
		}
	}

	public void UnableHelpButton()
	{
		if (ui_assist != null)
		{
			ui_assist.Unable();
			uiBattleBottomMgr.HideHelpButton();
		}
	}

	public bool IsUseSkillAbleState()
	{
		// Skills are allowed only when the game state casts to 1.
		if((int)NewGameState == 1)
			return true;

		return false;
	}

	public bool IsClickAbleState()
	{
		// Clicks are allowed only in state 0 while no battle exchange is running.
		if((int)NewGameState == 0 && IsBattle == false)
			return true;

		return false;
	}

	public bool IsDontClickAbleState()
	{
		// This is the exact negation of IsClickAbleState, by De Morgan's law.
		if((int)NewGameState != 0 || IsBattle == true)
			return true;

		return false;
	}

	public void LogState()
	{
	}

	public bool IsSkillQueueReady()
	{
		if (SkillQueue.Count > 0)
			return true;

		return false;
	}

	public bool IsSkillReservedQueueReady()
	{
		if (SkillReservedQueue.Count > 0)
			return true;

		return false;
	}

	public bool IsPartyPositionReady()
	{
		if (PartyPositionQueue.Count > 0)
			return true;

		return false;
	}

	public void Monster1AttackForTuto()
	{
		if(m_EnemyLiveList[0] != null)
			m_EnemyLiveList[0].AttackAction();
	}

	public void SkillComboForTuto()
	{
		// Restarts the combo at one, with every combo and reservation timestamp set to now and no
		// combo reserved.
		SkillComboCount = 1;
		LastSkillComboTime = DateTime.Now;
		SkillComboReserved = false;
		SkillComboReservedTime = System.DateTime.Now;
		SkillComboReservedTimeForNetwork = System.DateTime.Now;
		LastSkillComboTimeForNetwork = System.DateTime.Now;
	}

	public void UpdateturnForEnemyOfAttackSpeedBuff()
	{
		// While the tutorial has the battle paused, gauges do not advance at all.
		if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true)
		{
			if (PuzzleTutorialMgr.Instance.IsBattlePause() == true)
				return;
		}

		//턴 증가
		Attacklist.Clear();
		for (int i = 0; i < m_EnemyAttspdBuffList.Count; i++)
		{
			m_EnemyAttspdBuffList[i].UpdateAttackSpeedTurn();

			//공격 게이지가 100이상이면 공격
			if (m_EnemyAttspdBuffList[i].curActionPoint >= 100)
			{
				m_EnemyAttspdBuffList[i].NewUsedActionPoint();

				Attacklist.Add(m_EnemyAttspdBuffList[i]);
			}
		}

		//공격리스트 정렬 AP>민첩
		if (Attacklist.Count > 0)
		{
			Attacklist.Sort(SortMyCurrentPoint);
		}

		//정렬된 공격리스트를 공격타아밍으로 섞기.
		if (Attacklist.Count > 0)
		{
			// Ready attackers are placed ahead of the units already queued. With queue [A, B] and
			// sorted ready units [C, D], the queue becomes [C, D, A, B].
			int count = AttackQueue.Count;
			for (int i = 0; i < count; ++i)
			{
				Attacklist.Add(AttackQueue.Dequeue());
			}

			for (int i = 0; i < Attacklist.Count; i++)
			{
				AttackQueue.Enqueue(Attacklist[i]);
			}
		}

		Attacklist.Clear();
	}

	public void UpdateturnForHeroOfAttackSpeedBuff()
	{
		if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true)
		{
			if (PuzzleTutorialMgr.Instance.IsBattlePause() == true)
			{
				return;
			}
		}

		//턴 증가
		Attacklist.Clear();
		// Same flow as the enemy update, driven by the player characters' attack-speed list.
		for (int i = 0; i < m_CharsAttSpdBuffList.Count; i++)
		{
			m_CharsAttSpdBuffList[i].UpdateAttackSpeedTurn();

			//공격 게이지가 100이상이면 공격
			if (m_CharsAttSpdBuffList[i].curActionPoint >= 100)
			{
				m_CharsAttSpdBuffList[i].NewUsedActionPoint();

				Attacklist.Add(m_CharsAttSpdBuffList[i]);
			}

		}


		//공격리스트 정렬 AP>민첩
		if (Attacklist.Count > 0)
		{
			Attacklist.Sort(SortMyCurrentPoint);
		}

		//정렬된 공격리스트를 공격타아밍으로 섞기.
		if (Attacklist.Count > 0)
		{
			// The same shared AttackQueue is rebuilt, so hero and enemy updates each push their
			// ready units ahead of everything already queued.
			int count = AttackQueue.Count;
			for (int i = 0; i < count; ++i)
			{
				Attacklist.Add(AttackQueue.Dequeue());
			}

			for (int i = 0; i < Attacklist.Count; i++)
			{
				AttackQueue.Enqueue(Attacklist[i]);
			}
		}
		Attacklist.Clear();
	}

	//AP와 SPEED특성 정렬
	public static int SortMyCurrentPoint(NewBattleBase a, NewBattleBase b)
	{
        // Sorts descending by MyCurrentPoint; among equal points a higher Stat_AttackSpeed sorts
        // first. Among equal points and speed, players come before enemies and same-side pairs
        // return 0.
        if (a.MyCurrentPoint > b.MyCurrentPoint) return -1;
        if (a.MyCurrentPoint < b.MyCurrentPoint) return 1;
        if (a.Stat_AttackSpeed > b.Stat_AttackSpeed) return -1;
        if (a.Stat_AttackSpeed < b.Stat_AttackSpeed) return 1;
		
		// By this point MyCurrentPoint and Stat_AttackSpeed are both equal, so only the side
		// decides. A pair that is not one of the four player/enemy combinations returns -1.
		if (a.MyCurrentPoint == b.MyCurrentPoint)
		{
			if(a.IsPlayer() && b.IsPlayer())
			{
				return 0;
			}
			else if(a.IsEnemy() && b.IsEnemy())
			{
				return 0;
			}
			else if(a.IsPlayer() && b.IsEnemy())
			{
				return -1;
			}
			else if(a.IsEnemy() && b.IsPlayer())
			{
				return 1;
			}
			else
			{
				return -1;
			}

		}
		return 1;
	}
}
