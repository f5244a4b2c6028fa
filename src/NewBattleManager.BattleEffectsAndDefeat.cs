using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The table constants the fighters read, the learned user skill bonuses of each side, the screen
/// effects of a hit, the end states of a battle and the follow-up attack of a double attack.
/// </summary>
public partial class NewBattleManager : MonoBehaviour
{
	// How the battle ended (or Ready while it runs); set by the server answers and the give up.
	private eState m_eBattleState = eState.Ready;

	#region Constants

	public ObscuredInt BossMob_mez_resist { get { return bossmob_mez_resist; } }

	public ObscuredInt DamageGrade1 { get { return damage_basic_grade1; } }
	public ObscuredInt DamageGrade2 { get { return damage_basic_grade2; } }
	public ObscuredInt DamageGrade3 { get { return damage_basic_grade3; } }
	public ObscuredInt DamageGrade4 { get { return damage_basic_grade4; } }
	public ObscuredInt DamageGrade5 { get { return damage_basic_grade5; } }
	public ObscuredInt DamageGrade6 { get { return damage_basic_grade6; } }

	public ObscuredInt Limited_max_cri { get { return limited_max_cri; } }
	public ObscuredInt Limited_min_cri { get { return limited_min_cri; } }
	public ObscuredInt Limited_max_attack_speed { get { return limited_max_attack_speed; } }
	public ObscuredInt Limited_min_attack_speed { get { return limited_min_attack_speed; } }
	public ObscuredInt Limited_max_evade { get { return limited_max_evade; } }
	public ObscuredInt Limited_min_evade { get { return limited_min_evade; } }

	public ObscuredFloat Terms_hp_recovery_skill { get { return terms_hp_recovery_skill; } }
	public ObscuredFloat Terms_vampiric_attack_skill { get { return terms_vampiric_attack_skill; } }

	public ObscuredInt Formation_front_damage_dec { get { return formation_front_damage_dec; } }
	public ObscuredInt Formation_rear_damage_add { get { return formation_rear_damage_add; } }

	#endregion

	#region User Skill

	// The learned user skills of the player's side or of the opponent's.
	P3UserSkillForBattle GetUserSkill(bool IsPlayer)
	{
		return IsPlayer ? m_UserSkill : m_EnemyUserSkill;
	}

	public float GetUserSkillCoolTime(bool IsPlayer, eSkillEffectType type, eSkillScopeType scope, eElement element)
	{
		return GetUserSkill(IsPlayer).GetUserSkillCoolTimeRate(type, scope, element);
	}

	public float GetUserSkillForRateA(bool IsPlayer, eSkillEffectType type, eSkillScopeType scope, eSkillTargetType target)
	{
		return GetUserSkill(IsPlayer).GetUserSkillForRateA(type, scope, target);
	}

	public float GetUserSkillForRateB(bool IsPlayer, eSkillEffectType type, eSkillScopeType scope)
	{
		return GetUserSkill(IsPlayer).GetUserSkillForRateB(type, scope);
	}

	public float GetUserSkillForValue(bool IsPlayer, eSkillEffectType type)
	{
		return GetUserSkill(IsPlayer).GetUserSkillForValue(type);
	}

	// A skill's damage from the user's attack and the skill's power rate (percent).
	public float GetUserSkillForSkillDamage(bool IsPlayer, float fStat_Attack, float fRateA, eSkillScopeType scope)
	{
		return GetUserSkill(IsPlayer).GetUserSkillForSkillDamageRate(fStat_Attack, fRateA, scope);
	}

	#endregion

	#region Screen Effects

	public void PlayCriticalText()
	{
		if (CriticalText == null)
			return;

		if (mrCriticalText != null)
			mrCriticalText.enabled = true;
		CriticalText.PlayAnimation(CriticalTextFinish);
	}

	void CriticalTextFinish()
	{
		if (mrCriticalText != null)
			mrCriticalText.enabled = false;
	}

	public void ShowBattleEffect_CameraShake()
	{
		ShakeCamera(12f);
	}

	public void ShowBattleEffect_CameraShakeSmall()
	{
		ShakeCamera(5f);
	}

	// One quick push of the battle camera and back.
	void ShakeCamera(float amount)
	{
		if (SystemSettingMgr.bScreenEffectOff || Camera.main == null)
			return;
		if (cameraShake != null && cameraShake.enabled == false)
			return;

		GameObject cam = Camera.main.gameObject;
		Vector3 pos = cam.transform.localPosition;
		LeanTween.moveLocal(cam, pos + new Vector3(amount, amount * 0.5f, 0f), 0.05f);
		LeanTween.moveLocal(cam, pos, 0.05f).setDelay(0.05f);
	}

	// The white flash of a critical hit.
	public void ShowBattleEffect_BlinkScreen()
	{
		if (SystemSettingMgr.bScreenEffectOff || spriteBlink == null)
			return;

		spriteBlink.gameObject.SetActive(true);
		spriteBlink.alpha = 0.8f;
		Invoke("HideBlinkScreen", 0.1f);
	}

