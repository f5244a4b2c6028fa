/*
 * Connects the battle scenes to the game server. Public Req methods either send a request through
 * the network manager's controller or, without a server, pass the work to BattleNetworkLogic or a
 * local NewBattleManager routine. RecvEvent decodes each dungeon-scene response and routes it to
 * NewBattleManager, the puzzle logic and the global managers. Many requests raise PanelBorderMgr's
 * networking counter with a random loading caption, and the matching response handler lowers it
 * again, so the two must stay paired. Sending is gated by P3GlobalDatas.bUseServer,
 * IsConnectOnline and P3GlobalDatas.IsSendBattlePacket, and failed responses end in UnknownError,
 * which tears the battle down and shows a dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Handlers;
using ExitGames.Client.Photon;
using dralelor;
using UnityEngine;

/// <summary>
/// A Unity component reached through the static Instance property. It receives server responses
/// only while it is enabled, because OnEnable registers RecvEvent and OnDisable clears it.
/// </summary>
public class BattleNetWork : MonoBehaviour
{
	/// <summary>
	/// Selects which block of loading captions GetPacketMsg draws from. GiantBossIn, GiantBossInfo
	/// and GiantBossResult have no case there, so they fall back to the first caption.
	/// </summary>
	public enum PacketType
	{
		FloorInNew,
		FloorIn,
		BattleStart,
		FloorResult,
		SuperBossIn,
		SuperBossResult,
		GiantBossIn,
		GiantBossInfo,
		GiantBossResult
	}

	/// <summary>
	/// Stays null unless bUseServer was set when Awake ran. Methods that call its controller
	/// without checking bUseServer or IsConnectOnline depend on server mode having filled it.
	/// </summary>
	private P3NetworkMgr _networkMgr;

	/// <summary>
	/// The offline counterpart. For example, ReqDungeonBattleStart hands the clicked block to it
	/// when IsConnectOnline is false.
	/// </summary>
	private BattleNetworkLogic _networkLogic;

	/// <summary>
	/// The system message manager used for every dialog in this component. Awake initialises it
	/// once through Init().
	/// </summary>
	private SystemMsgMgr _SMMgr;

	/// <summary>
	/// Loading captions shown while a request is in flight. GetPacketMsg indexes into this array,
	/// and each packet type owns a block of consecutive entries. The chosen text is passed through
	/// Util.NSL before it is shown.
	/// </summary>
	private string[] msg = new string[26]
	{
		"서버 통신중...", "차원문을 여는중...", "벽지를 바르는 중...", "상자를 숨기는 중...", "몬스터 근무교대 중...", "아이템을 배치중...", "몬스터 깨우는 중...", "몬스터 화 돋우는 중...", "몬스터 진형 변경 중...", "전투 준비중...",
		"몬스터 훈련중...", "금화 세는 중...", "자물쇠를 여는중...", "보상 기대중...", "보물의 행방을 찾는중...", "좋은 보상을 달라 시위중...", "토끼단 추적중...", "토끼단이 마을을 약탈중...", "토끼단 몰래 접근중...", "토끼단 습격준비중...",
		"토끼단 응집중...", "토끼단 본거지 탐색중...", "총 피해량 산출중...", "토끼단 소지품 확인중...", "승리의 샴폐인 준비중...", "토끼단 해산시키는 중..."
	};

	/// <summary>
	/// Backing field for Instance. Awake does not assign it, so only the Instance getter fills it.
	/// </summary>
	private static BattleNetWork instance;

	/// <summary>
	/// Lazy accessor. When the static field is null, it creates a GameObject named _BattleNetWork
	/// and adds this component to it, so Awake and OnEnable then run on that new object.
	/// </summary>
	public static BattleNetWork Instance
	{
		get
		{
			if (instance == null && instance == null)
			{
				GameObject gameObject = new GameObject("_BattleNetWork");
				instance = gameObject.AddComponent<BattleNetWork>();
			}
			return instance;
		}
	}

	public BattleNetWork()
	{
	}

	/// <summary>
	/// Resolves the managers before OnEnable runs on the same object, so the registration in
	/// OnEnable can see _networkMgr.
	/// </summary>
	private void Awake()
	{
		// The network manager is taken only in server mode. Offline, _networkMgr stays null, and
		// both OnEnable and OnDisable skip registration.
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr = P3NetworkMgr.Instance;
			// Publishes this component through the global battle data, so other battle code can
			// reach it without going through Instance.
			P3GlobalBattleDatas._scriptBattleNetWork = this;
		}
		_networkLogic = BattleNetworkLogic.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
	}

	/// <summary>
	/// Registers RecvEvent as the handler for DungeonScene responses.
	/// </summary>
	private void OnEnable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.DungeonScene, RecvEvent);
		}
	}

	/// <summary>
	/// Clears the DungeonScene handler, so responses that arrive while the component is disabled
	/// are no longer routed here.
	/// </summary>
	private void OnDisable()
	{
		if (_networkMgr != null)
		{
			_networkMgr.SetNetworkObject(eNetworkObjectType.DungeonScene, null);
		}
	}

	/// <summary>
	/// Kept as a named method because dialogs receive its name as their close callback, as the
	/// hacking warnings and the max-level reward messages do.
	/// </summary>
	private void CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	/// <summary>
	/// The close callback that UnknownError gives its dialog. When the message closes after a
	/// failed request, the battle is abandoned for the main scene.
	/// </summary>
	private void PacketError()
	{
		_SMMgr.CloseMessage();
		NewBattleManager.Instance.GoToMainScene();
	}

	/// <summary>
	/// True only in server mode and outside the puzzle tutorial. Tutorial battles therefore use the
	/// offline paths even when bUseServer is set.
	/// </summary>
	public bool IsConnectOnline()
	{
		if (P3GlobalDatas.bUseServer && !PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks a caption index from a per-type block. The two floor entry types share one block, and
	/// battle start, floor result, super boss entry and super boss result each have their own. Any
	/// type without a case keeps index 0. The returned text has already been localised through
	/// Util.NSL.
	/// </summary>
	private string GetPacketMsg(PacketType type)
	{
		int index = 0;
		switch (type)
		{
		case PacketType.FloorInNew:
		case PacketType.FloorIn:
			// Util.GetRandom is given the bounds of this type's block, so captions never cross
			// into another packet type's block.
			index = Util.GetRandom(1, 5);
			break;
		case PacketType.BattleStart:
			index = Util.GetRandom(6, 10);
			break;
		case PacketType.FloorResult:
			index = Util.GetRandom(11, 15);
			break;
		case PacketType.SuperBossIn:
			index = Util.GetRandom(16, 20);
			break;
		case PacketType.SuperBossResult:
			index = Util.GetRandom(21, 25);
			break;
		}
		return Util.NSL(msg[index]);
	}

	/// <summary>
	/// The caption and counter are raised even when the send below is skipped. On success, the
	/// ResDungeonFloorInNew handler in RecvEvent lowers the counter.
	/// </summary>
	public void ReqDungeonFloorInNew(int towerType, int MainFloor, long friendSN, bool is_week_hero)
	{
		Debug.Log("Send ReqDungeonFloorInNew()");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.FloorInNew)));
		// Floor entry goes to the server only while battle packets are not yet enabled and the
		// game is online.
		if (!P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonFloorInNew(towerType, MainFloor, friendSN, is_week_hero);
		}
	}

	/// <summary>
	/// Always routes to BattleNetworkLogic with the tutorial index and never to the server
	/// controller. friendSN and is_week_hero are accepted but not passed on.
	/// </summary>
	public void ReqDungeonFloorIn(int towerType, int MainFloor, long friendSN, bool is_week_hero, int tutorial_index)
	{
		Debug.Log("Send ReqDungeonFloorIn()");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.FloorIn)));
		// Only the tower type, main floor and tutorial index reach the offline logic.
		_networkLogic.ReqDungeonFloorIn(towerType, MainFloor, tutorial_index);
	}

	/// <summary>
	/// Sends the serial number of the dead hero. RecvEvent passes the ResChangeAssistHero reply to
	/// NewBattleManager.UseFriendForServer.
	/// </summary>
	public void ReqChangeAssistHero(long dead_hero_sn)
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqChangeAssistHero(dead_hero_sn);
		}
	}

	/// <summary>
	/// Has no online check, so it requires server mode, where _networkMgr is set.
	/// </summary>
	public void ReqEventDungeonOut()
	{
		_networkMgr.controller.ReqEventDungeonOut();
	}

	/// <summary>
	/// Only the server is told about leaving the floor. Its OK reply makes RecvEvent switch to the
	/// main scene.
	/// </summary>
	public void ReqDungeonFloorOut()
	{
		Debug.Log("Send ReqDungeonFloorOut()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonFloorOut();
		}
	}

	/// <summary>
	/// Online, it asks the server to start the battle for the clicked block, and the
	/// ResDungeonBattleStart reply reaches RecvDungeonBattleStart, which lowers the counter raised
	/// here. Offline, BattleNetworkLogic takes the same block number.
	/// </summary>
	public void ReqDungeonBattleStart(int clickBlockNo)
	{
		Debug.Log("Send ReqDungeonBattleStart()");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.BattleStart)));
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonBattleStart(clickBlockNo);
		}
		else
		{
			_networkLogic.ReqDungeonBattleStart(clickBlockNo);
		}
	}

	/// <summary>
	/// Only is_win reaches the server; dragBlockList is not used.
	/// </summary>
	public void ReqDungeonBattleEnd(bool is_win, ArrayList dragBlockList)
	{
		Debug.Log("Send ReqDungeonBattleEnd()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonBattleEnd(is_win);
		}
	}

	/// <summary>
	/// Sends only while battle packets are enabled and the game is online. heroBlockNo and
	/// dragBlockArray are not sent; only the clicked block is.
	/// </summary>
	public void ReqDungeonBlockOpen(int clickBlockNo, int heroBlockNo, ArrayList dragBlockArray)
	{
		Debug.Log("Send ReqDungeonBlockOpen()");
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonBlockOpen(clickBlockNo);
		}
	}

	/// <summary>
	/// The second argument passed to the controller is fixed at 1 for every floor-up.
	/// </summary>
	public void ReqDungeonFloorUp(int nextFloor)
	{
		Debug.Log("Send ReqDungeonFloorUp()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonFloorUp(nextFloor, 1);
		}
	}

	/// <summary>
	/// Unlike most requests, this one raises the caption only when it actually sends, so offline
	/// calls leave the counter untouched. The ResDungeonFloorResult handler lowers it again.
	/// </summary>
	public void ReqDungeonFloorResult(ArrayList chest)
	{
		Debug.Log("Send ReqDungeonFloorResult()");
		if (IsConnectOnline())
		{
			PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.FloorResult)));
			_networkMgr.controller.ReqDungeonFloorResult(chest);
		}
	}

	/// <summary>
	/// The reply is ResHeroLevelUpGroup, which RecvEvent uses to grant first-time max-level
	/// rewards.
	/// </summary>
	public void ReqHeroLevelUpList()
	{
		Debug.Log("Send ReqHeroLevelUpList()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqHeroLevelUpGroup();
		}
	}

	/// <summary>
	/// Monster status goes out only while IsSendBattlePacket is set. usingTimeStamp and timeStamp
	/// are forwarded as given.
	/// </summary>
	public void ReqDungeonMonsterStatus(ArrayList monsterList, bool usingTimeStamp, DateTime timeStamp)
	{
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonMonsterStatus(monsterList, usingTimeStamp, timeStamp);
		}
	}

	/// <summary>
	/// Same gate and forwarding as the monster status, but for the player's heroes.
	/// </summary>
	public void ReqDungeonMemberStatus(ArrayList heroList, bool usingTimeStamp, DateTime timeStamp)
	{
		Debug.Log("Send ReqDungeonMemberStatus()");
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonMemberStatus(heroList, usingTimeStamp, timeStamp);
		}
	}

	/// <summary>
	/// Sends the reserved-skill time to the variant for the current battle scene type.
	/// </summary>
	public void ReqReservedSkill(long reserved_time)
	{
		if (!P3GlobalDatas.IsSendBattlePacket || !IsConnectOnline() || !P3GlobalDatas.IsSendBattlePacket)
		{
			return;
		}
		// Scene types other than dungeon, PvP and super boss fall through the switch and send
		// nothing.
		switch (P3GlobalDatas.BattleSceneType)
		{
		case BattleSceneDefine.cSceneType.eDungeon:
			_networkMgr.controller.ReqReservedSkill(reserved_time);
			break;
		case BattleSceneDefine.cSceneType.ePVP:
			_networkMgr.controller.ReqPvPReservedSkill(reserved_time);
			break;
		case BattleSceneDefine.cSceneType.eSuperBoss:
			_networkMgr.controller.ReqSuperBossReservedSkill(reserved_time);
			break;
		}
	}

	/// <summary>
	/// Routes by scene type like ReqReservedSkill and adds two tick values taken on the server
	/// clock: the last combo time and the reserved combo time from NewBattleManager, each converted
	/// through Util.GetDateTimeNowByServer. The log lines run before the send checks, so they
	/// appear even when nothing is sent.
	/// </summary>
	public void ReqUseSkill(long skill_user_sn, bool IsEnemy, int skill, ArrayList arrTargetHeroSn, ArrayList arrTargetMobSn, ArrayList arrChanceTargetHeroSn, ArrayList arrChanceTargetEnemySn)
	{
		Debug.Log("############################################################################################");
		Debug.Log("Send ReqUseSkill() SN:" + skill_user_sn + "IsMonster: " + IsEnemy.ToString() + "SkillIndex:" + skill);
		Debug.Log("############################################################################################");
		if (!P3GlobalDatas.IsSendBattlePacket || !IsConnectOnline())
		{
			return;
		}
		switch (P3GlobalDatas.BattleSceneType)
		{
		case BattleSceneDefine.cSceneType.eDungeon:
			// The two trailing arguments are DateTime.Ticks values, which count 100-nanosecond
			// intervals.
			_networkMgr.controller.ReqUseSkill(skill_user_sn, IsEnemy, skill, arrTargetHeroSn, arrTargetMobSn, arrChanceTargetHeroSn, arrChanceTargetEnemySn, Util.GetDateTimeNowByServer(NewBattleManager.Instance.LastSkillComboTimeForNetwork).Ticks, Util.GetDateTimeNowByServer(NewBattleManager.Instance.SkillComboReservedTimeForNetwork).Ticks);
			break;
		case BattleSceneDefine.cSceneType.ePVP:
			_networkMgr.controller.ReqPvPUseSkill(skill_user_sn, IsEnemy, skill, arrTargetHeroSn, arrTargetMobSn, arrChanceTargetHeroSn, arrChanceTargetEnemySn, Util.GetDateTimeNowByServer(NewBattleManager.Instance.LastSkillComboTimeForNetwork).Ticks, Util.GetDateTimeNowByServer(NewBattleManager.Instance.SkillComboReservedTimeForNetwork).Ticks);
			break;
		case BattleSceneDefine.cSceneType.eSuperBoss:
			_networkMgr.controller.ReqSuperBossUseSkill(skill_user_sn, IsEnemy, skill, arrTargetHeroSn, arrTargetMobSn, arrChanceTargetHeroSn, arrChanceTargetEnemySn, Util.GetDateTimeNowByServer(NewBattleManager.Instance.LastSkillComboTimeForNetwork).Ticks, Util.GetDateTimeNowByServer(NewBattleManager.Instance.SkillComboReservedTimeForNetwork).Ticks);
			break;
		}
	}

	public void ReqRevival()
	{
		if (IsConnectOnline())
		{
			Debug.Log("ReqRevival");
			_networkMgr.controller.ReqRevival();
		}
	}

	/// <summary>
	/// The reply sets Time.timeScale to the speed the server confirms, in RecvEvent.
	/// </summary>
	public void ReqDungeonBattleSpeed(float speed, eTowerType TowerType)
	{
		if (IsConnectOnline())
		{
			Debug.Log("ReqDungeonBattleSpeed = " + speed);
			// Casts the local eTowerType to dralelor.eTowerType by numeric value, so the two enums
			// must keep matching member values.
			_networkMgr.controller.ReqDungeonBattleSpeed(speed, (dralelor.eTowerType)TowerType);
		}
	}

	/// <summary>
	/// Has no online check, so it requires server mode.
	/// </summary>
	public void ReqEventDungeonBattleSpeed(float speed)
	{
		_networkMgr.controller.ReqEventDungeonBattleSpeed(speed);
	}

	public void ReqDungeonBattlePause()
	{
		Debug.Log("ReqDungeonBattlePause");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonBattlePause();
		}
	}

	public void ReqDungeonBattleGiveUp()
	{
		Debug.Log("ReqDungeonBattleGiveUp");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonBattleGiveUp();
		}
	}

	/// <summary>
	/// The tower type comes from P3GlobalDatas.currTowerType and is cast numerically, as in
	/// ReqDungeonBattleSpeed.
	/// </summary>
	public void ReqChangeFormation(long heroSN, ePartyFormation formation)
	{
		Debug.Log("ReqChangeFormation");
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqChangeFormation(heroSN, formation, (dralelor.eTowerType)P3GlobalDatas.currTowerType);
		}
	}

	/// <summary>
	/// A periodic status report. The dungeon, super boss, giant boss and abyss status replies carry
	/// is_hack_user, which RecvEvent turns into a warning dialog.
	/// </summary>
	public void ReqDungeonBattleStatus(ReqDungeonBattleStatus BattleStatus)
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDungeonBattleStatus(BattleStatus);
		}
	}

	public void ReqSuperBossBattleStatus(ReqSuperBossBattleStatus BattleStatus)
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqSuperBossBattleStatus(BattleStatus);
		}
	}

	/// <summary>
	/// On success, the ResPvPMatching reply rebuilds the enemy's user skill levels and restarts the
	/// PvP battle.
	/// </summary>
	public void ReqPvPMatching()
	{
		Debug.Log("Send ReqPvPMatching()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPMatching();
		}
	}

	public void ReqPvPVSHeroStatus(ArrayList heroList, bool usingTimeStamp, DateTime timeStamp)
	{
		Debug.Log("Send ReqPvPVSHeroStatus()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPVSHeroStatus(heroList, usingTimeStamp, timeStamp);
		}
	}

	/// <summary>
	/// Takes no hero list, unlike ReqPvPMyHeroStatus below.
	/// </summary>
	public void ReqPvPMyHeroStatusForPvpTime()
	{
		Debug.Log("Send ReqPvPMyHeroStatus()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPMyHeroStatus_ForPvPTime();
		}
	}

	public void ReqPvPMyHeroStatus(ArrayList heroList, bool usingTimeStamp, DateTime timeStamp)
	{
		Debug.Log("Send ReqPvPMyHeroStatus()");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPMyHeroStatus(heroList, usingTimeStamp, timeStamp);
		}
	}

	/// <summary>
	/// The ResPvPStart reply requests a fixed battle speed, sets the random cursors and updates BP.
	/// </summary>
	public void ReqReqPvPStart()
	{
		Debug.Log("ReqReqPvPStart");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPStart();
		}
	}

	public void ReqPvPOut()
	{
		Debug.Log("ReqPvPOut");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPOut();
		}
	}

	/// <summary>
	/// The totals computed by the caller are sent unchanged. The reply goes to
	/// NewBattleManager.ResPvPResult.
	/// </summary>
	public void ReqPvPResult(bool IsWin, int myHeroTotalHp, int myHeroTotalDamage, int vsHeroTotalHp, int vsHeroTotalDamage)
	{
		Debug.Log("ReqPvPResult");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPResult(IsWin, myHeroTotalHp, myHeroTotalDamage, vsHeroTotalHp, vsHeroTotalDamage);
		}
	}

	public void ReqPvPBattleStatus(ReqPvPBattleStatus BattleStatus)
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqPvPBattleStatus(BattleStatus);
		}
	}

	/// <summary>
	/// Initialises the local super boss data before sending, so that data exists when
	/// RecvSuperBossIn turns the reply into monsters.
	/// </summary>
	public void ReqSuperBossIn(int super_boss_index)
	{
		Debug.Log("ReqSuperBossIn");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.SuperBossIn)));
		P3GlobalBattleDatas._superbossbase.SuperBossInit(super_boss_index);
		// Checks bUseServer rather than IsConnectOnline, so entry still reaches the server during
		// the puzzle tutorial when server mode is on. P3GlobalDatas.bUseJewelForSuperBossGo is
		// forwarded with the index.
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqSuperBossIn(super_boss_index, P3GlobalDatas.bUseJewelForSuperBossGo);
		}
		else
		{
			_networkLogic.ReqSuperBossIn(super_boss_index);
		}
	}

	/// <summary>
	/// The same jewel flag is sent again with the battle start. The reply sets the random cursors
	/// and runs the intro.
	/// </summary>
	public void ReqSuperBossBattleStart()
	{
		Debug.Log("ReqSuperBossBattleStart");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqSuperBossBattleStart(P3GlobalDatas.bUseJewelForSuperBossGo);
		}
	}

	/// <summary>
	/// Sends the outcome together with the boss HP read from P3GameMgr.currSuperBoss.iHP. Offline,
	/// the same two values go to BattleNetworkLogic.
	/// </summary>
	public void ReqSuperBossBattleResult(bool IsWin)
	{
		Debug.Log("ReqSuperBossBattleResult");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.SuperBossResult)));
		// The HP is read before sending, so it reflects the end of the fight.
		int num = P3GameMgr.Instance.currSuperBoss.iHP;
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqSuperBossBattleResult(IsWin, num);
		}
		else
		{
			_networkLogic.ReqSuperBossBattleResult(IsWin, num);
		}
	}

	public void ReqSuperBossMonsterStatus(ArrayList monsterStatusList, bool usingTimeStamp, DateTime timeStamp)
	{
		Debug.Log("ReqSuperBossMonsterStatus");
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqSuperBossMonsterStatus(monsterStatusList, usingTimeStamp, timeStamp);
		}
	}

	public void ReqSuperBossMemberStatus(ArrayList heroList, bool usingTimeStamp, DateTime timeStamp)
	{
		Debug.Log("ReqSuperBossMemberStatus");
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqSuperBossMemberStatus(heroList, usingTimeStamp, timeStamp);
		}
	}

	public void ReqSuperBossUseSkill(long skill_user_sn, bool IsEnemy, int skill, ArrayList targetHeroList, ArrayList targetMonsterList, ArrayList targetChanceHeroList, ArrayList targetChanceMonsterList)
	{
		Debug.Log("ReqSuperBossUseSkill");
		if ((bool)P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkMgr.controller.ReqSuperBossUseSkill(skill_user_sn, IsEnemy, skill, targetHeroList, targetMonsterList, targetChanceHeroList, targetChanceMonsterList, Util.GetDateTimeNowByServer(NewBattleManager.Instance.LastSkillComboTimeForNetwork).Ticks, Util.GetDateTimeNowByServer(NewBattleManager.Instance.SkillComboReservedTimeForNetwork).Ticks);
		}
	}

	/// <summary>
	/// The super boss exit is requested only when online.
	/// </summary>
	public void ReqSuperBossOut()
	{
		Debug.Log("ReqSuperBossOut");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqSuperBossOut();
		}
		// The lock flag is set whether or not the request was sent.
		P3GlobalBattleDatas._superbossbase.bIsSuperBossLock = true;
	}

	/// <summary>
	/// Reads the giant table index and reuses the super boss base to initialise that table entry
	/// before any request is made.
	/// </summary>
	public void ReqGiantBossIn()
	{
		int giantTableIndex = P3GameMgr.Instance.gaintBossMgr.GiantTableIndex;
		Debug.Log("ReqGiantBossIn");
		P3GlobalBattleDatas._superbossbase.SuperBossInit(giantTableIndex);
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossIn)));
		// Online, no index is sent and the server supplies the boss data. Offline,
		// BattleNetworkLogic is given the local index. On the server path, the ResGiantBossIn
		// reply lowers the counter.
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqGiantBossIn();
		}
		else
		{
			_networkLogic.ReqGiantBossIn(giantTableIndex);
		}
	}

	/// <summary>
	/// Goes straight to the offline logic, regardless of server mode and without touching the
	/// counter.
	/// </summary>
	public void ReqGiantBossInForScene(int tableIndex)
	{
		_networkLogic.ReqGiantBossIn(tableIndex);
	}

	/// <summary>
	/// Online, it requests the next battle info, and the ResGiantBossBattleInfo reply lowers the
	/// counter. RecvEvent calls this after a won giant boss round that leaves HP.
	/// </summary>
	public void ReqGiantBossBattleInfo()
	{
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossInfo)));
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqGiantBossBattleInfo();
			return;
		}
		// Offline, it re-initialises the boss and re-enters through BattleNetworkLogic instead of
		// asking for info.
		int giantTableIndex = P3GameMgr.Instance.gaintBossMgr.GiantTableIndex;
		P3GlobalBattleDatas._superbossbase.SuperBossInit(giantTableIndex);
		_networkLogic.ReqGiantBossIn(giantTableIndex);
	}

	/// <summary>
	/// The event dungeon requests from here through ReqEventDungeonBattleEnd have no online check,
	/// so they require server mode.
	/// </summary>
	public void ReqEventDungeonBattleStart(int click)
	{
		_networkMgr.controller.ReqEventDungeonBattleStart(click);
	}

	public void ReqEventDungeonResult(ArrayList chest)
	{
		_networkMgr.controller.ReqEventDungeonResult(chest);
	}

	/// <summary>
	/// GiantBossInfo has no caption case, so the first caption is shown. The
	/// ResEventDungeonGiantBossIn reply lowers the counter.
	/// </summary>
	public void ReqEventGiantDungeonIn()
	{
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossInfo)));
		_networkMgr.controller.ReqEventDungeonGiantBossIn();
	}

	/// <summary>
	/// The ResEventDungeonIn handler lowers the counter raised here, but only on success; a failure
	/// resets it through UnknownError.
	/// </summary>
	public void ReqEventDungeonIn()
	{
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossInfo)));
		_networkMgr.controller.ReqEventDungeonIn();
	}

	/// <summary>
	/// The counter is raised even when offline, where nothing is sent. RecvEvent calls this after a
	/// won event giant boss round that leaves HP.
	/// </summary>
	public void ReqEventGiantBossBattleInfo()
	{
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossInfo)));
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqEventDungeonGiantBossBattleInfo();
		}
	}

	public void ReqEventDungeonBattleEnd(bool IsWin)
	{
		_networkMgr.controller.ReqEventDungeonBattleEnd(IsWin);
	}

	/// <summary>
	/// Gated by bUseServer alone, so it still sends during the puzzle tutorial when server mode is
	/// on.
	/// </summary>
	public void ReqEventDungeonBattleStatus(ReqEventDungeonBattleStatus req)
	{
		Debug.Log("ReqEventDungeonBattleStatus");
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqEventDungeonBattleStatus(req);
		}
	}

	public void ReqEventDungeonGiantBossBattleStatus(ReqEventDungeonGiantBossBattleStatus req)
	{
		Debug.Log("ReqEventDungeonGiantBossBattleStatus");
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqEventDungeonGiantBossBattleStatus(req);
		}
	}

	/// <summary>
	/// The reply refreshes the battle speed the same way the dungeon speed reply does, but without
	/// the 4x-expiry handling.
	/// </summary>
	public void ReqEventDungeonGiantBossBattleSpeed(float speed)
	{
		Debug.Log("ReqEventDungeonGiantBossBattleSpeed");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqEventDungeonGiantBossBattleSpeed(speed);
		}
	}

	/// <summary>
	/// Sent from the event giant boss entry handler, after the monsters have been built.
	/// </summary>
	public void ReqEventGiantBossBattleStart()
	{
		Debug.Log("ReqEventGiantBossBattleStart");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqEventDungeonGiantBossBattleStart();
		}
	}

	public void ReqGiantBossBattleStart()
	{
		Debug.Log("ReqGiantBossBattleStart");
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqGiantBossBattleStart();
		}
	}

	/// <summary>
	/// Offline, the caption is raised and nothing else happens. Online, if the event giant boss is
	/// active, it records analytics and sends the three per-part battle HP values; otherwise it
	/// sends zeros.
	/// </summary>
	public void ReqEventGiantBossBattleResult(bool IsWin)
	{
		Debug.Log("ReqEventGiantBossBattleResult");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossResult)));
		if (!P3GlobalDatas.bUseServer)
		{
			return;
		}
		// IsGiantBoss decides whether real part HP values are reported or three zeros.
		if (P3GameMgr.Instance.eventgiantBossMgr.IsGiantBoss())
		{
			// Damage is total HP minus remaining HP, each truncated to int. For example, a total
			// of 1000 and a current value of 250.7 give 1000 - 250 = 750.
			int iDamage = (int)(float)P3GameMgr.Instance.eventgiantBossMgr.TotalGiantBossHP - (int)(float)P3GameMgr.Instance.eventgiantBossMgr.CurrentGiantBossHP;
			int diff_level = 0;
			// The analytics difficulty is 1 for NORMAL turbo mode and 2 for every other mode.
			switch (P3GlobalDatas.GetBattleTurboMode())
			{
			case eBattleTurboMode.NORMAL:
				diff_level = 1;
				break;
			default:
				diff_level = 2;
				break;
			}
			// Analytics receives the user level, boss level, damage, win as 0 or 1, try count, the
			// auto-skill setting as 0 or 1, the difficulty and the battle time truncated to whole
			// units.
			P3FlurryAnalytics.Instance.EventGiantBoss((int)P3GameMgr.Instance.account.userLevel, (int)P3GameMgr.Instance.eventgiantBossMgr.level, iDamage, Convert.ToInt32(IsWin), (int)P3GameMgr.Instance.eventgiantBossMgr.try_count, Convert.ToInt32(SystemSettingMgr.bAutoSkill), diff_level, (int)NewBattleManager.Instance.fBattletime);
			// The per-part battle HP values are what the server receives. The
			// ResEventDungeonGiantBossBattleResult handler copies them into the saved HP when the
			// round is lost.
			int hp1_battle = P3GameMgr.Instance.eventgiantBossMgr.hp1_battle;
			int hp2_battle = P3GameMgr.Instance.eventgiantBossMgr.hp2_battle;
			int hp3_battle = P3GameMgr.Instance.eventgiantBossMgr.hp3_battle;
			_networkMgr.controller.ReqEventDungeonGiantBossBattleResult(hp1_battle, hp2_battle, hp3_battle, IsWin);
		}
		else
		{
			_networkMgr.controller.ReqEventDungeonGiantBossBattleResult(0, 0, 0, IsWin);
		}
	}

	/// <summary>
	/// Follows the same steps as ReqEventGiantBossBattleResult, but for the regular giant boss.
	/// </summary>
	public void ReqGiantBossBattleResult(bool IsWin)
	{
		Debug.Log("ReqGiantBossBattleResult");
		PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(GetPacketMsg(PacketType.GiantBossResult)));
		if (!P3GlobalDatas.bUseServer)
		{
			// Offline, the result is resolved locally at once, with no reply expected.
			NewBattleManager.Instance.ProcGiantBossResult(IsWin);
			return;
		}
		if (P3GameMgr.Instance.gaintBossMgr.IsGiantBoss())
		{
			int iDamage = (int)(float)P3GameMgr.Instance.gaintBossMgr.TotalGiantBossHP - (int)(float)P3GameMgr.Instance.gaintBossMgr.CurrentGiantBossHP;
			int diff_level = 0;
			switch (P3GlobalDatas.GetBattleTurboMode())
			{
			case eBattleTurboMode.NORMAL:
				diff_level = 1;
				break;
			default:
				diff_level = 2;
				break;
			}
			P3FlurryAnalytics.Instance.GiantBoss((int)P3GameMgr.Instance.account.userLevel, (int)P3GameMgr.Instance.gaintBossMgr.level, iDamage, Convert.ToInt32(IsWin), (int)P3GameMgr.Instance.gaintBossMgr.try_count, Convert.ToInt32(SystemSettingMgr.bAutoSkill), diff_level, (int)NewBattleManager.Instance.fBattletime);
			int hp1_battle = P3GameMgr.Instance.gaintBossMgr.hp1_battle;
			int hp2_battle = P3GameMgr.Instance.gaintBossMgr.hp2_battle;
			int hp3_battle = P3GameMgr.Instance.gaintBossMgr.hp3_battle;
			_networkMgr.controller.ReqGiantBossBattleResult(hp1_battle, hp2_battle, hp3_battle, IsWin);
		}
		else
		{
			_networkMgr.controller.ReqGiantBossBattleResult(0, 0, 0, IsWin);
		}
	}

	public void ReqGiantBossBattleStatus(ReqGiantBossBattleStatus req)
	{
		Debug.Log("ReqSuperBossMonsterStatus");
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqGiantBossBattleStatus(req);
		}
	}

	/// <summary>
	/// The abyss dungeon requests below are gated by bUseServer alone.
	/// </summary>
	public void ReqAbyssDungeonBattleEnd(bool IsWin)
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonBattleEnd(IsWin);
		}
	}

	public void ReqAbyssDungeonBattleInfo()
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonBattleInfo();
		}
	}

	public void ReqAbyssDungeonBattleStart()
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonBattleStart();
		}
	}

	public void ReqAbyssDungeonBattleStatus(ReqAbyssDungeonBattleStatus req)
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonBattleStatus(req);
		}
	}

	/// <summary>
	/// Without a server, it spawns a test wave directly instead of going through
	/// BattleNetworkLogic.
	/// </summary>
	public void ReqAbyssDungeonIn()
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonIn();
		}
		else
		{
			NewBattleManager.Instance.CreateWaveMonsterForTest();
		}
	}

	public void ReqAbyssDungeonInfo()
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonInfo();
		}
	}

	public void ReqAbyssDungeonResult()
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonResult();
		}
	}

	public void ReqAbyssDungeonGiveUp()
	{
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqAbyssDungeonGiveUp();
		}
	}

	/// <summary>
	/// The devil castle requests below are sent only when online and do nothing otherwise.
	/// </summary>
	public void ReqDevilCastleMatching()
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleMatching();
		}
	}

	public void ReqDevilCastleBattleStart()
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleBattleStart();
		}
	}

	public void ReqDevilCastleBattleEnd(bool IsWin)
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleBattleEnd(IsWin);
		}
	}

	public void ReqDevilCastleLevelUp()
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleLevelUp();
		}
	}

	public void ReqDevilCastleBattleNextMyParty()
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleBattleNextMyParty();
		}
	}

	public void ReqDevilCastleBattleNextVSParty()
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleBattleNextVsParty();
		}
	}

	public void ReqDevilCastleBattleStatus(ReqDevilCastleBattleStatus BattleStatus)
	{
		if (IsConnectOnline())
		{
			_networkMgr.controller.ReqDevilCastleBattleStatus(BattleStatus);
		}
	}

	/// <summary>
	/// Entry point for every dungeon-scene server response. Parameter 1 holds the protobuf payload
	/// bytes, and parameter 2 holds the protocol code that selects the case. Each case deserialises
	/// its own response type from the same stream, and a failing result usually goes to
	/// UnknownError with a localised name of the operation.
	/// </summary>
	public void RecvEvent(OperationResponse response)
	{
		// The casts expect both parameters to be present with these exact types.
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[1]);
		switch ((int)response.Parameters[2])
		{
		// On success, analytics records the jewel spend before NewBattleManager applies the
		// revival.
		case 35:
		{
			ResRevival resRevival = P3ProtoBufSerializer.Deserialize<ResRevival>(stream);
			Debug.Log("RES_REVIVAL result =[" + resRevival.result + "]");
			if (resRevival.result == ResRevival.ResultCode.OK)
			{
				P3FlurryAnalytics.Instance.Spent((int)P3GameMgr.Instance.account.userLevel, "재도전-보석", 0, resRevival.spend_cash, 0, 0, 0, 0, 0, 0);
				NewBattleManager.Instance.Res_Revival(resRevival);
			}
			else
			{
				UnknownError(Util.NSL("파티원 부활"));
			}
			break;
		}
		case 74:
		{
			ResDungeonBattleSpeed resDungeonBattleSpeed = P3ProtoBufSerializer.Deserialize<ResDungeonBattleSpeed>(stream);
			Debug.Log("RES_DUNGEON_BATTLE_SPEED result =[" + resDungeonBattleSpeed.result + "]");
			if (resDungeonBattleSpeed.result == ResDungeonBattleSpeed.ResultCode.OK)
			{
				// Time.timeScale follows the speed the server confirmed.
				Time.timeScale = resDungeonBattleSpeed.speed;
				// When the 4x speed has expired, the local flag is cleared and the expiry stamp is
				// set to now. Then the battle speed, the move animation speed and, if it exists,
				// the top bar are refreshed.
				if (resDungeonBattleSpeed.is_speed_4x_expire)
				{
					P3GameMgr.Instance.bGameSpeedx4 = false;
					P3GameMgr.Instance.dtGameSpeedx4ExpireDate = DateTime.Now;
					P3GlobalDatas.SetGameSpeedForBattle();
					NewBattleManager.Instance.SetMoveAniSpeed();
					if (P3GlobalDatas.scriptUIBattleTop != null)
					{
						P3GlobalDatas.scriptUIBattleTop.UpdateGameSpeedSprite_NoSendPacket();
						P3GlobalDatas.scriptUIBattleTop.Update4xLeftTime();
					}
				}
			}
			else
			{
				UnknownError(Util.NSL("전투 속도"));
			}
			break;
		}
		// On success, the packet is wrapped in the client-side type and forwarded, the puzzle
		// logic is initialised, and only then is the counter lowered. On failure, UnknownError
		// resets the counter instead.
		case 142:
		{
			ResDungeonFloorInNew resDungeonFloorInNew = P3ProtoBufSerializer.Deserialize<ResDungeonFloorInNew>(stream);
			Debug.Log("RES_DUNGEON_FLOOR_IN_NEW result =[" + resDungeonFloorInNew.result + "]");
			if (resDungeonFloorInNew.result == ResDungeonFloorInNew.ResultCode.OK)
			{
				ClientResDungeonFloorInNew clientResDungeonFloorInNew = new ClientResDungeonFloorInNew();
				clientResDungeonFloorInNew.Packet = resDungeonFloorInNew;
				RecvDungeonFloorInNew(clientResDungeonFloorInNew);
				P3GlobalBattleDatas._puzzleController.PuzzleLogicInit();
				PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			}
			else
			{
				UnknownError(Util.NSL("던전 입장"));
			}
			break;
		}
		case 41:
		{
			ResDungeonFloorOut resDungeonFloorOut = P3ProtoBufSerializer.Deserialize<ResDungeonFloorOut>(stream);
			Debug.Log("RES_DUNGEON_FLOOR_OUT result =[" + resDungeonFloorOut.result + "]");
			if (resDungeonFloorOut.result == ResDungeonFloorOut.ResultCode.OK)
			{
				NewBattleManager.Instance.ChangeMainScene();
			}
			else
			{
				UnknownError(Util.NSL("던전 입장"));
			}
			break;
		}
		// Battle start for the devil castle: it requests a fixed speed of 2.5, sets the four
		// random cursors from the reply, then starts the battle.
		case 191:
		{
			ResDevilCastleBattleStart resDevilCastleBattleStart = P3ProtoBufSerializer.Deserialize<ResDevilCastleBattleStart>(stream);
			Debug.Log("RES_DEVIL_CASTLE_BATTLE_START result =[" + resDevilCastleBattleStart.result + "]");
			if (resDevilCastleBattleStart.result == ResDevilCastleBattleStart.ResultCode.OK)
			{
				Instance.ReqDungeonBattleSpeed(2.5f, eTowerType.DEVIL_CASTLE);
				// The cursors are placed in the random manager whose table was loaded on entry, so
				// critical, evade, double attack and added-skill rolls begin at the positions the
				// server gave.
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, resDevilCastleBattleStart.critical_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, resDevilCastleBattleStart.evade_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, resDevilCastleBattleStart.double_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, resDevilCastleBattleStart.skill_learn_start_pos);
				NewBattleManager.Instance.InvokeSetStart();
			}
			else
			{
				// Result codes other than ERROR and TABLE_ERROR leave the detail empty, so
				// UnknownError gets an empty operation name.
				string str = string.Empty;
				switch (resDevilCastleBattleStart.result)
				{
				case ResDevilCastleBattleStart.ResultCode.ERROR:
					str = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResDevilCastleBattleStart.ResultCode.TABLE_ERROR:
					str = Util.NSL("테이블 에러!.");
					break;
				}
				UnknownError(str);
			}
			break;
		}
		case 192:
		{
			ResDevilCastleBattleEnd resDevilCastleBattleEnd = P3ProtoBufSerializer.Deserialize<ResDevilCastleBattleEnd>(stream);
			Debug.Log("RES_DEVIL_CASTLE_BATTLE_END result =[" + resDevilCastleBattleEnd.result + "]");
			if (resDevilCastleBattleEnd.result == ResDevilCastleBattleEnd.ResultCode.OK)
			{
				// The end result is stored on the devil castle manager before the battle state
				// switches to win or lose.
				P3GameMgr.Instance.devilCastleMgr.SetDevilCastleBattleEnd(resDevilCastleBattleEnd);
				if (resDevilCastleBattleEnd.is_win)
				{
					NewBattleManager.Instance.SetStateForDevilCastleWin();
				}
				else
				{
					NewBattleManager.Instance.SetStateForDevilCastleLose();
				}
			}
			else
			{
				string str3 = string.Empty;
				switch (resDevilCastleBattleEnd.result)
				{
				case ResDevilCastleBattleEnd.ResultCode.ERROR:
					str3 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResDevilCastleBattleEnd.ResultCode.TABLE_ERROR:
					str3 = Util.NSL("테이블 에러!.");
					break;
				case ResDevilCastleBattleEnd.ResultCode.ALREADY_REWARDED:
					str3 = Util.NSL("이미 보상을 받았습니다. 우편함을 확인하세요.");
					break;
				}
				UnknownError(str3);
			}
			break;
		}
		// Handles the request for the player's next party.
		case 195:
		{
			ResDevilCastleBattleNextMyParty resDevilCastleBattleNextMyParty = P3ProtoBufSerializer.Deserialize<ResDevilCastleBattleNextMyParty>(stream);
			Debug.Log("RES_DEVIL_CASTLE_BATTLE_NEXT_MY_PARTY result =[" + resDevilCastleBattleNextMyParty.result + "]");
			if (resDevilCastleBattleNextMyParty.result == ResDevilCastleBattleNextMyParty.ResultCode.OK)
			{
				// When is_end is set, the battle is reported as lost through
				// ReqDevilCastleBattleEnd(false). Otherwise the next hero state and heroes are
				// loaded, the characters are rebuilt and placed, and the battle restarts.
				if (resDevilCastleBattleNextMyParty.is_end)
				{
					ReqDevilCastleBattleEnd(false);
				}
				else
				{
					P3GameMgr.Instance.devilCastleMgr.NextDevilCastleHeroState();
					P3GameMgr.Instance.devilCastleMgr.myHeroSimple = resDevilCastleBattleNextMyParty.my_heros;
					NewBattleManager.Instance.CreateDevilCastleCharacter();
					NewBattleManager.Instance.UpdateHeroDevilCastle();
					NewBattleManager.Instance.InitPvpPlayerPartyBattlePosition();
					NewBattleManager.Instance.InvokeSetStart();
				}
			}
			else
			{
				string str5 = string.Empty;
				switch (resDevilCastleBattleNextMyParty.result)
				{
				case ResDevilCastleBattleNextMyParty.ResultCode.ERROR:
					str5 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResDevilCastleBattleNextMyParty.ResultCode.TABLE_ERROR:
					str5 = Util.NSL("테이블 에러!.");
					break;
				}
				UnknownError(str5);
			}
			break;
		}
		// Mirror of the own-party case.
		case 196:
		{
			ResDevilCastleBattleNextVsParty resDevilCastleBattleNextVsParty = P3ProtoBufSerializer.Deserialize<ResDevilCastleBattleNextVsParty>(stream);
			Debug.Log("RES_DEVIL_CASTLE_BATTLE_NEXT_VS_PARTY result =[" + resDevilCastleBattleNextVsParty.result + "]");
			if (resDevilCastleBattleNextVsParty.result == ResDevilCastleBattleNextVsParty.ResultCode.OK)
			{
				// When is_end is set on the opposing side, a win is reported through
				// ReqDevilCastleBattleEnd(true). Otherwise the next enemy party is loaded and the
				// battle restarts.
				if (resDevilCastleBattleNextVsParty.is_end)
				{
					ReqDevilCastleBattleEnd(true);
				}
				else
				{
					P3GameMgr.Instance.devilCastleMgr.NextDevilCastleEnemyState();
					P3GameMgr.Instance.devilCastleMgr.EnemySimple = resDevilCastleBattleNextVsParty.vs_heros;
					NewBattleManager.Instance.CreateDevilCastleEnemyList();
					NewBattleManager.Instance.UpdateEnemyDevilCastle();
					NewBattleManager.Instance.InitPvpEnemyPartyBattlePosition();
					NewBattleManager.Instance.InvokeSetStart();
				}
			}
			else
			{
				string str7 = string.Empty;
				switch (resDevilCastleBattleNextVsParty.result)
				{
				case ResDevilCastleBattleNextVsParty.ResultCode.ERROR:
					str7 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResDevilCastleBattleNextVsParty.ResultCode.TABLE_ERROR:
					str7 = Util.NSL("테이블 에러!.");
					break;
				}
				UnknownError(str7);
			}
			break;
		}
		// Only failures have an effect; a successful status reply is ignored.
		case 197:
		{
			ResDevilCastleBattleStatus resDevilCastleBattleStatus = P3ProtoBufSerializer.Deserialize<ResDevilCastleBattleStatus>(stream);
			Debug.Log("RES_DEVIL_CASTLE_BATTLE_STATUS result =[" + resDevilCastleBattleStatus.result + "]");
			if (resDevilCastleBattleStatus.result != ResDevilCastleBattleStatus.ResultCode.OK)
			{
				string str9 = string.Empty;
				switch (resDevilCastleBattleStatus.result)
				{
				case ResDevilCastleBattleStatus.ResultCode.ERROR:
					str9 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResDevilCastleBattleStatus.ResultCode.TABLE_ERROR:
					str9 = Util.NSL("테이블 에러!.");
					break;
				}
				UnknownError(str9);
			}
			break;
		}
		case 230:
		{
			ResEventDungeonGiantBossBattleStatus resEventDungeonGiantBossBattleStatus = P3ProtoBufSerializer.Deserialize<ResEventDungeonGiantBossBattleStatus>(stream);
			Debug.Log("RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_STATUS");
			// As with the other status replies, success needs no action.
			if (resEventDungeonGiantBossBattleStatus.result != ResEventDungeonGiantBossBattleStatus.ResultCode.OK)
			{
				string str25 = string.Empty;
				switch (resEventDungeonGiantBossBattleStatus.result)
				{
				case ResEventDungeonGiantBossBattleStatus.ResultCode.ERROR:
					str25 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResEventDungeonGiantBossBattleStatus.ResultCode.TABLE_ERROR:
					str25 = Util.NSL("테이블 에러!.");
					break;
				}
				UnknownError(str25);
			}
			break;
		}
		// Copies the event dungeon entry fields into ClientResDungeonFloorInNew, so the entry
		// follows the same path as a normal floor entry, with event_sn carried as eventSN.
		case 216:
		{
			ResEventDungeonIn resEventDungeonIn = P3ProtoBufSerializer.Deserialize<ResEventDungeonIn>(stream);
			Debug.Log("RES_EVENT_DUNGEON_IN result =[" + resEventDungeonIn.result + "]");
			if (resEventDungeonIn.result == ResEventDungeonIn.ResultCode.OK)
			{
				ClientResDungeonFloorInNew clientResDungeonFloorInNew13 = new ClientResDungeonFloorInNew();
				clientResDungeonFloorInNew13.critical_table = resEventDungeonIn.critical_table;
				clientResDungeonFloorInNew13.floor = resEventDungeonIn.floor;
				clientResDungeonFloorInNew13.map_direction = resEventDungeonIn.map_direction;
				clientResDungeonFloorInNew13.map_id = resEventDungeonIn.map_id;
				clientResDungeonFloorInNew13.monster = resEventDungeonIn.monster;
				clientResDungeonFloorInNew13.treasure_box = resEventDungeonIn.treasure_box;
				clientResDungeonFloorInNew13.spend_dp = resEventDungeonIn.spend_dp;
				clientResDungeonFloorInNew13.daily_spend_dp = resEventDungeonIn.daily_spend_dp;
				clientResDungeonFloorInNew13.current_dp = resEventDungeonIn.current_dp;
				clientResDungeonFloorInNew13.eventSN = resEventDungeonIn.event_sn;
				// The result is forced to OK because this branch runs only after the event reply
				// itself was OK.
				clientResDungeonFloorInNew13.result = ResDungeonFloorInNew.ResultCode.OK;
				RecvDungeonFloorInNew(clientResDungeonFloorInNew13);
				P3GlobalBattleDatas._puzzleController.PuzzleLogicInit();
				PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			}
			else
			{
				UnknownError(Util.NSL("전투 시작"));
			}
			break;
		}
		// Repackages the event battle start as ClientResDungeonBattleStart (the field is named
		// cirtical_start_pos) and reuses RecvDungeonBattleStart, which lowers the counter.
		case 217:
		{
			ResEventDungeonBattleStart resEventDungeonBattleStart = P3ProtoBufSerializer.Deserialize<ResEventDungeonBattleStart>(stream);
			Debug.Log("RES_EVENT_DUNGEON_BATTLE_START result =[" + resEventDungeonBattleStart.result + "]");
			if (resEventDungeonBattleStart.result == ResEventDungeonBattleStart.ResultCode.OK)
			{
				ClientResDungeonBattleStart clientResDungeonBattleStart2 = new ClientResDungeonBattleStart();
				clientResDungeonBattleStart2.result = ResDungeonBattleStart.ResultCode.OK;
				clientResDungeonBattleStart2.added_skill_start_pos = resEventDungeonBattleStart.skill_learn_start_pos;
				clientResDungeonBattleStart2.cirtical_start_pos = resEventDungeonBattleStart.critical_start_pos;
				clientResDungeonBattleStart2.double_start_pos = resEventDungeonBattleStart.double_start_pos;
				clientResDungeonBattleStart2.evade_start_pos = resEventDungeonBattleStart.evade_start_pos;
				clientResDungeonBattleStart2.hero_block_no = resEventDungeonBattleStart.hero_block_no;
				clientResDungeonBattleStart2.monster = resEventDungeonBattleStart.monster;
				clientResDungeonBattleStart2.monster_block_no = resEventDungeonBattleStart.monster_block_no;
				RecvDungeonBattleStart(clientResDungeonBattleStart2);
			}
			else
			{
				UnknownError(Util.NSL("전투 시작"));
			}
			break;
		}
		case 218:
		{
			ResEventDungeonBattleEnd resEventDungeonBattleEnd = P3ProtoBufSerializer.Deserialize<ResEventDungeonBattleEnd>(stream);
			Debug.Log("RES_EVENT_DUNGEON_BATTLE_END result =[" + resEventDungeonBattleEnd.result + "]");
			if (resEventDungeonBattleEnd.result == ResEventDungeonBattleEnd.ResultCode.OK)
			{
				// Vibrates only on a loss, then passes the outcome to BattleWinProcessForServer.
				if (!resEventDungeonBattleEnd.is_win)
				{
					P3GlobalBattleDatas.BattleEndVibrate();
				}
				NewBattleManager.Instance.BattleWinProcessForServer(resEventDungeonBattleEnd.is_win);
			}
			else
			{
				UnknownError(Util.NSL("전투 종료"));
			}
			break;
		}
		// A non-OK result is ignored here, with no error dialog.
		case 220:
		{
			ResEventDungeonResult resEventDungeonResult = P3ProtoBufSerializer.Deserialize<ResEventDungeonResult>(stream);
			Debug.Log("RES_EVENT_DUNGEON_RESULT result =[" + resEventDungeonResult.result + "]");
			if (resEventDungeonResult.result == ResEventDungeonResult.ResultCode.OK)
			{
				P3GlobalBattleDatas._puzzlelogic.SetEventDungeonResult(resEventDungeonResult);
				// Passes event_sn to the event dungeon manager's reset of received event floors.
				P3GameMgr.Instance.eventDungeonMgr.ResetReceviedEventFloorList(resEventDungeonResult.event_sn);
			}
			break;
		}
		case 221:
		{
			ResEventDungeonOut resEventDungeonOut = P3ProtoBufSerializer.Deserialize<ResEventDungeonOut>(stream);
			Debug.Log("RES_EVENT_DUNGEON_OUT result =[" + resEventDungeonOut.result + "]");
			if (resEventDungeonOut.result == ResEventDungeonOut.ResultCode.OK)
			{
				NewBattleManager.Instance.ChangeMainScene();
			}
			else
			{
				UnknownError(Util.NSL("이벤트 던전 나가기 실패"));
			}
			break;
		}
		// Success needs no action; only a failure is reported.
		case 219:
		{
			ResEventDungeonBattleGiveUp resEventDungeonBattleGiveUp = P3ProtoBufSerializer.Deserialize<ResEventDungeonBattleGiveUp>(stream);
			Debug.Log("RES_EVENT_DUNGEON_BATTLE_GIVE_UP result =[" + resEventDungeonBattleGiveUp.result + "]");
			if (resEventDungeonBattleGiveUp.result != ResEventDungeonBattleGiveUp.ResultCode.OK)
			{
				UnknownError(Util.NSL("포기 하기"));
			}
			break;
		}
		// Same refresh as the dungeon speed reply, without any 4x-expiry handling.
		case 222:
		{
			ResEventDungeonBattleSpeed resEventDungeonBattleSpeed = P3ProtoBufSerializer.Deserialize<ResEventDungeonBattleSpeed>(stream);
			Debug.Log("RES_EVENT_DUNGEON_BATTLE_SPEED result =[" + resEventDungeonBattleSpeed.result + "]");
			if (resEventDungeonBattleSpeed.result == ResEventDungeonBattleSpeed.ResultCode.OK)
			{
				Time.timeScale = resEventDungeonBattleSpeed.speed;
				P3GlobalDatas.SetGameSpeedForBattle();
				NewBattleManager.Instance.SetMoveAniSpeed();
				if (P3GlobalDatas.scriptUIBattleTop != null)
				{
					P3GlobalDatas.scriptUIBattleTop.UpdateGameSpeedSprite_NoSendPacket();
					P3GlobalDatas.scriptUIBattleTop.Update4xLeftTime();
				}
			}
			else
			{
				UnknownError(Util.NSL("전투 속도"));
			}
			break;
		}
		// The error detail depends on the code, and any code not listed leaves it empty.
		case 223:
		{
			ResEventDungeonBattleStatus resEventDungeonBattleStatus = P3ProtoBufSerializer.Deserialize<ResEventDungeonBattleStatus>(stream);
			Debug.Log("RES_EVENT_DUNGEON_BATTLE_STATUS");
			if (resEventDungeonBattleStatus.result != ResEventDungeonBattleStatus.ResultCode.OK)
			{
				string str42 = string.Empty;
				switch (resEventDungeonBattleStatus.result)
				{
				case ResEventDungeonBattleStatus.ResultCode.ERROR:
					str42 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResEventDungeonBattleStatus.ResultCode.TABLE_ERROR:
					str42 = Util.NSL("테이블 에러!.");
					break;
				case ResEventDungeonBattleStatus.ResultCode.EVENT_DUNGEON_NOT_FOUND:
					str42 = Util.NSL("이벤트 정보를 찾을 수 없습니다.");
					break;
				case ResEventDungeonBattleStatus.ResultCode.EVENT_DUNGEON_USER_NOT_FOUND:
					str42 = Util.NSL("이벤트 유저 정보를 찾을 수 없습니다.");
					break;
				}
				UnknownError(str42);
			}
			break;
		}
		// The counter is lowered before the result is checked, so it also drops on failure, where
		// UnknownError then resets it.
		case 227:
		{
			ResEventDungeonGiantBossBattleInfo resEventDungeonGiantBossBattleInfo = P3ProtoBufSerializer.Deserialize<ResEventDungeonGiantBossBattleInfo>(stream);
			Debug.Log("RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_INFO result =[" + resEventDungeonGiantBossBattleInfo.result + "]");
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			if (resEventDungeonGiantBossBattleInfo.result == ResEventDungeonGiantBossBattleInfo.ResultCode.OK)
			{
				P3GameMgr.Instance.eventgiantBossMgr.SetPhaseForServer((int)resEventDungeonGiantBossBattleInfo.phase);
				NewBattleManager.Instance.CreateGiantMonsterList(resEventDungeonGiantBossBattleInfo.monster);
				// The HP bar is initialised only while the event giant boss is active. The next
				// wave starts either way.
				if (P3GameMgr.Instance.eventgiantBossMgr.IsGiantBoss())
				{
					NewBattleManager.Instance.m_uiGiantBossHp.InitHpData();
				}
				NewBattleManager.Instance.InvokeSeSetStartForWaveAndGaint();
			}
			else
			{
				UnknownError(Util.NSL("이벤트 자이언트 보스전 입장 요청 실패"));
			}
			break;
		}
		// Sets the phase, requests the current battle speed and places the four random cursors.
		// InvokeSetStart is not called here; the entry handler already calls it right after
		// sending the start request.
		case 228:
		{
			ResEventDungeonGiantBossBattleStart resEventDungeonGiantBossBattleStart = P3ProtoBufSerializer.Deserialize<ResEventDungeonGiantBossBattleStart>(stream);
			Debug.Log("RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_START result =[" + resEventDungeonGiantBossBattleStart.result + "]");
			if (resEventDungeonGiantBossBattleStart.result == ResEventDungeonGiantBossBattleStart.ResultCode.OK)
			{
				P3GameMgr.Instance.eventgiantBossMgr.SetPhaseForServer((int)resEventDungeonGiantBossBattleStart.phase);
				instance.ReqEventDungeonGiantBossBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle());
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, resEventDungeonGiantBossBattleStart.critical_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, resEventDungeonGiantBossBattleStart.evade_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, resEventDungeonGiantBossBattleStart.double_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, resEventDungeonGiantBossBattleStart.skill_learn_start_pos);
			}
			else
			{
				UnknownError(Util.NSL("이벤트 보스전 입장 시작 에러"));
			}
			break;
		}
		case 229:
		{
			ResEventDungeonGiantBossBattleSpeed resEventDungeonGiantBossBattleSpeed = P3ProtoBufSerializer.Deserialize<ResEventDungeonGiantBossBattleSpeed>(stream);
			Debug.Log("RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_SPEED result =[" + resEventDungeonGiantBossBattleSpeed.result + "]");
			if (resEventDungeonGiantBossBattleSpeed.result == ResEventDungeonGiantBossBattleSpeed.ResultCode.OK)
			{
				Time.timeScale = resEventDungeonGiantBossBattleSpeed.speed;
				P3GlobalDatas.SetGameSpeedForBattle();
				NewBattleManager.Instance.SetMoveAniSpeed();
				if (P3GlobalDatas.scriptUIBattleTop != null)
				{
					P3GlobalDatas.scriptUIBattleTop.UpdateGameSpeedSprite_NoSendPacket();
					P3GlobalDatas.scriptUIBattleTop.Update4xLeftTime();
				}
			}
			else
			{
				UnknownError(Util.NSL("이벤트 보스 전투 속도 요청 실패"));
			}
			break;
		}
		// Three outcomes, chosen by the locally tracked HP. Zero HP clears the saved part HP and
		// the expiry time, then shows the result. A loss with HP remaining copies the battle-time
		// part HP into the saved values and shows the result. A win with HP remaining asks for the
		// next battle info instead.
		case 231:
		{
			ResEventDungeonGiantBossBattleResult resEventDungeonGiantBossBattleResult = P3ProtoBufSerializer.Deserialize<ResEventDungeonGiantBossBattleResult>(stream);
			Debug.Log("RES_EVENT_DUNGEON_GIANT_BOSS_BATTLE_RESULT result =[" + resEventDungeonGiantBossBattleResult.result + "]");
			// Lowered here, and RecvEventGiantBattleResult also lowers the counter on the two
			// paths that call it.
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			if (resEventDungeonGiantBossBattleResult.result == ResEventDungeonGiantBossBattleResult.ResultCode.OK)
			{
				P3GameMgr.Instance.eventDungeonMgr.SetEventGiantBossClearCount(resEventDungeonGiantBossBattleResult.giant_boss_clear_count);
				P3GameMgr.Instance.eventDungeonMgr.ResetReceviedEventFloorList(resEventDungeonGiantBossBattleResult.event_sn);
				// An exact float comparison, so any remaining fraction of HP counts as the boss
				// still standing.
				if ((float)P3GameMgr.Instance.eventgiantBossMgr.CurrentGiantBossHP == 0f)
				{
					P3GameMgr.Instance.eventgiantBossMgr.hp1 = 0;
					P3GameMgr.Instance.eventgiantBossMgr.hp2 = 0;
					P3GameMgr.Instance.eventgiantBossMgr.hp3 = 0;
					P3GameMgr.Instance.eventgiantBossMgr.dtExpireTime = default(DateTime);
					P3GlobalBattleDatas.BattleEndVibrate();
					RecvEventGiantBattleResult(resEventDungeonGiantBossBattleResult);
				}
				else if (!resEventDungeonGiantBossBattleResult.is_win)
				{
					int hp1_battle2 = P3GameMgr.Instance.eventgiantBossMgr.hp1_battle;
					int hp2_battle2 = P3GameMgr.Instance.eventgiantBossMgr.hp2_battle;
					int hp3_battle2 = P3GameMgr.Instance.eventgiantBossMgr.hp3_battle;
					P3GameMgr.Instance.eventgiantBossMgr.hp1 = hp1_battle2;
					P3GameMgr.Instance.eventgiantBossMgr.hp2 = hp2_battle2;
					P3GameMgr.Instance.eventgiantBossMgr.hp3 = hp3_battle2;
					// The current HP becomes the sum of the three parts. For example, 300 + 200 +
					// 0 gives 500.
					P3GameMgr.Instance.eventgiantBossMgr.CurrentGiantBossHP = (float)(hp1_battle2 + hp2_battle2 + hp3_battle2);
					P3GlobalBattleDatas.BattleEndVibrate();
					RecvEventGiantBattleResult(resEventDungeonGiantBossBattleResult);
				}
				else
				{
					// The third path: the round was won with HP left, so the next battle info is
					// requested and no result is shown.
					Instance.ReqEventGiantBossBattleInfo();
				}
				// The phase from the reply is applied after whichever of the three paths ran.
				P3GameMgr.Instance.eventgiantBossMgr.SetPhaseForServer((int)resEventDungeonGiantBossBattleResult.phase);
			}
			else
			{
				UnknownError(Util.NSL("이벤트 자이언트보스 전투 결과 요청 실패"));
			}
			break;
		}
		// Sets the phase, loads the server random table from critical_table and builds the
		// monsters, then requests the battle start and starts the battle. The start reply later
		// places cursors into this table.
		case 226:
		{
			ResEventDungeonGiantBossIn resEventDungeonGiantBossIn = P3ProtoBufSerializer.Deserialize<ResEventDungeonGiantBossIn>(stream);
			Debug.Log("RES_EVENT_DUNGEON_GIANT_BOSS_IN result =[" + resEventDungeonGiantBossIn.result + "]");
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			if (resEventDungeonGiantBossIn.result == ResEventDungeonGiantBossIn.ResultCode.OK)
			{
				P3GameMgr.Instance.eventgiantBossMgr.SetPhaseForServer((int)resEventDungeonGiantBossIn.phase);
				P3GlobalDatas.InitServerCriticalMgr();
				P3GlobalDatas.cServerRandomMgr.InitData(resEventDungeonGiantBossIn.critical_table);
				NewBattleManager.Instance.CreateGiantMonsterList(resEventDungeonGiantBossIn.monster);
				Instance.ReqEventGiantBossBattleStart();
				NewBattleManager.Instance.InvokeSetStart();
			}
			else
			{
				UnknownError(Util.NSL("이벤트 자이언트 보스전 입장 요청 실패"));
			}
			break;
		}
		// Online dungeon battle start: the raw packet is wrapped and passed to
		// RecvDungeonBattleStart, which lowers the counter raised by ReqDungeonBattleStart.
		case 22:
		{
			ResDungeonBattleStart resDungeonBattleStart = P3ProtoBufSerializer.Deserialize<ResDungeonBattleStart>(stream);
			Debug.Log("RES_DUNGEON_BATTLE_START result =[" + resDungeonBattleStart.result + "]");
			if (resDungeonBattleStart.result == ResDungeonBattleStart.ResultCode.OK)
			{
				ClientResDungeonBattleStart clientResDungeonBattleStart = new ClientResDungeonBattleStart();
				clientResDungeonBattleStart.Packet = resDungeonBattleStart;
				RecvDungeonBattleStart(clientResDungeonBattleStart);
			}
			else
			{
				UnknownError(Util.NSL("전투 시작"));
			}
			break;
		}
		case 25:
		{
			ResDungeonBattleEnd resDungeonBattleEnd = P3ProtoBufSerializer.Deserialize<ResDungeonBattleEnd>(stream);
			Debug.Log("RES_DUNGEON_BATTLE_END result =[" + resDungeonBattleEnd.result + "]");
			if (resDungeonBattleEnd.result == ResDungeonBattleEnd.ResultCode.OK)
			{
				if (!resDungeonBattleEnd.is_win)
				{
					P3GlobalBattleDatas.BattleEndVibrate();
				}
				NewBattleManager.Instance.BattleWinProcessForServer(resDungeonBattleEnd.is_win);
				// Also records the outcome for the tutorial manager: 1 for a win, 0 for a loss.
				P3TutorialMgr.iLastBattleResult = (resDungeonBattleEnd.is_win ? 1 : 0);
			}
			else
			{
				UnknownError(Util.NSL("전투 종료"));
			}
			break;
		}
		case 24:
		{
			ResDungeonBlockOpen resDungeonBlockOpen = P3ProtoBufSerializer.Deserialize<ResDungeonBlockOpen>(stream);
			Debug.Log("RES_DUNGEON_BLOCK_OPEN result =[" + resDungeonBlockOpen.result + "]");
			// Only NOT_EQUAL_BLOCK_LENGTH is treated as an error; other non-OK codes pass
			// silently.
			if (resDungeonBlockOpen.result == ResDungeonBlockOpen.ResultCode.NOT_EQUAL_BLOCK_LENGTH)
			{
				UnknownError(Util.NSL("캐릭터 이동"));
			}
			break;
		}
		case 26:
		{
			ResDungeonFloorUp resDungeonFloorUp = P3ProtoBufSerializer.Deserialize<ResDungeonFloorUp>(stream);
			Debug.Log("RES_DUNGEON_FLOOR_UP result =[" + resDungeonFloorUp.result + "]");
			if (resDungeonFloorUp.result == ResDungeonFloorUp.ResultCode.OK)
			{
				// Updates the puzzle logic with the floor type, the next floor and the current DP,
				// then runs the floor-up action.
				P3GlobalBattleDatas._puzzlelogic.SetDungeon((int)resDungeonFloorUp.type, resDungeonFloorUp.next_floor, resDungeonFloorUp.current_dp);
				P3GlobalBattleDatas._puzzleController.FloorUpWithAddActionForServer();
			}
			else
			{
				UnknownError(Util.NSL("층 이동"));
			}
			break;
		}
		// Only heroes flagged is_first_max_level that are found in dicCharacters by serial number
		// get a reward. Null entries and unknown heroes are skipped.
		case 58:
		{
			ResHeroLevelUpGroup resHeroLevelUpGroup = P3ProtoBufSerializer.Deserialize<ResHeroLevelUpGroup>(stream);
			Debug.Log("RES_DUNGEON_HERO_LEVEL_UP_GROUP result =[" + resHeroLevelUpGroup.result + "]");
			if (resHeroLevelUpGroup.result == ResHeroLevelUpGroup.ResultCode.OK)
			{
				foreach (HeroLevelUpSimple hero in resHeroLevelUpGroup.hero)
				{
					if (hero == null || !hero.is_first_max_level)
					{
						continue;
					}
					P3Character value4 = null;
					if (!P3GameMgr.Instance.dicCharacters.TryGetValue(hero.hero_sn.ToString(), out value4))
					{
						continue;
					}
					// isAgainReward is true when the collection manager reports no earlier
					// max-level reward for this character index. In that case the grade indexes
					// aMAXLEVEL_REWARD_BY_GRADE; otherwise it indexes
					// aMAXLEVEL_AGAIN_REWARD_BY_GRADE.
					bool isAgainReward = !P3GameMgr.Instance.collectionMgr.IsReceivedMaxLevelReward(value4.tiCharacter.index);
					if (isAgainReward)
					{
						P3GameMgr.Instance.collectionMgr.MaxLevelRewardReceived(value4.tiCharacter.index, P3Constant.aMAXLEVEL_REWARD_BY_GRADE[(int)value4.tiCharacter.grade]);
					}
					else
					{
						P3GameMgr.Instance.collectionMgr.MaxLevelRewardReceived(value4.tiCharacter.index, P3Constant.aMAXLEVEL_AGAIN_REWARD_BY_GRADE[(int)value4.tiCharacter.grade]);
					}
					// Shows one message per rewarded hero, each closing through CloseMessage on
					// the message manager's object.
					_SMMgr.ShowHeroMaxLevelRewardMessage(value4, isAgainReward, _SMMgr.gameObject, "CloseMessage");
				}
			}
			else
			{
				UnknownError(Util.NSL("레벨업"));
			}
			break;
		}
		// The counter is lowered and the vibration plays before the result is checked.
		case 33:
		{
			ResDungeonFloorResult resDungeonFloorResult = P3ProtoBufSerializer.Deserialize<ResDungeonFloorResult>(stream);
			Debug.Log("RES_DUNGEON_FLOOR_RESULT result =[" + resDungeonFloorResult.result + "]");
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			P3GlobalBattleDatas.BattleEndVibrate();
			if (resDungeonFloorResult.result == ResDungeonFloorResult.ResultCode.OK)
			{
				P3GlobalBattleDatas._puzzlelogic.SetFloorResult(resDungeonFloorResult);
			}
			else if (resDungeonFloorResult.result == ResDungeonFloorResult.ResultCode.FLOOR_MISMATCH)
			{
				// FLOOR_MISMATCH returns to the main scene without the error dialog.
				NewBattleManager.Instance.GoToMainScene();
			}
			else
			{
				UnknownError(Util.NSL("보상"));
			}
			break;
		}
		// Only TABLE_ERROR is reported. The monster status and skill replies below behave the same
		// way.
		case 39:
		{
			ResDungeonMemberStatus resDungeonMemberStatus = P3ProtoBufSerializer.Deserialize<ResDungeonMemberStatus>(stream);
			Debug.Log("REQ_DUNGEON_MEMBER_STATUS result =[" + resDungeonMemberStatus.result + "]");
			if (resDungeonMemberStatus.result == ResDungeonMemberStatus.ResultCode.TABLE_ERROR)
			{
				UnknownError(Util.NSL("영웅 상태"));
			}
			break;
		}
		// TABLE_ERROR shows the error dialog, then immediately closes messages and returns to the
		// main scene through PacketError.
		case 40:
		{
			ResDungeonMonsterStatus resDungeonMonsterStatus = P3ProtoBufSerializer.Deserialize<ResDungeonMonsterStatus>(stream);
			if (resDungeonMonsterStatus.result == ResDungeonMonsterStatus.ResultCode.TABLE_ERROR)
			{
				UnknownError(Util.NSL("몬스터 상태"));
				PacketError();
			}
			break;
		}
		case 63:
		{
			ResUseSkill resUseSkill = P3ProtoBufSerializer.Deserialize<ResUseSkill>(stream);
			Debug.Log("RES_USE_SKILL result =[" + resUseSkill.result + "]");
			if (resUseSkill.result == ResUseSkill.ResultCode.TABLE_ERROR)
			{
				UnknownError(Util.NSL("스킬 사용"));
			}
			break;
		}
		case 77:
		{
			ResDungeonBattleGiveUp resDungeonBattleGiveUp = P3ProtoBufSerializer.Deserialize<ResDungeonBattleGiveUp>(stream);
			Debug.Log("RES_DUNGEON_BATTLE_GIVE_UP result =[" + resDungeonBattleGiveUp.result + "]");
			if (resDungeonBattleGiveUp.result == ResDungeonBattleGiveUp.ResultCode.OK)
			{
				// The give-up reply carries the gold gained and the new total, and both are handed
				// to DefeatGameOut.
				Debug.Log("RES_DUNGEON_BATTLE_GIVE_UP = gaingold(" + resDungeonBattleGiveUp.gainGold + ") currentgold (" + resDungeonBattleGiveUp.currentGold + ")");
				NewBattleManager.Instance.DefeatGameOut(resDungeonBattleGiveUp.gainGold, resDungeonBattleGiveUp.currentGold);
			}
			else
			{
				UnknownError(Util.NSL("포기 하기"));
			}
			break;
		}
		case 76:
		{
			ResDungeonBattlePause resDungeonBattlePause = P3ProtoBufSerializer.Deserialize<ResDungeonBattlePause>(stream);
			Debug.Log("RES_DUNGEON_BATTLE_PAUSE result =[" + resDungeonBattlePause.result + "]");
			if (resDungeonBattlePause.result == ResDungeonBattlePause.ResultCode.OK)
			{
				// A successful pause only logs the gold gained; no state changes.
				Debug.Log("RES_DUNGEON_BATTLE_PAUSE gainGold = " + resDungeonBattlePause.gainGold);
			}
			else
			{
				UnknownError(Util.NSL("일시 정지"));
			}
			break;
		}
		case 117:
		{
			ResChangeFormation resChangeFormation = P3ProtoBufSerializer.Deserialize<ResChangeFormation>(stream);
			Debug.Log("RES_CHANGE_FORMATION result =[" + resChangeFormation.result + "]");
			if (resChangeFormation.result == ResChangeFormation.ResultCode.OK)
			{
				Debug.Log($"RES_CHANGE_FORMATION: SN {resChangeFormation.hero_sn} / FORMATION {resChangeFormation.formation}");
			}
			else
			{
				UnknownError(Util.NSL("진형 변경"));
			}
			break;
		}
		case 151:
		{
			ResDungeonBattleStatus resDungeonBattleStatus = P3ProtoBufSerializer.Deserialize<ResDungeonBattleStatus>(stream);
			Debug.Log("RES_DUNGEON_BATTLE_STATUS");
			if (resDungeonBattleStatus.result == ResDungeonBattleStatus.ResultCode.OK)
			{
				// A successful status with is_hack_user shows a warning that closes through
				// CloseMessage, and the battle goes on.
				if (resDungeonBattleStatus.is_hack_user)
				{
					string empty7 = string.Empty;
					empty7 = Util.NSL("해킹이 의심됩니다.");
					_SMMgr.ShowMessage(Util.NSL("해킹감지"), empty7, base.gameObject, "CloseMessage");
				}
			}
			else
			{
				UnknownError(Util.NSL("해킹문제발생"));
			}
			break;
		}
		case 90:
		{
			ResPvPOut resPvPOut = P3ProtoBufSerializer.Deserialize<ResPvPOut>(stream);
			Debug.Log("RES_PVP_OUT result =[" + resPvPOut.result + "]");
			if (resPvPOut.result == ResPvPOut.ResultCode.OK)
			{
				NewBattleManager.Instance.ChangeMainSceneForPvP();
			}
			else
			{
				UnknownError(Util.NSL("PVP 나가기"));
			}
			break;
		}
		case 86:
		{
			ResPvPStart resPvPStart = P3ProtoBufSerializer.Deserialize<ResPvPStart>(stream);
			Debug.Log("RES_PVP_START result =[" + resPvPStart.result + "]");
			if (resPvPStart.result == ResPvPStart.ResultCode.OK)
			{
				// PvP start requests a fixed speed of 2.5 for the ARENA tower type, then places
				// the four random cursors.
				Instance.ReqDungeonBattleSpeed(2.5f, eTowerType.ARENA);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, resPvPStart.critical_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, resPvPStart.evade_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, resPvPStart.double_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, resPvPStart.skill_learn_start_pos);
				NewBattleManager.Instance.PvpScreenEffectStart();
				// BP is overwritten with the server's current value.
				P3GameMgr.Instance.UpdateBP(resPvPStart.current_bp);
			}
			else
			{
				UnknownError(Util.NSL("PVP 시작"));
			}
			break;
		}
		case 89:
		{
			ResPvPUseSkill resPvPUseSkill = P3ProtoBufSerializer.Deserialize<ResPvPUseSkill>(stream);
			Debug.Log("RES_PVP_USE_SKILL result =[" + resPvPUseSkill.result + "]");
			if (resPvPUseSkill.result != ResPvPUseSkill.ResultCode.OK)
			{
				UnknownError(Util.NSL("PVP 스킬 사용"));
			}
			break;
		}
		case 87:
		{
			ResPvPVSHeroStatus resPvPVSHeroStatus = P3ProtoBufSerializer.Deserialize<ResPvPVSHeroStatus>(stream);
			Debug.Log("RES_PVP_VS_HERO_STATUS result =[" + resPvPVSHeroStatus.result + "]");
			if (resPvPVSHeroStatus.result != ResPvPVSHeroStatus.ResultCode.OK)
			{
				UnknownError(Util.NSL("PVP 상대 상태"));
			}
			break;
		}
		case 88:
		{
			ResPvPMyHeroStatus resPvPMyHeroStatus = P3ProtoBufSerializer.Deserialize<ResPvPMyHeroStatus>(stream);
			Debug.Log("RES_PVP_MY_HERO_STATUS result =[" + resPvPMyHeroStatus.result + "]");
			if (resPvPMyHeroStatus.result != ResPvPMyHeroStatus.ResultCode.OK)
			{
				UnknownError(Util.NSL("PVP 영웅 상태"));
			}
			break;
		}
		case 84:
		{
			ResPvPResult resPvPResult = P3ProtoBufSerializer.Deserialize<ResPvPResult>(stream);
			Debug.Log("RES_PVP_RESULT result =[" + resPvPResult.result + "]");
			P3GlobalBattleDatas.BattleEndVibrate();
			if (resPvPResult.result == ResPvPResult.ResultCode.OK)
			{
				NewBattleManager.Instance.ResPvPResult(resPvPResult);
			}
			else
			{
				UnknownError(Util.NSL("PVP 종료"));
			}
			break;
		}
		// The timeout notice carries only a temp field, which is logged before the PvP battle is
		// stopped.
		case 139:
		{
			InformPvPTimeOut informPvPTimeOut = P3ProtoBufSerializer.Deserialize<InformPvPTimeOut>(stream);
			Debug.Log("INFORM_PVP_TIMEOUT result =[" + informPvPTimeOut.temp + "]");
			NewBattleManager.Instance.PvpBattleStop();
			break;
		}
		// The PvP status reply is read and then discarded.
		case 152:
		{
			P3ProtoBufSerializer.Deserialize<ResPvPBattleStatus>(stream);
			break;
		}
		// Rebuilds the enemy's user skill levels from scratch. Entries whose code or count is 0
		// are skipped, and codes not found in the lookup are logged and skipped.
		case 83:
		{
			ResPvPMatching resPvPMatching = P3ProtoBufSerializer.Deserialize<ResPvPMatching>(stream);
			Debug.Log("RES_PVP_MATCHING result =[" + resPvPMatching.result + "]");
			if (resPvPMatching.result == ResPvPMatching.ResultCode.OK)
			{
				Debug.Log("RES_PVP_MATCHING result ok");
				// BP is updated before the skill levels are rebuilt.
				P3GameMgr.Instance.UpdateBP(resPvPMatching.current_bp);
				P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.Clear();
				foreach (UserSkillInfo item in resPvPMatching.vs_user_skill)
				{
					if (item.code != 0 && item.count != 0)
					{
						if (!P3GameMgr.Instance.userSkillMgr.dicTIUserSkillByUserSkillID.ContainsKey(item.code))
						{
							Debug.LogError("@@@ P3UserSkillMgr.RES_PVP_MATCHING pvp UserSkillInfo. ID : " + item.code);
							continue;
						}
						// The level list is padded with zeros up to the table count + 1 entries,
						// so the skill's table index always fits. For example, with 10 user skill
						// rows and an empty list, 11 zeros are appended, making indexes 0 through
						// 10 valid.
						int count = P3TableMgr.Instance.GetCount(eTableType.UserSkill);
						int count2 = P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.Count;
						if (count2 < count + 1)
						{
							P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.AddRange(Enumerable.Repeat(0, count + 1 - count2));
						}
						P3TIUserSkill p3TIUserSkill = P3GameMgr.Instance.userSkillMgr.dicTIUserSkillByUserSkillID[item.code];
						if (p3TIUserSkill != null)
						{
							Debug.Log("tiUserSkill.index = " + p3TIUserSkill.index);
							Debug.Log("P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel count = " + P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.Count);
							Debug.Log("userSkillInfo.count = " + item.count);
							// Each enemy level is stored at the skill's table index, so skills not
							// in the reply stay at 0.
							P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel[p3TIUserSkill.index] = item.count;
						}
						else
						{
							Debug.LogError("userSkillInfo error code =  " + item.code);
							Debug.LogError("userSkillInfo error count =  " + item.count);
						}
					}
				}
				// The enemy skill data is rebuilt from the new levels before the matching info is
				// stored and PvP restarts.
				NewBattleManager.Instance.m_EnemyUserSkill.MakeUserSkillData(false);
				P3GameMgr.Instance.pvpMgr.NProc_SetMatchingInfo(resPvPMatching);
				NewBattleManager.Instance.RestartPVP();
				break;
			}
			// A failure shows a matching-failure dialog. ERROR and TABLE_ERROR pick a detail text,
			// and other codes leave it empty.
			string empty8 = string.Empty;
			switch (resPvPMatching.result)
			{
			case ResPvPMatching.ResultCode.ERROR:
				empty8 = Util.NSL("알려지지 않은 문제가 발생했습니다.");
				break;
			case ResPvPMatching.ResultCode.TABLE_ERROR:
				empty8 = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
				break;
			}
			_SMMgr.ShowMessage(Util.NSL("PVP 대전 상대 찾기 실패"), empty8, base.gameObject, "OnClicked_PVPMatchingCancel");
			break;
		}
		// On success, the reply is wrapped in ClientResSuperBossIn and passed to RecvSuperBossIn,
		// which lowers the counter and builds the super boss monsters.
		case 94:
		{
			ResSuperBossIn resSuperBossIn = P3ProtoBufSerializer.Deserialize<ResSuperBossIn>(stream);
			Debug.Log("RES_SUPER_BOSS_IN result =[" + resSuperBossIn.result + "]");
			if (resSuperBossIn.result == ResSuperBossIn.ResultCode.OK)
			{
				ClientResSuperBossIn clientResSuperBossIn = new ClientResSuperBossIn();
				clientResSuperBossIn.Packet = resSuperBossIn;
				RecvSuperBossIn(clientResSuperBossIn);
			}
			else
			{
				UnknownError(Util.NSL("토끼단 본거지 입장"));
			}
			break;
		}
		case 95:
		{
			ResSuperBossBattleStart resSuperBossBattleStart = P3ProtoBufSerializer.Deserialize<ResSuperBossBattleStart>(stream);
			Debug.Log("RES_SUPER_BOSS_BATTLE_START result =[" + resSuperBossBattleStart.result + "]");
			if (resSuperBossBattleStart.result == ResSuperBossBattleStart.ResultCode.OK)
			{
				// Requests the player's current battle speed for the SUPER_BOSS tower type.
				Instance.ReqDungeonBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle(), eTowerType.SUPER_BOSS);
				// A mismatch between the local boss index and the reply's table_index is only
				// logged.
				if (P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex != resSuperBossBattleStart.table_index)
				{
					Debug.LogError("@@@ ResSuperBossBattleStart. P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex != res.table_index");
				}
				// The key total and jewel total are overwritten only when the reply says some were
				// spent.
				if (resSuperBossBattleStart.spend_boss_key > 0)
				{
					P3GameMgr.Instance.iSuperBossSummonKey = resSuperBossBattleStart.current_boss_key;
				}
				if (resSuperBossBattleStart.spend_cash > 0)
				{
					P3GameMgr.Instance.UpdateJewel(resSuperBossBattleStart.current_cash);
				}
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, resSuperBossBattleStart.critical_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, resSuperBossBattleStart.evade_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, resSuperBossBattleStart.double_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, resSuperBossBattleStart.skill_learn_start_pos);
				NewBattleManager.Instance.WantedIntro();
			}
			else
			{
				UnknownError(Util.NSL("토끼단 전투 시작"));
			}
			break;
		}
		// Gathers analytics before passing the result on: the turbo mode value, the number of
		// living characters, and per-type counts of reward items.
		case 96:
		{
			ResSuperBossBattleResult resSuperBossBattleResult = P3ProtoBufSerializer.Deserialize<ResSuperBossBattleResult>(stream);
			Debug.Log("RES_SUPER_BOSS_BATTLE_RESULT result =[" + resSuperBossBattleResult.result + "]");
			P3GlobalBattleDatas.BattleEndVibrate();
			if (resSuperBossBattleResult.result == ResSuperBossBattleResult.ResultCode.OK)
			{
				// Turbo mode 3 is reported as 4; any other mode value passes unchanged.
				int num19 = (int)P3GlobalDatas.GetBattleTurboMode();
				if (num19 == 3)
				{
					num19 = 4;
				}
				int alive_hero = 0;
				foreach (NewBattleBase liveChar in NewBattleManager.Instance.m_CharsLiveList)
				{
					// A character at exactly 1 HP is not counted as alive.
					if (liveChar.hp > 1f)
					{
						alive_hero++;
					}
				}
				int item_registration_relic_cnt = 0;
				int item_commentary_relic_cnt = 0;
				int item_history_relic_cnt = 0;
				int item_tools_relic_cnt = 0;
				int item_book_relic_cnt = 0;
				int item_letter_relic_cnt = 0;
				// Each of the six item_type values has its own counter. Null entries and items of
				// any other type are not counted.
				if (resSuperBossBattleResult.reward_item.Count > 0)
				{
					foreach (dralelor.Item item2 in resSuperBossBattleResult.reward_item)
					{
						if (item2 != null)
						{
							P3Item p3Item = new P3Item();
							p3Item.Set(item2);
							if (p3Item.tiItem.item_type == 310)
							{
								item_registration_relic_cnt++;
								continue;
							}
							if (p3Item.tiItem.item_type == 311)
							{
								item_commentary_relic_cnt++;
								continue;
							}
							if (p3Item.tiItem.item_type == 312)
							{
								item_history_relic_cnt++;
								continue;
							}
							if (p3Item.tiItem.item_type == 313)
							{
								item_tools_relic_cnt++;
								continue;
							}
							if (p3Item.tiItem.item_type == 314)
							{
								item_book_relic_cnt++;
								continue;
							}
							if (p3Item.tiItem.item_type == 315)
							{
								item_letter_relic_cnt++;
							}
						}
					}
				}
				// The second argument and the registration-relic slot are passed as fixed zeros.
				P3FlurryAnalytics.Instance.Supermon((int)P3GameMgr.Instance.account.userLevel, 0, Convert.ToInt32(resSuperBossBattleResult.is_win), resSuperBossBattleResult.clear_time, Convert.ToInt32(SystemSettingMgr.bAutoSkill), num19, alive_hero, 0, item_commentary_relic_cnt, item_history_relic_cnt, item_tools_relic_cnt, item_book_relic_cnt, item_letter_relic_cnt);
				ClientResSuperBossBattleResult clientResSuperBossBattleResult = new ClientResSuperBossBattleResult();
				clientResSuperBossBattleResult.Packet = resSuperBossBattleResult;
				RecvSuperBossBattleResult(clientResSuperBossBattleResult);
			}
			else
			{
				UnknownError(Util.NSL("토끼단 전투 결과"));
			}
			break;
		}
		case 153:
		{
			ResSuperBossBattleStatus resSuperBossBattleStatus = P3ProtoBufSerializer.Deserialize<ResSuperBossBattleStatus>(stream);
			Debug.Log("RES_SUPER_BOSS_BATTLE_STATUS");
			if (resSuperBossBattleStatus.result == ResSuperBossBattleStatus.ResultCode.OK)
			{
				if (resSuperBossBattleStatus.is_hack_user)
				{
					string empty9 = string.Empty;
					empty9 = Util.NSL("해킹이 의심됩니다.");
					_SMMgr.ShowMessage(Util.NSL("해킹감지"), empty9, base.gameObject, "CloseMessage");
				}
			}
			else
			{
				UnknownError(Util.NSL("해킹문제발생"));
			}
			break;
		}
		case 97:
		{
			ResSuperBossMonsterStatus resSuperBossMonsterStatus = P3ProtoBufSerializer.Deserialize<ResSuperBossMonsterStatus>(stream);
			Debug.Log("RES_SUPER_BOSS_MONSTER_STATUS result =[" + resSuperBossMonsterStatus.result + "]");
			if (resSuperBossMonsterStatus.result != ResSuperBossMonsterStatus.ResultCode.OK)
			{
				UnknownError(Util.NSL("토끼단 상태"));
			}
			break;
		}
		case 98:
		{
			ResSuperBossMemberStatus resSuperBossMemberStatus = P3ProtoBufSerializer.Deserialize<ResSuperBossMemberStatus>(stream);
			Debug.Log("RES_SUPER_BOSS_MEMBER_STATUS result =[" + resSuperBossMemberStatus.result + "]");
			if (resSuperBossMemberStatus.result != ResSuperBossMemberStatus.ResultCode.OK)
			{
				UnknownError(Util.NSL("토끼단 멤버"));
			}
			break;
		}
		case 99:
		{
			ResSuperBossUseSkill resSuperBossUseSkill = P3ProtoBufSerializer.Deserialize<ResSuperBossUseSkill>(stream);
			Debug.Log("RES_SUPER_BOSS_USE_SKILL result =[" + resSuperBossUseSkill.result + "]");
			if (resSuperBossUseSkill.result != ResSuperBossUseSkill.ResultCode.OK)
			{
				UnknownError(Util.NSL("토끼단 스킬 사용"));
			}
			break;
		}
		// is_retry is cleared before reloading the super boss scene, so the next exit goes to the
		// main scene unless the flag is set again.
		case 100:
		{
			ResSuperBossOut resSuperBossOut = P3ProtoBufSerializer.Deserialize<ResSuperBossOut>(stream);
			Debug.Log("RES_SUPER_BOSS_OUT result =[" + resSuperBossOut.result + "]");
			if (resSuperBossOut.result == ResSuperBossOut.ResultCode.OK)
			{
				if (P3GlobalBattleDatas._superbossbase.is_retry)
				{
					P3GlobalBattleDatas._superbossbase.is_retry = false;
					NewBattleManager.Instance.GoToSuperBossScene();
				}
				else
				{
					NewBattleManager.Instance.ChangeMainScene();
				}
			}
			else
			{
				UnknownError(Util.NSL("토끼단 나가기"));
			}
			break;
		}
		case 114:
		{
			ResChangeAssistHero resChangeAssistHero = P3ProtoBufSerializer.Deserialize<ResChangeAssistHero>(stream);
			Debug.Log("RES_CHANGE_ASSIST_HERO result =[" + resChangeAssistHero.result + "]");
			if (resChangeAssistHero.result == ResChangeAssistHero.ResultCode.OK)
			{
				NewBattleManager.Instance.UseFriendForServer(resChangeAssistHero);
			}
			else
			{
				UnknownError(Util.NSL("친구 소환"));
			}
			break;
		}
		// Regular giant boss entry follows the event version: phase, random table, monsters, then
		// the battle start request and InvokeSetStart.
		case 167:
		{
			ResGiantBossIn resGiantBossIn = P3ProtoBufSerializer.Deserialize<ResGiantBossIn>(stream);
			Debug.Log("RES_GIANT_BOSS_IN result =[" + resGiantBossIn.result + "]");
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			if (resGiantBossIn.result == ResGiantBossIn.ResultCode.OK)
			{
				P3GameMgr.Instance.gaintBossMgr.SetPhaseForServer((int)resGiantBossIn.phase);
				P3GlobalDatas.InitServerCriticalMgr();
				P3GlobalDatas.cServerRandomMgr.InitData(resGiantBossIn.critical_table);
				NewBattleManager.Instance.CreateGiantMonsterList(resGiantBossIn.monster);
				Instance.ReqGiantBossBattleStart();
				NewBattleManager.Instance.InvokeSetStart();
			}
			else
			{
				UnknownError(Util.NSL("자이언트 보스전 입장"));
			}
			break;
		}
		case 171:
		{
			ResGiantBossBattleInfo resGiantBossBattleInfo = P3ProtoBufSerializer.Deserialize<ResGiantBossBattleInfo>(stream);
			Debug.Log("RES_GIANT_BOSS_IN result =[" + resGiantBossBattleInfo.result + "]");
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			if (resGiantBossBattleInfo.result == ResGiantBossBattleInfo.ResultCode.OK)
			{
				P3GameMgr.Instance.gaintBossMgr.SetPhaseForServer((int)resGiantBossBattleInfo.phase);
				NewBattleManager.Instance.CreateGiantMonsterList(resGiantBossBattleInfo.monster);
				if (P3GameMgr.Instance.gaintBossMgr.IsGiantBoss())
				{
					NewBattleManager.Instance.m_uiGiantBossHp.InitHpData();
				}
				NewBattleManager.Instance.InvokeSeSetStartForWaveAndGaint();
			}
			else
			{
				UnknownError(Util.NSL("자이언트 보스전 입장"));
			}
			break;
		}
		// Requests the player's battle speed for the GIANTBOSS tower type and places the four
		// random cursors.
		case 168:
		{
			ResGiantBossBattleStart resGiantBossBattleStart = P3ProtoBufSerializer.Deserialize<ResGiantBossBattleStart>(stream);
			Debug.Log("RES_GIANT_BOSS_BATTLE_START result =[" + resGiantBossBattleStart.result + "]");
			if (resGiantBossBattleStart.result == ResGiantBossBattleStart.ResultCode.OK)
			{
				P3GameMgr.Instance.gaintBossMgr.SetPhaseForServer((int)resGiantBossBattleStart.phase);
				Instance.ReqDungeonBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle(), eTowerType.GIANTBOSS);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, resGiantBossBattleStart.critical_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, resGiantBossBattleStart.evade_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, resGiantBossBattleStart.double_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, resGiantBossBattleStart.skill_learn_start_pos);
			}
			else
			{
				UnknownError(Util.NSL("자이언트 보스전 시작"));
			}
			break;
		}
		case 170:
		{
			ResGiantBossBattleStatus resGiantBossBattleStatus = P3ProtoBufSerializer.Deserialize<ResGiantBossBattleStatus>(stream);
			Debug.Log("RES_GIANT_BOSS_BATTLE_STATUS result =[" + resGiantBossBattleStatus.result + "]");
			if (resGiantBossBattleStatus.result == ResGiantBossBattleStatus.ResultCode.OK)
			{
				if (resGiantBossBattleStatus.is_hack_user)
				{
					string empty3 = string.Empty;
					empty3 = Util.NSL("해킹이 의심됩니다.");
					_SMMgr.ShowMessage(Util.NSL("해킹감지"), empty3, base.gameObject, "CloseMessage");
				}
			}
			else
			{
				UnknownError(Util.NSL("해킹문제발생"));
			}
			break;
		}
		// Same three-way choice as the event giant boss result, without resetting the saved part
		// HP. Zero HP or a loss shows the result, and a win with HP left requests the next battle
		// info.
		case 169:
		{
			ResGiantBossBattleResult resGiantBossBattleResult = P3ProtoBufSerializer.Deserialize<ResGiantBossBattleResult>(stream);
			Debug.Log("RES_GIANT_BOSS_BATTLE_RESULT result =[" + resGiantBossBattleResult.result + "]");
			PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
			if (resGiantBossBattleResult.result == ResGiantBossBattleResult.ResultCode.OK)
			{
				if ((float)P3GameMgr.Instance.gaintBossMgr.CurrentGiantBossHP == 0f)
				{
					P3GlobalBattleDatas.BattleEndVibrate();
					RecvGiantBattleResult(resGiantBossBattleResult);
				}
				else if (!resGiantBossBattleResult.is_win)
				{
					P3GlobalBattleDatas.BattleEndVibrate();
					RecvGiantBattleResult(resGiantBossBattleResult);
				}
				else
				{
					Instance.ReqGiantBossBattleInfo();
				}
				// The phase from the reply is applied after whichever path ran.
				P3GameMgr.Instance.gaintBossMgr.SetPhaseForServer((int)resGiantBossBattleResult.phase);
			}
			else
			{
				UnknownError(Util.NSL("자이언트보스 전투 결과"));
			}
			break;
		}
		// Builds the next wave and starts it. ReqAbyssDungeonBattleInfo is sent after a won wave
		// that did not end the run.
		case 175:
		{
			ResAbyssDungeonBattleInfo resAbyssDungeonBattleInfo = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonBattleInfo>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_BATTLE_INFO result =[" + resAbyssDungeonBattleInfo.result + "]");
			if (resAbyssDungeonBattleInfo.result == ResAbyssDungeonBattleInfo.ResultCode.OK)
			{
				NewBattleManager.Instance.CreateWaveMonsterList(resAbyssDungeonBattleInfo.monster);
				NewBattleManager.Instance.InvokeSeSetStartForWaveAndGaint();
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 정보"));
			}
			break;
		}
		// Sets the battle speed and the random cursors. Like the other start replies, it does not
		// start the battle itself.
		case 176:
		{
			ResAbyssDungeonBattleStart resAbyssDungeonBattleStart = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonBattleStart>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_BATTLE_START result =[" + resAbyssDungeonBattleStart.result + "]");
			if (resAbyssDungeonBattleStart.result == ResAbyssDungeonBattleStart.ResultCode.OK)
			{
				Instance.ReqDungeonBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle(), eTowerType.ABYSS);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, resAbyssDungeonBattleStart.critical_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, resAbyssDungeonBattleStart.evade_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, resAbyssDungeonBattleStart.double_start_pos);
				P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, resAbyssDungeonBattleStart.skill_learn_start_pos);
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 시작"));
			}
			break;
		}
		case 179:
		{
			ResAbyssDungeonBattleStatus resAbyssDungeonBattleStatus = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonBattleStatus>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_BATTLE_STATUS result =[" + resAbyssDungeonBattleStatus.result + "]");
			if (resAbyssDungeonBattleStatus.result == ResAbyssDungeonBattleStatus.ResultCode.OK)
			{
				if (resAbyssDungeonBattleStatus.is_hack_user)
				{
					string empty = string.Empty;
					empty = Util.NSL("해킹이 의심됩니다.");
					_SMMgr.ShowMessage(Util.NSL("해킹감지"), empty, base.gameObject, "CloseMessage");
				}
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 정보"));
			}
			break;
		}
		// Applies the give-up to the wave manager and opens the wave reward view if its manager
		// exists.
		case 181:
		{
			ResAbyssDungeonGiveUp resAbyssDungeonGiveUp = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonGiveUp>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_GIVE_UP result =[" + resAbyssDungeonGiveUp.result + "]");
			if (resAbyssDungeonGiveUp.result == ResAbyssDungeonGiveUp.ResultCode.OK)
			{
				P3GameMgr.Instance.waveDungeonMgr.ResAbyssDungeonGiveUp(resAbyssDungeonGiveUp);
				if (NewBattleManager.Instance.rewardItemMgrForWave != null)
				{
					NewBattleManager.Instance.rewardItemMgrForWave.OnWaveReward(NewBattleManager.Instance.rewardItemMgrForWave.gameObject);
				}
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 포기"));
			}
			break;
		}
		// Loads the random table and the wave monsters, requests the battle start, then starts the
		// battle.
		case 174:
		{
			ResAbyssDungeonIn resAbyssDungeonIn = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonIn>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_IN result =[" + resAbyssDungeonIn.result + "]");
			if (resAbyssDungeonIn.result == ResAbyssDungeonIn.ResultCode.OK)
			{
				P3GlobalDatas.InitServerCriticalMgr();
				P3GlobalDatas.cServerRandomMgr.InitData(resAbyssDungeonIn.critical_table);
				NewBattleManager.Instance.CreateWaveMonsterList(resAbyssDungeonIn.monster);
				Instance.ReqAbyssDungeonBattleStart();
				NewBattleManager.Instance.InvokeSetStart();
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 입장"));
			}
			break;
		}
		case 177:
		{
			ResAbyssDungeonBattleEnd resAbyssDungeonBattleEnd = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonBattleEnd>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_BATTLE_END result =[" + resAbyssDungeonBattleEnd.result + "]");
			if (resAbyssDungeonBattleEnd.result == ResAbyssDungeonBattleEnd.ResultCode.OK)
			{
				// A win continues with the next wave's info unless the wave manager reports the
				// run is over. A loss or a finished run requests the final result.
				if (resAbyssDungeonBattleEnd.is_win)
				{
					if (P3GameMgr.Instance.waveDungeonMgr.IsWaveBattleEnd)
					{
						Instance.ReqAbyssDungeonResult();
					}
					else
					{
						Instance.ReqAbyssDungeonBattleInfo();
					}
				}
				else
				{
					Instance.ReqAbyssDungeonResult();
				}
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 끝"));
			}
			break;
		}
		// Vibrates whatever the result. On success, the wave manager stores the result and the
		// reward view opens if it exists.
		case 178:
		{
			ResAbyssDungeonResult resAbyssDungeonResult = P3ProtoBufSerializer.Deserialize<ResAbyssDungeonResult>(stream);
			Debug.Log("RES_ABYSS_DUNGEON_BATTLE_END result =[" + resAbyssDungeonResult.result + "]");
			P3GlobalBattleDatas.BattleEndVibrate();
			if (resAbyssDungeonResult.result == ResAbyssDungeonResult.ResultCode.OK)
			{
				P3GameMgr.Instance.waveDungeonMgr.ResABYSSDungeonResult(resAbyssDungeonResult);
				if (NewBattleManager.Instance.rewardItemMgrForWave != null)
				{
					NewBattleManager.Instance.rewardItemMgrForWave.OnWaveReward(NewBattleManager.Instance.rewardItemMgrForWave.gameObject);
				}
			}
			else
			{
				UnknownError(Util.NSL("웨이브 전투 종료"));
			}
			break;
		}
		// Any other protocol code is treated as a failure and tears the battle down through
		// UnknownError.
		default:
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[2] + "]");
			UnknownError("Unknown Protocol");
			break;
		}
	}

	/// <summary>
	/// Reached from the ResDungeonFloorInNew and ResEventDungeonIn cases in RecvEvent.
	/// </summary>
	public void RecvDungeonFloorInNew(ClientResDungeonFloorInNew res)
	{
		Debug.Log("ClientResDungeonFloorInNew result =[" + res.result + "]");
		// Forwards to BattleNetworkLogic only while battle packets are not yet being sent and the
		// game is online.
		if (!P3GlobalDatas.IsSendBattlePacket && IsConnectOnline())
		{
			_networkLogic.ResDungeonFloorInNew(res);
		}
	}

	/// <summary>
	/// Passes a successful floor entry to the puzzle logic when a puzzle controller exists. The
	/// failure dialog appears only when bUseServer is false.
	/// </summary>
	public void RecvDungeonFloorIn(ClientResDungeonFloorIn res)
	{
		Debug.Log("RecvDungeonFloorIn result =[" + res.result + "]");
		if (res.result == ResDungeonFloorIn.ResultCode.OK)
		{
			if (P3GlobalBattleDatas._puzzleController != null)
			{
				P3GlobalBattleDatas._puzzlelogic.ResDungeonFloorIn(res);
			}
		}
		else if (P3GlobalBattleDatas._puzzleController != null && !P3GlobalDatas.bUseServer)
		{
			UnknownError(Util.NSL("던전 입장: DP 부족"));
		}
	}

	/// <summary>
	/// Lowers the counter before the null check, so it drops even without a puzzle controller.
	/// </summary>
	public void RecvInformDungeonFloorInData(ClientInformDungeonFloorInData res)
	{
		Debug.Log("InformDungeonFloorInData receive OK");
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		if (P3GlobalBattleDatas._puzzleController != null)
		{
			P3GlobalBattleDatas._puzzlelogic.InformDungeonFloorInData(res);
		}
	}

	/// <summary>
	/// Same steps as RecvDungeonBattleStart, for the client event type.
	/// </summary>
	public void RecvEventDungeonBattleStart(ClientResEventDungeonBattleStart res)
	{
		Debug.Log("ClientResEventDungeonBattleStart result =[" + res.result + "]");
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		if (res.result == ResEventDungeonBattleStart.ResultCode.OK)
		{
			if (P3GlobalBattleDatas._puzzleController != null)
			{
				P3GlobalBattleDatas._puzzlelogic.ResDungeonBattleStart(res);
			}
		}
		else if (P3GlobalBattleDatas._puzzleController != null && !P3GlobalDatas.bUseServer)
		{
			UnknownError(Util.NSL("전투 시작"));
		}
	}

	/// <summary>
	/// Lowers the counter unconditionally, then hands a successful start to the puzzle logic. In
	/// server mode RecvEvent calls this only after success, so the failure branch is reached only
	/// with bUseServer false.
	/// </summary>
	public void RecvDungeonBattleStart(ClientResDungeonBattleStart res)
	{
		Debug.Log("RecvDungeonBattleStart result =[" + res.result + "]");
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		if (res.result == ResDungeonBattleStart.ResultCode.OK)
		{
			if (P3GlobalBattleDatas._puzzleController != null)
			{
				P3GlobalBattleDatas._puzzlelogic.ResDungeonBattleStart(res);
			}
		}
		else if (P3GlobalBattleDatas._puzzleController != null && !P3GlobalDatas.bUseServer)
		{
			UnknownError(Util.NSL("전투 시작"));
		}
	}

	/// <summary>
	/// Builds giant monsters from a result shaped like a super boss entry. It does not touch the
	/// networking counter.
	/// </summary>
	public void RecvGiantBossIn(ClientResSuperBossIn res)
	{
		Debug.Log("RecvGiantBossIn result =[" + res.result + "]");
		if (res.result == ResSuperBossIn.ResultCode.OK)
		{
			NewBattleManager.Instance.CreateGiantMonsterList(res);
		}
	}

	/// <summary>
	/// In server mode, only successful replies arrive here from RecvEvent.
	/// </summary>
	public void RecvSuperBossIn(ClientResSuperBossIn res)
	{
		Debug.Log("RecvSuperBossIn result =[" + res.result + "]");
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		if (res.result == ResSuperBossIn.ResultCode.OK)
		{
			NewBattleManager.Instance.CreateSuperMonsterList(res);
		}
		else if (!P3GlobalDatas.bUseServer)
		{
			UnknownError(Util.NSL("전투 시작"));
		}
	}

	/// <summary>
	/// Turns an event giant boss result into rewards. The shared gain item manager is reset and
	/// filled with gold, opened box rewards and experience. The global account state is overwritten
	/// from the reply before NewBattleManager shows the result.
	/// </summary>
	public void RecvEventGiantBattleResult(ResEventDungeonGiantBossBattleResult res)
	{
		Debug.Log("RecvEventGiantBattleResult result Win:" + res.result);
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		// Any non-zero result code returns early; the dialog appears only when offline.
		if (res.result != 0)
		{
			if (!P3GlobalDatas.bUseServer)
			{
				UnknownError(Util.NSL("전투 시작"));
			}
			return;
		}
		// The gain item manager belongs to the shared super boss base, so the reset at the next
		// line clears whatever an earlier battle left there.
		GainItems gain_item_mgr = P3GlobalBattleDatas._superBossBase.gain_item_mgr;
		gain_item_mgr.ResetItem();
		gain_item_mgr.AddGainGold(res.gainGold);
		foreach (TreasureBoxReward item in res.treasureBoxReward)
		{
			foreach (dralelor.Reward item2 in item.reward)
			{
				// Rewards of type 0 are skipped. Materials and elements map the item index to
				// their type, enchant stones map it to a grade, and every other type keeps the raw
				// index.
				if (item2.type != 0)
				{
					P3BattleBoxReward p3BattleBoxReward = new P3BattleBoxReward();
					p3BattleBoxReward.iBoxType = (int)item.box_type;
					p3BattleBoxReward.battleRewardType = (eBattleRewardType)item2.type;
					p3BattleBoxReward.bOpened = true;
					if (p3BattleBoxReward.battleRewardType == eBattleRewardType.Material)
					{
						p3BattleBoxReward.iSubType = (int)Util.GetMaterialTypeByItemIndex(item2.index);
					}
					else if (p3BattleBoxReward.battleRewardType == eBattleRewardType.Element)
					{
						p3BattleBoxReward.iSubType = (int)Util.GetElementTypeByItemIndex(item2.index);
					}
					else if (p3BattleBoxReward.battleRewardType == eBattleRewardType.HeroEnchantStone)
					{
						p3BattleBoxReward.iSubType = Util.GetHeroEnchantStoneGradeByItemIndex(item2.index);
					}
					else
					{
						p3BattleBoxReward.iSubType = item2.index;
					}
					p3BattleBoxReward.iCount = item2.count;
					gain_item_mgr.listBox.Add(p3BattleBoxReward);
				}
			}
		}
		// The pre-reward level, experience and level-up requirement are backed up only when
		// experience was gained.
		if (res.gainUserExp > 0)
		{
			gain_item_mgr.iBackupUserLevel = (int)P3GameMgr.Instance.account.userLevel;
			gain_item_mgr.iBackupUserExp = (int)P3GameMgr.Instance.account.userExp;
			gain_item_mgr.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
		}
		gain_item_mgr.user_exp = res.gainUserExp;
		// Gold is replaced with the server's current total rather than increased by gainGold.
		if (res.gainGold > 0)
		{
			P3GameMgr.Instance.UpdateGold(res.currentGold);
			Debug.Log($"BattltSimulationResult. gainGold {res.gainGold} {res.currentGold}");
		}
		// Indexes 1 through 6 are read, so a non-empty list needs at least 7 entries, and index 0
		// is never read or written. Quest progress is updated only for element counts that
		// changed.
		if (res.currentElement.Count > 0)
		{
			for (int i = 1; i < 7; i++)
			{
				bool flag = (int)P3GameMgr.Instance.aElements[i] != res.currentElement[i];
				P3GameMgr.Instance.aElements[i] = res.currentElement[i];
				if (flag)
				{
					Debug.Log($"BattltSimulationResult. aElements {i} {res.currentElement[i]}");
					P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByElementType((eElement)i), P3GameMgr.Instance.aElements[i]);
				}
			}
		}
		// Same range rule as the elements: slots 1 through 6, so at least 7 entries are needed
		// when the list is not empty.
		if (res.current_enchant_stone.Count > 0)
		{
			for (int j = 1; j <= 6; j++)
			{
				bool flag2 = (int)P3GameMgr.Instance.aHeroEnchantStones[j] != res.current_enchant_stone[j];
				P3GameMgr.Instance.aHeroEnchantStones[j] = res.current_enchant_stone[j];
				if (flag2)
				{
					Debug.Log($"BattltSimulationResult. aHeroEnchantStones {j} {res.current_enchant_stone[j]}");
				}
			}
		}
		if (res.reward_hero.Count > 0)
		{
			foreach (dralelor.Hero item3 in res.reward_hero)
			{
				if (item3 != null)
				{
					// Null heroes are skipped. Each reward hero is applied in reward mode.
					P3GameMgr.Instance.NProc_Character(item3, bRewardMode: true);
				}
			}
		}
		gain_item_mgr.iPostHeroCount = res.post_hero_count;
		// Every reward item is added to the inventory, with no null check, unlike the hero loop.
		foreach (dralelor.Item item4 in res.reward_item)
		{
			P3Item p3Item = new P3Item();
			p3Item.Set(item4);
			P3GameMgr.Instance.invenMgr.AddItem(p3Item);
		}
		// Shows the result with the filled gain item manager.
		NewBattleManager.Instance.ProcEventGiantBossResult(res.is_win, gain_item_mgr);
	}

	/// <summary>
	/// Lowers the counter, then resolves the giant boss result through NewBattleManager. In server
	/// mode RecvEvent calls it only after success.
	/// </summary>
	public void RecvGiantBattleResult(ResGiantBossBattleResult res)
	{
		Debug.Log("RecvGiantBattleResult result Win:" + res.result);
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		if (res.result == ResGiantBossBattleResult.ResultCode.OK)
		{
			NewBattleManager.Instance.ProcGiantBossResult(res.is_win);
		}
		else if (!P3GlobalDatas.bUseServer)
		{
			UnknownError(Util.NSL("전투 시작"));
		}
	}

	/// <summary>
	/// In server mode, RecvEvent calls this only after success and after the analytics have been
	/// recorded.
	/// </summary>
	public void RecvSuperBossBattleResult(ClientResSuperBossBattleResult res)
	{
		Debug.Log($"RecvSuperBossBattleResult result =[{res.result}] Win:{res.is_win}");
		PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
		if (res.result == ResSuperBossBattleResult.ResultCode.OK)
		{
			NewBattleManager.Instance.ProcSuperBossResult(res.is_win, res);
		}
		else if (!P3GlobalDatas.bUseServer)
		{
			UnknownError(Util.NSL("전투 시작"));
		}
	}

	/// <summary>
	/// The common failure path. It resets the networking counter instead of lowering it,
	/// disconnects the battle and the chat, shows a dialog that closes through PacketError, and
	/// records a failed test log entry.
	/// </summary>
	public void UnknownError(string str)
	{
		PanelBorderMgr.Instance.ResetNetworkingEventCount();
		NewBattleManager.Instance.BattleDisconnect();
		PhotonChat.Instance.DisConnect();
		string Detail = string.Empty;
		Detail = Util.NSL("알려지지 않은 문제가 발생했습니다.");
		// The dialog title embeds str, which callers set to the name of the failed operation or an
		// error text chosen from the result code. When the code matched no case, str is empty.
		_SMMgr.ShowMessage(Util.NSL("네트워크 : (" + str + ") 요청 실패"), Detail, base.gameObject, "PacketError");
		NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_ETC_MESSAGE, "SERVER UnknownError", str);
		NewBattleManager.Instance.TestLogResult(bSuccess: false);
	}
}
