/*
 * Collects statistics for one battle test session and writes them to text files as a readable
 * report. Callers reset the counters with Init, feed events through SetLog while the battle runs,
 * then call TestResult to build one tab-separated row and append it to a file named Log plus the
 * user ID, once per Init. Hero data lives in five fixed slots that several handlers share and look
 * up by serial number. Client and server cursor messages are kept apart and written to their own
 * files by MakeBattleLog.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class BattleTestLogMgr {

	/// <summary>
	/// Each value picks one branch in SetLog, which decides how param1 to param3 are cast;
	/// LOG_CHANGE_FRIEND is accepted but records nothing.
	/// </summary>
	public enum TestLogType
	{
		LOG_CLEAR_TIME,
		LOG_BATTLE_TIME,
		LOG_SET_HERO,
		LOG_CHANGE_FRIEND,
		LOG_HERO_LV,
		LOG_USER_LV,
		LOG_DEATH,
		LOG_FOOT_PRINT,
		LOG_FOOT_LEAK,
		LOG_POWER,
		LOG_HP,
		LOG_START_BATTLE,
		LOG_WIN,
		LOG_LOSE,
		LOG_REWARD,
		LOG_TOTAL_DAMAGE,
		LOG_USE_ASSIST,
		LOG_ETC_MESSAGE,
		LOG_ETC_Client_CRICURSOR,
		LOG_ETC_Server_CIRCURSOR,
	};

	/// <summary>
	/// Gates every DebugMsg call; when false, only the battle line in TestResult and the save
	/// banner reach the Unity console.
	/// </summary>
	bool is_debug_msg;
	/// <summary>
	/// Set by the one-argument SaveTestLog and cleared by Init, so the result row is written at
	/// most once per session.
	/// </summary>
	bool is_saved;

	int user_lv;
	int battle_count;
	int battle_win;
	int battle_defeat;
	int total_damage;
	int get_power_up_count;
	int get_power_down_count;
	int hp_count;
	int foot_print_power_down;
	/// <summary>
	/// Holds the value passed with LOG_FOOT_PRINT, but TestResult overwrites it from the puzzle
	/// move counter in dungeon scenes.
	/// </summary>
	int last_foot_print;
	bool use_assist;

	/// <summary>
	/// Slot i mirrors NewBattleManager.Instance.arrayBattleBaseChars[i]; every loop over it assumes
	/// exactly five entries and a prior Init.
	/// </summary>
	TestLogHero[] test_log_char_list;
	List<string> reward_list = new List<string>();
	List<TestLogEtc> etc_lists = new List<TestLogEtc>();

	/// <summary>
	/// Init does not clear these, so MakeBattleLog writes every cursor message gathered since the
	/// object was built.
	/// </summary>
	List<String> clientcricursor_list = new List<String>();
	List<String> servercricursor_list = new List<String>();

	float battle_time;
	float clear_time;

	public BattleTestLogMgr()
	{
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Resets counters, times and the reward and misc lists for a new session; existing hero slots
	/// are kept until SetStartHero overwrites them.
	/// </summary>
	public void Init()
	{

		// The slot array is allocated only once, so calling a hero handler or TestResult before
		// the first Init throws NullReferenceException.
		if (test_log_char_list == null) {
						test_log_char_list = new TestLogHero[5];
				}

		is_saved = false;
		battle_count = 0;
		battle_win = 0;
		battle_defeat = 0;
		total_damage = 0;
		get_power_up_count = 0;
		get_power_down_count = 0;
		foot_print_power_down = 0;
		hp_count = 0;
		last_foot_print = 0;

		use_assist = false;

		battle_time = 0;
		clear_time = 0;

		if (reward_list != null) {
			reward_list.Clear ();
				}
		
		if (etc_lists != null) {
			etc_lists.Clear ();
				}
	}

	/// <summary>
	/// Casts unbox the object parameters, so the boxed type must match exactly: a boxed double for
	/// LOG_CLEAR_TIME throws InvalidCastException, and a null value-type parameter throws
	/// NullReferenceException.
	/// </summary>
	public void SetLog(TestLogType type, object param1 = null, object param2 = null, object param3 = null)
	{
		switch (type) {
		case TestLogType.LOG_CLEAR_TIME:
			SetEndTime((float)param1);
			break;
		case TestLogType.LOG_BATTLE_TIME:
			AddBattleTime((float)param1);
			break;
		case TestLogType.LOG_SET_HERO:
			SetStartHero();
			break;
		case TestLogType.LOG_CHANGE_FRIEND:
			break;
		// param1 must be a boxed long (the hero serial) and param2 a boxed int; passing an int
		// serial fails the cast.
		case TestLogType.LOG_HERO_LV:
			HeroLevel((long)param1, (int)param2);
			break;
		case TestLogType.LOG_USER_LV:
			UserLevel();
			break;
		case TestLogType.LOG_DEATH:
			LogDeath((ActionDamageInfo)param1);
			break;
		case TestLogType.LOG_FOOT_PRINT:
			LastFootPrint((int)param1);
			break;
		case TestLogType.LOG_FOOT_LEAK:
			FootPrintLeak();
			break;
		case TestLogType.LOG_POWER:
			Power((int)param1);
			break;
		case TestLogType.LOG_HP:
			hp_count++;
			break;
		case TestLogType.LOG_START_BATTLE:
			battle_count++;
			break;
		case TestLogType.LOG_WIN:
			battle_win++;
			break;
		case TestLogType.LOG_LOSE:
			battle_defeat++;
			break;
		case TestLogType.LOG_REWARD:
			LogRewardItem((string)param1);
			break;
		case TestLogType.LOG_USE_ASSIST:
			use_assist = true;
			break;
		case TestLogType.LOG_TOTAL_DAMAGE:
			total_damage = (int)param1;
			break;
		case TestLogType.LOG_ETC_MESSAGE:
			LogEtcMessage((string)param1, (string)param2);
			break;
		case TestLogType.LOG_ETC_Client_CRICURSOR:
			logClientCriMessage((string)param1);
			break;
		case TestLogType.LOG_ETC_Server_CIRCURSOR:
			logServerCriMessage((string)param1);
			break;
		}
	}

	/// <summary>
	/// If the attacker is an enemy, the defender's slot gets a death; otherwise the attacker's slot
	/// gets a kill. A serial matching no slot is ignored.
	/// </summary>
	void LogDeath(ActionDamageInfo info)
	{
		NewBattleBase attacker = info.Attacker;
		NewBattleBase defnder = info.Defender;

		long hero_sn = attacker.GetSN();
		bool is_death = false;
		if (attacker.IsEnemy()) {
			is_death = true;
			hero_sn = defnder.GetSN();
				}
		else
		{
			hero_sn = attacker.GetSN();
		}
		// Stops at the first slot with a matching serial, so duplicate serials only ever update
		// the lower slot.
		for (int i=0; i<5; i++) {
						if (test_log_char_list[i] != null && test_log_char_list[i].sn == hero_sn) {
				if (is_death) {
					test_log_char_list[i].death_count++;
						} else {
					test_log_char_list[i].kill_count++;
				}
								break;
						}
				}
	}

	void LogRewardItem(string reward)
	{
		reward_list.Add (reward);
	}

	void logClientCriMessage(string msg)
	{
		clientcricursor_list.Add(msg);
	}

	void logServerCriMessage(string msg)
	{
		servercricursor_list.Add(msg);
	}

	void LogEtcMessage(string title, string message)
	{
		TestLogEtc log = new TestLogEtc ();
		log.title = title;
		log.info = message;

		etc_lists.Add (log);
	}

	void SetFloor(int floor_num)
	{

	}

	/// <summary>
	/// Snapshots the heroes in the five battle slots; empty battle slots leave the matching log
	/// slot unchanged, possibly holding an earlier session's hero.
	/// </summary>
	void SetStartHero()
	{
		for (int i=0; i< 5; i++) {
						NewBattleBase battleChar = NewBattleManager.Instance.arrayBattleBaseChars [i];
						if (battleChar != null) {
								P3Character pc = battleChar._P3Base as P3Character;
								TestLogHero log = new TestLogHero ();
								log.sn = pc.iSN;
								log.name = pc.tiCharacter.NSL_name ();
								log.start_lv = (int)pc.iLevel;
								// end_lv starts equal to start_lv so TestResult shows no level
								// change unless HeroLevel later records one.
								log.end_lv = (int)pc.iLevel;
								log.grade = (int)pc.tiCharacter.grade;   
								log.enchant_lv = (int)pc.iEnchantLevel;      
								log.formation = battleChar.IsFormationFront;
								test_log_char_list [i] = log;
						}
				}
	}

	void ChangeFriend()
	{
	}

	void HeroLevel(long sn, int level)
	{
		for (int i=0; i<5; i++) {
						if (test_log_char_list[i] != null && test_log_char_list[i].sn == sn) {
								test_log_char_list[i].end_lv = level;
				break;
						}
				}
	}

	void UserLevel()
	{
		user_lv = (int)P3GameMgr.Instance.account.userLevel;
	}

	void AddBattleTime(float time)
	{
		battle_time += time;
	}

	void SetEndTime(float time)
	{
		clear_time = time;
	}

	void LastFootPrint(int footprint)
	{
		last_foot_print = footprint;
	}

	void FootPrintLeak()
	{
		foot_print_power_down++;
	}

	/// <summary>
	/// Zero counts as a power-down: Power(0) increments get_power_down_count.
	/// </summary>
	void Power(int value)
	{
		if (value > 0) {
						get_power_up_count++;
				}
		else
		{
			get_power_down_count++;
		}
	}
	
	void DebugMsg(string str)
	{
		if (is_debug_msg) {
						Debug.Log (str);
				}
	}

	/// <summary>
	/// Builds one console line per section through DebugMsg, then joins the floor, team, time,
	/// reward and misc parts into one tab-separated row and saves it.
	/// </summary>
	public void TestResult()
	{
		string msg = string.Empty;
		// The level prefix is added only when the account level differs from the value UserLevel
		// captured earlier.
		if(user_lv != (int)P3GameMgr.Instance.account.userLevel)
		{
			msg = string.Format("유저레벨({0})", P3GameMgr.Instance.account.userLevel);
		}

		msg += string.Format("Gold {1} | Jewel {2} |", P3GameMgr.Instance.account.userLevel, P3GameMgr.Instance.iGold, P3GameMgr.Instance.iJewel);


		string str_user_info = string.Format("USER: {0} | {1} | Lv {2}->{3} | Gold {4} | Jewel {5}", 
		                                     P3GameMgr.Instance.account.userID, P3GameMgr.Instance.account.userNickName, user_lv, P3GameMgr.Instance.account.userLevel, P3GameMgr.Instance.iGold, P3GameMgr.Instance.iJewel);

		DebugMsg (str_user_info);
		
		string floor_info = string.Empty;
		string[] str_weektype = new string[] { "월", "화", "수", "목", "금", "토", "일" };
		
		switch (P3GlobalDatas.BattleSceneType) {
		case BattleSceneDefine.cSceneType.eDungeon:
			// In dungeons, the move counter of the puzzle logic replaces any footprint value
			// recorded through SetLog.
			last_foot_print = (int)P3GlobalBattleDatas._puzzlelogic.TotalMoveCounter;
			
			if (P3GlobalDatas.currTowerType != eTowerType.Week) {
				floor_info = string.Format ("시나리오: {0}", P3GlobalDatas.currTowerFloor);
			} else {
				// currTowerWeekType is read as 1-based: 1 picks the first day name, and a value
				// outside 1 to 7 throws IndexOutOfRangeException.
				floor_info = string.Format ("요일던전: {0}-{1}", str_weektype [P3GlobalDatas.currTowerWeekType - 1], P3GlobalDatas.currTowerFloor);
			}
			break;
		case BattleSceneDefine.cSceneType.ePVP:
			floor_info = "PVP";

			break;
		case BattleSceneDefine.cSceneType.eSuperBoss:
			floor_info = string.Format ("토끼단 Lv {0} {1}", P3GlobalDatas.currSuperBoss.iLevel, P3GlobalDatas.currSuperBoss.tiMonster.NSL_name ());
			break;
		default:
			floor_info = "Unknown씬";
			break;
		}
		
		DebugMsg (floor_info);
		
		string time_info = string.Format ("클리어: {0:f02}, 전투: {1:f02}", clear_time, battle_time);
		DebugMsg (time_info);
		
		// Per-hero line, e.g. grade 4, enchant 2, levels 10 to 11, front row, 3 kills and 1 death
		// gives "★4 Name+2 | Lv 10->11 | 전 | Kill3/Death1".
		for (int i=0; i<5; i++) {
						if (test_log_char_list [i] != null) {
								string enchantlevel_info = test_log_char_list [i].enchant_lv > 0 ? string.Format ("+{0}", test_log_char_list [i].enchant_lv) : string.Empty;
								test_log_char_list [i].log_string = 
					string.Format ("★{0} {1}{2} | Lv {3}->{4} | {5} | Kill{6}/Death{7}", 
					              test_log_char_list [i].grade,
					              test_log_char_list [i].name,
					              enchantlevel_info, 
					              test_log_char_list [i].start_lv,
					              test_log_char_list [i].end_lv,
					              test_log_char_list [i].formation ? "전" : "후", 
					              test_log_char_list [i].kill_count, 
					              test_log_char_list [i].death_count 
					);
								DebugMsg (test_log_char_list [i].log_string);
						}
				}
		
		string str_reward = "보상: ";
		foreach (string str in reward_list) {
			str_reward += str;
		}

		DebugMsg (str_reward);

		string test_all_info = string.Empty;
		// Footprint, power and heal statistics and the assist hero are reported only for dungeon
		// scenes; super boss scenes report boss HP and total damage instead.
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon) {
			int foot_print_power = 0;
			// Only a negative footprint value gives a percentage: -3 shows as -30%, while 4 shows
			// as 0%. Power counts scale by 5 and -5, so 2 downs show -10%.
			if (last_foot_print < 0) {
								foot_print_power = 10 * last_foot_print;
						}
			
			string str = string.Format ("발자국: {0}[{1}%], 파워업: {2}[{3}%] 파워다운: {4}[{5}%], 회복: {6}회 | ",
			                           last_foot_print, foot_print_power,
			                           get_power_up_count, get_power_up_count * 5,
			                           get_power_down_count, get_power_down_count * -5,
			                           hp_count);
			
			DebugMsg (str);
			
			test_all_info = str;
			
			string assist_str = string.Empty;
			if (P3GlobalDatas.currAssist !=null) {
								P3AssistHero assist = P3GlobalDatas.currAssist;
								
								string use_info = use_assist ? "사용함" : "사용안함";
								
								// A weekly hero is labelled with the fixed day-hero text instead
								// of the lending user's name.
								string daSN = assist.bWeekHero ? "일일영웅" : assist.strUserName;
								assist_str = string.Format ("[{0}] ★{1} {2}Lv {3}+{4} {5}",
								                           daSN,
								                           assist.character.tiCharacter.grade,
								                           assist.iHeroJobLevel,
								                           assist.character.tiCharacter.NSL_name (),
								                           assist.iHeroEnchantLevel,
								                           use_info
								);
						} else {
								assist_str = "용병 없음";
						}
			DebugMsg (assist_str);
			test_all_info += assist_str;
		} else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss && P3GameMgr.Instance.currSuperBoss !=null) {
						P3SuperBoss boss = P3GameMgr.Instance.currSuperBoss;
			string str = string.Format ("토끼단 두목 HP: {0}/{1}, 총피해량: {2}", 
			                           boss.iHP, boss.iMaxHP, total_damage);
			DebugMsg (str);
			test_all_info += str;
				}
		
		string battle_info = string.Format ("| 전투[{0}회] W{1}/L{2} |", battle_count, battle_win, battle_defeat);
		// Written with Debug.Log directly, so it appears even when is_debug_msg is false.
		Debug.Log (battle_info);
		
		
		test_all_info += battle_info;
		
		string str_etc = string.Empty;
		foreach (TestLogEtc log in etc_lists) {
			str_etc = string.Format("{0} : {1}", log.title, log.info);
			DebugMsg(str_etc);
			test_all_info += str_etc;
				}
		
		string team_name_info = string.Empty;
		string team_lv_info = string.Empty;
		string team_formation_info = string.Empty;
		string team_kd_info = string.Empty;
		
		string comma = string.Empty;
		
		// Builds the comma-joined team columns for the result row from the same five slots.
		for (int i=0; i<5; i++) {
			if (test_log_char_list[i] != null) {
				
				// The separator prefix is used only for slots 2 and 3; slots 0, 1 and 4 get none.
				if (i>1 && i<4) {
					comma = ",";
				} else {
					
					comma = string.Empty;
				}
				
				if (test_log_char_list[i].enchant_lv>0) {
					team_name_info = string.Format("{0}{1}+{2},", 
					                               team_name_info, 
					                               test_log_char_list[i].name, 
					                               test_log_char_list[i].enchant_lv);
				} else {
					team_name_info = string.Format("{0}{1},", 
					                               team_name_info, 
					                               test_log_char_list[i].name);
				}
				
				// A changed level is written as "start->end," with a trailing comma, an unchanged
				// level as the bare level with no comma.
				if (test_log_char_list[i].start_lv != test_log_char_list[i].end_lv) {
					team_lv_info = string.Format("{0}{1}{2}->{3},",
					                             team_lv_info,
					                             comma,
					                             test_log_char_list[i].start_lv,
					                             test_log_char_list[i].end_lv);
				} else {
					team_lv_info = string.Format("{0}{1}{2}",
					                             team_lv_info,
					                             comma,
					                             test_log_char_list[i].end_lv);
				}
				
				team_formation_info = string.Format("{0}{1}{2}", 
				                                    team_formation_info, 
				                                    comma,
				                                    test_log_char_list[i].formation?"전":"후");
				team_kd_info = string.Format("{0}{1}K{2}/D{3},",
				                             team_kd_info,
				                             test_log_char_list[i].name,
				                             test_log_char_list[i].kill_count,
				                             test_log_char_list[i].death_count);
			}
		}

		string indexOfChapPrint = string.Format("{0}", P3GlobalDatas.currTowerAreaType);

		// Fields are tab-separated and the row ends in CRLF, so appended sessions form one table
		// row each.
		string test_result = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}{7} {8}\t \t{9}\r\n",
		                                   floor_info, team_name_info, team_lv_info, team_formation_info, 
		                                   time_info, str_reward,
		                                   msg, test_all_info, team_kd_info
		                                   , indexOfChapPrint
		                                   );


		SaveTestLog (test_result);
	}

	/// <summary>
	/// Writes each cursor message on its own CRLF-terminated line, appending to ClientCursor.txt
	/// and ServerCursor.txt; empty lists still create or touch the files.
	/// </summary>
	public void MakeBattleLog()
	{
		string totalClientCri = string.Empty;
		string totalServerCri = string.Empty;
		foreach(String clientCri in clientcricursor_list)
		{
			totalClientCri += string.Format("{0}\r\n", clientCri);
		}

		foreach(String serverCri in servercricursor_list)
		{
			totalServerCri += string.Format("{0}\r\n", serverCri);
		}

		SaveTestLog(totalClientCri, "ClientCursor");
		SaveTestLog(totalServerCri, "ServerCursor");

	}

	/// <summary>
	/// Creates the file when missing and appends otherwise; unlike the one-argument overload it is
	/// not limited by is_saved.
	/// </summary>
	public void SaveTestLog(string save_string, string filename)
	{
		string file_path = GetDocumentsPath(filename); 

		StreamWriter sw;
		FileInfo t = new FileInfo(file_path);
		if (!t.Exists) { 
			sw = t.CreateText (); 
				} else { 
			sw = t.AppendText (); 
		}
		
		sw.Write (save_string); 
		sw.Flush (); 
		sw.Close ();

	}
	
	/// <summary>
	/// Writes only on the first call after Init; later calls do nothing until Init clears is_saved.
	/// </summary>
	public void SaveTestLog(string save_string)
	{
		if (is_saved == false) {
						Debug.Log ("---------- BATTLE TEST LOG SAVED ----------");
						string test_file = string.Format ("Log{0}", P3GameMgr.Instance.account.userID);
						string file_path = GetDocumentsPath (test_file); 
		
						StreamWriter sw;
						FileInfo t = new FileInfo (file_path);
						if (!t.Exists) { 
								sw = t.CreateText (); 
						} else { 
								sw = t.AppendText (); 
						}
		
						sw.Write (save_string); 
						sw.Flush (); 
						sw.Close ();
				}
		is_saved = true;
	}

	/// <summary>
	/// Adds a slash and the .txt extension, so "ClientCursor" becomes the documents folder plus
	/// "/ClientCursor.txt".
	/// </summary>
	public static string GetDocumentsPath(string filename)
	{
		return  Util.GetDocumentsPath() + "/" + filename + ".txt";
	}

}