	void HideBlinkScreen()
	{
		if (spriteBlink != null)
			spriteBlink.alpha = 0f;
	}

	// The focus lines on the last enemy's killing blow.
	public void ShowBattleEffect_Concentrate(NewBattleBase attacker, NewBattleBase defender)
	{
		if (spriteConcentrate == null || defender == null)
			return;

		Vector3 pos = spriteConcentrate.transform.position;
		spriteConcentrate.transform.position = new Vector3(defender.transform.position.x, defender.transform.position.y, pos.z);
		spriteConcentrate.gameObject.SetActive(true);
		Invoke("HideConcentrate", 0.5f);
	}

	void HideConcentrate()
	{
		if (spriteConcentrate != null)
			spriteConcentrate.gameObject.SetActive(false);
	}

	// The death effect on the fighter; returns how long it plays.
	public float ShowBattleEffect_Death(NewBattleBase owner)
	{
		float delay = 1.0f;
		if (owner == null || MemoryPool.instance == null)
			return delay;

		GameObject death = MemoryPool.instance.AddObject("fx_new/death_0", owner.transform.parent);
		if (death != null)
		{
			Vector3 pos = owner.transform.localPosition;
			death.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 1f);
		}
		return delay;
	}

	public void PlayerListToFrontPosition(bool isAttacker)
	{
		for (int i = 0; i < m_CharsLiveList.Count; i++)
			m_CharsLiveList[i].ToFrontPosition(isAttacker);
	}

	public void EnemyListToFrontPosition(bool isAttacker)
	{
		for (int i = 0; i < m_EnemyLiveList.Count; i++)
			m_EnemyLiveList[i].ToFrontPosition(isAttacker);
	}

	#endregion

	#region Skill Cool Time / Combo

	public void ResetSkillCoolTimeForHero()
	{
		if (uiBattleBottomMgr != null)
			uiBattleBottomMgr.ResetSkillCoolTimeForHero();
	}

	// The cool time reset found on the board: every hero's skills are ready again.
	public void PuzzleCoolTimeReset()
	{
		for (int i = 0; i < m_CharsLiveList.Count; i++)
			m_CharsLiveList[i].CoolTimeReset_ForPuzzle();

		if (uiBattleBottomMgr != null)
			uiBattleBottomMgr.ResetSkillCoolTimeForPuzzle();
	}

	// A skill was reserved (clicked while another plays); it keeps the combo going.
	public void UpdateSkillComboForReserved(int formation)
	{
		if (!(bool)P3GlobalDatas.UseSkillCombo)
			return;

		SkillComboReserved = true;
		SkillComboReservedTime = DateTime.Now;
		SkillComboReservedTimeForNetwork = SkillComboReservedTime;
	}

	// A normal attack ends a turn of the attacker's own states.
	public void TurnSkillProcessForNormalAttack(NewBattleBase attacker)
	{
		if (attacker == null || ActionController == null)
			return;

		SingleAction action = new SingleAction();
		action.InitSingAction(attacker);
		ActionController.MakeAction(eBattleActionType.UPDATE_SKILL_TURNCOUNT, action);
	}

	#endregion

	#region Targets

	// The formation points of both sides.
	public void UpdateFormationPoint()
	{
		UpdateFormationPoint(true);
		UpdateFormationPoint(false);
	}

	// Every fighter of one side is dead.
	public bool IsAllDead()
	{
		return IsEnemyAllDead() || m_CharsLiveList.Count == 0;
	}

	// The second hit of a double attack whose first target died goes to another target.
	public bool NewTargetAttack(NewBattleBase attacker)
	{
		bool targetPlayer = !attacker.IsPlayer();
		GameObject goTarget = attacker.AttackType == eAttackType.Range
			? GetAttackProbabilityForRangeAttack(targetPlayer)
			: GetAttackProbability(targetPlayer);
		if (goTarget == null)
			return false;

		NewBattleBase defender = goTarget.GetComponent<NewBattleBase>();
		if (defender == null || defender.hp <= 0 || defender.IsDeadReady)
			return false;

		ActionEvent(attacker, defender, 2);
		return true;
	}

	// HP of the party slot (1..4); -1 when the slot is empty.
	public float GetMemberHP(int slot)
	{
		if (slot < 0 || slot >= m_arryChars.Length || m_arryChars[slot] == null)
			return -1;

		return (float)m_arryChars[slot].hp;
	}

	#endregion

	#region Battle End

	// The friend who came in this battle has done its part.
	public void CheckFriendSuccess()
	{
		if (on_help_end)
		{
			on_help_end = false;
			friend_slot = -1;
		}
	}

	public void SetPlayerAllDead()
	{
		for (int i = 0; i < m_CharsLiveList.Count; i++)
		{
			m_CharsLiveList[i].hp = 0;
			m_CharsLiveList[i].IsDeadReady = true;
		}
		m_eBattleState = eState.PlayerAllDead;
	}

	public void SetStateForDevilCastleWin()
	{
		m_eBattleState = eState.CastleEnemyAllDead;
	}

	public void SetStateForDevilCastleLose()
	{
		m_eBattleState = eState.CastlePlayerAllDead;
	}

	// The server's answer to the end of a dungeon battle.
	public void BattleWinProcessForServer(bool is_win)
	{
		m_eBattleState = is_win ? eState.MonserAllDead : eState.PlayerAllDead;
		IsBattleWin = is_win;
		IsBattleFinal = true;
	}

	// Gave up without a server: the battle is lost.
	public void DefeatGame()
	{
		m_eBattleState = eState.PlayerAllDead;
		IsBattleWin = false;
		IsBattleFinal = true;
	}

	// The server took the give up: the gold gained so far and the gold the account now holds.
	public void DefeatGameOut(int gainGold, int currentGold)
	{
		Debug.Log(string.Format("DefeatGameOut gain {0} current {1}", gainGold, currentGold));
		P3GameMgr.Instance.iGold = currentGold;
		DefeatGame();
		m_eBattleState = eState.Finish;
	}

	#endregion
	#region Status Packets

	// Same layout as the PvP report: both sides are heroes.
	public void ReqDevilCastleBattleStatus(bool IsWin, bool IsFinal)
	{
		dralelor.ReqDevilCastleBattleStatus req_packet = new dralelor.ReqDevilCastleBattleStatus();
		req_packet.is_final = IsFinal;
		req_packet.is_win = IsWin;

		for (int i = 0; i < m_CharsList.Count; i++)
			req_packet.myHeros.Add(MakeStatusHero(m_CharsList[i]));
		for (int i = 0; i < m_EnemyList.Count; i++)
			req_packet.vsHeros.Add(MakeStatusHero(m_EnemyList[i]));

		if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
			BattleNetWork.Instance.ReqDevilCastleBattleStatus(req_packet);
	}

	// Same layout as the dungeon report, sent through the event dungeon request.
	public void ReqEventDungeonBattleStaus(bool IsWin, bool IsFinal)
	{
		dralelor.ReqEventDungeonBattleStatus req_packet = new dralelor.ReqEventDungeonBattleStatus();
		req_packet.is_final = IsFinal;
		req_packet.is_win = IsWin;

		for (int i = 0; i < m_CharsList.Count; i++)
			req_packet.heros.Add(MakeStatusHero(m_CharsList[i]));
		for (int i = 0; i < m_EnemyList.Count; i++)
			req_packet.monsters.Add(MakeStatusMonster(m_EnemyList[i]));

		if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
			BattleNetWork.Instance.ReqEventDungeonBattleStatus(req_packet);
	}

	// Same layout as the giant boss report, sent through the event giant boss request.
	public void ReqEventGiantDungeonBattleStatus(bool IsWin, bool IsFinal)
	{
		dralelor.ReqEventDungeonGiantBossBattleStatus req_packet = new dralelor.ReqEventDungeonGiantBossBattleStatus();
		req_packet.is_final = IsFinal;
		req_packet.is_win = IsWin;

		for (int i = 0; i < m_CharsList.Count; i++)
			req_packet.heros.Add(MakeStatusHero(m_CharsList[i]));
		for (int i = 0; i < m_EnemyList.Count; i++)
			req_packet.monsters.Add(MakeStatusMonster(m_EnemyList[i]));

		if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
			BattleNetWork.Instance.ReqEventDungeonGiantBossBattleStatus(req_packet);
	}

	// A hero's total stats and current HP, as the other reports send them.
	dralelor.BattleStatusHero MakeStatusHero(NewBattleBase battlebase)
	{
		dralelor.BattleStatusHero data = new dralelor.BattleStatusHero();
		data.sn = battlebase.GetSN();
		data.stat = MakeStat(battlebase, true);
		return data;
	}

	// A monster's base stats and current HP.
	dralelor.BattleStatusMonster MakeStatusMonster(NewBattleBase battlebase)
	{
		dralelor.BattleStatusMonster data = new dralelor.BattleStatusMonster();
		data.sn = (int)battlebase.GetSN();
		data.stat = MakeStat(battlebase, false);
		return data;
	}

	dralelor.Stat MakeStat(NewBattleBase battlebase, bool bTotal)
	{
		dralelor.Stat stat = new dralelor.Stat();
		stat.attack = StatOf(battlebase, eCombatStatType.Attack, bTotal);
		stat.attack_speed = StatOf(battlebase, eCombatStatType.AttackSpeed, bTotal);
		stat.critical = StatOf(battlebase, eCombatStatType.Critical, bTotal);
		stat.defence = StatOf(battlebase, eCombatStatType.Defense, bTotal);
		stat.evade = StatOf(battlebase, eCombatStatType.Evade, bTotal);
		stat.hp = (int)battlebase.hp;
		stat.max_hp = StatOf(battlebase, eCombatStatType.HP, bTotal);
		return stat;
	}

	int StatOf(NewBattleBase battlebase, eCombatStatType type, bool bTotal)
	{
		return bTotal ? (int)battlebase.GetTotalCombatStats(type) : (int)battlebase.GetCombatBaseStats(type);
	}

	#endregion
}
