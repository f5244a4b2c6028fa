/*
 * Debug overlay drawn with Unity's immediate-mode GUI. It shows a side-by-side stat snapshot of
 * the current attacker and defender, a battle timer panel, and two checkboxes that write flags in
 * P3GlobalDatas. Another component calls SetBattleCharInfo, which copies each combatant's stats
 * into a BattleInfo struct through SetCharInfo or SetMonsterInfo, depending on its type. OnGUI
 * then redraws from those structs on every GUI pass, so the window shows the values as of the last
 * call rather than live values. The object stays active only when running in the editor.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GUIBattleCharInfo : MonoBehaviour {

    /// <summary>
    /// Set by SetBattleCharInfo, possibly to null; the stats window stays blank unless both
    /// attacker and defender are non-null.
    /// </summary>
    public NewBattleBase attacker;
    public NewBattleBase defender;
    private bool IsEnemyCharacter;
	
	/// <summary>
	/// Position and size of the stats window; OnGUI stores what GUI.Window returns back here, so a
	/// dragged window keeps its new place on later frames.
	/// </summary>
	Rect windowRect = new Rect(20, 350, 330, 330);
	Rect windowRect2 = new Rect(20, 70, 150, 80);
	
	/// <summary>
	/// OnGUI draws the stats window only while this is true; it starts true, so the window is
	/// visible from the first frame.
	/// </summary>
	private bool Toogle = true;
	private bool Toogle_timer = true;
	
	private bool Game_timer = true;
	private bool Next_Game_timer = true;

    /// <summary>
    /// Flat copy of one combatant's numbers taken at SetBattleCharInfo time; the window prints the
    /// equip, element and buff fields in brackets after the base value of each stat.
    /// </summary>
    private struct BattleInfo
    {
        public int index;
        public int level;
        public int grade;
        public int elementtype;
        public int statindex;
        public int propensity_index;
        public int Stat_Attack;
        public int Stat_equip_Attack;
        public int Stat_element_Attack;
        public int Stat_Attack_Buff;
        public int Stat_AttackSpeed;
        public int Stat_equip_AttackSpeed;
        public int Stat_AttackSpeed_Buff;
        public int Stat_Critical;
        public int Stat_equip_Critical;
        public int Stat_Critical_Buff;
        public int Stat_Evade;
        public int Stat_equip_Evade;
        public int Stat_Evade_Buff;
        public int Stat_Defense;
        public int Stat_equip_Defense;
        public int Stat_element_Defense;
        public int Stat_Defense_Buff;
        public int Stat_MaxHP;
        public int Stat_equip_MaxHP;
        public int curHP;
		public long Sn;
		public string name;
	}
	
	private BattleInfo Attacker_Info;
	private BattleInfo Defender_Info;
	
	/// <summary>
	/// Deactivating the GameObject outside the editor stops OnGUI from ever running in a player
	/// build.
	/// </summary>
	void Awake()
    {
		if(Application.isEditor)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {

	}
	
	void OnGUI()
    {
		Toogle = GUI.Toggle(new Rect(10, 30, 100, 20), Toogle, "Hide Info");
		// Window id 10 differs from id 11 used for the timer window, since GUI.Window tells
		// windows apart by id.
		if(Toogle)
			windowRect = GUI.Window(10, windowRect, DoMyWindow, "CharStatsInfo");
		
		Toogle_timer = GUI.Toggle(new Rect(10, 50, 100, 20), Toogle_timer, "Hide BattleTimer");
		if(Toogle_timer)
			windowRect2 = GUI.Window(11, windowRect2, DoBattleTimer, "BattleTimer");
		
		// The toggle result is written back on each GUI pass, so these global flags always follow
		// the checkbox state while the overlay is active.
		P3GlobalDatas.MonsterSkillAuto		= GUI.Toggle(new Rect(130, 90, 120, 20), P3GlobalDatas.MonsterSkillAuto, "MonsterSkillAuto");
		P3GlobalDatas.IsNoDeadForTest		= GUI.Toggle(new Rect(130, 150, 120, 20), P3GlobalDatas.IsNoDeadForTest, "AllNoDead");
	}
	
	/// <summary>
	/// Lays labels out top to bottom, moving label_Y down 15 per row; the map row exists only in
	/// dungeon scenes, so in other scenes the remaining rows start at the top.
	/// </summary>
	void DoBattleTimer(int windowID)
    {
		int label_Y = 15;
		
		string mapFormDirection = string.Empty;
		if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
        {
			// Index 1 gives ↕, 2 gives ↔ and 3 gives both; 0 and any other value leave the suffix
			// empty. For example, map 4 with index 3 prints "MapIndex = 4↔↕".
			switch(P3GlobalBattleDatas.iMapFormDirectionIndex)
            {
			    case 0:
                    mapFormDirection = string.Empty;
                    break;
                case 2:
                    mapFormDirection = "↔";
                    break;
                case 1:
                    mapFormDirection = "↕";
                    break;
                case 3:
                    mapFormDirection = "↔↕";
                    break;
            }
			
			GUI.Label(new Rect(10, label_Y, 150, 50), string.Format("MapIndex = {0}{1}", P3GlobalBattleDatas.iMapFormIndex, mapFormDirection));
			label_Y += 15;
		}
		
		GUI.Label(new Rect(10, label_Y, 150, 50), string.Format("EnterTime = {0:f02}", NewBattleManager.Instance.fEntertime));
		label_Y += 15;
		
		GUI.Label(new Rect(10, label_Y, 150, 50), string.Format("Battletime = {0:f02}", NewBattleManager.Instance.fBattletime));
		label_Y += 15;
		
		// Only the Days, Hours and Minutes parts are printed, so seconds are dropped; 1 day 2 h 5
		// min 40 s shows as "1d2h5m".
		GUI.Label(new Rect(10, label_Y, 150, 50), string.Format("Playingtime = {0}d{1}h{2}m", P3GameMgr.Instance.dtBattlePlayingTime.Days, P3GameMgr.Instance.dtBattlePlayingTime.Hours, P3GameMgr.Instance.dtBattlePlayingTime.Minutes));
		label_Y += 15;
		
		GUI.Label(new Rect(10, label_Y, 150, 50), string.Format("UsedDp = {0}", P3GameMgr.Instance.iUsedDP));
		label_Y += 15;

        // The drag area is far larger than the window, so the window can be dragged from any point
        // inside it.
        GUI.DragWindow(new Rect(0, 0, 10000,10000));
	}
	
	/// <summary>
	/// Each row prints the attacker value, then " / ", then the defender value; stat rows read
	/// base[equip][element][buff] or base[equip][buff], e.g. "Att   : 120[30][0][10] / …".
	/// </summary>
	void DoMyWindow(int windowID)
    {
		if(attacker != null && defender != null)
        {
			GUI.Label(new Rect(10, 15, 340, 300), "index  : " + Attacker_Info.index + " / " + Defender_Info.index);
			GUI.Label(new Rect(10, 30, 400, 300), "Name   : " + Attacker_Info.name + " / " + Defender_Info.name);
			GUI.Label(new Rect(10, 45, 340, 300), "Level  : " + Attacker_Info.level + " / " + Defender_Info.level);
			GUI.Label(new Rect(10, 60, 340, 300), "Grade  : " + Attacker_Info.grade + " / " + Defender_Info.grade);
			GUI.Label(new Rect(10, 75, 340, 300), "Element: " + ((eElement)Attacker_Info.elementtype) + " / " + ((eElement)Defender_Info.elementtype));
			GUI.Label(new Rect(10, 90, 340, 300), "StatIndex : " + Attacker_Info.statindex + " / " + Defender_Info.statindex);
			GUI.Label(new Rect(10, 105, 340, 300), "Propensity: " + Attacker_Info.propensity_index + " / " + Defender_Info.propensity_index);
			
			GUI.Label(new Rect(10, 130, 340, 300), "curHP : " + Attacker_Info.curHP + " / " + Defender_Info.curHP);
			GUI.Label(new Rect(10, 145, 340, 300), "MaxHP : " + Attacker_Info.Stat_MaxHP + "[" + Attacker_Info.Stat_equip_MaxHP + "]" + " / " + Defender_Info.Stat_MaxHP + "[" + Defender_Info.Stat_equip_MaxHP + "]");
			GUI.Label(new Rect(10, 160, 340, 300), "Att   : " + Attacker_Info.Stat_Attack + "[" + Attacker_Info.Stat_equip_Attack + "][" + Attacker_Info.Stat_element_Attack + "][" + Attacker_Info.Stat_Attack_Buff + "]" + " / " + Defender_Info.Stat_Attack + "[" + Defender_Info.Stat_equip_Attack + "][" + Defender_Info.Stat_element_Attack + "][" + Defender_Info.Stat_Attack_Buff + "]");
			GUI.Label(new Rect(10, 175, 340, 300), "Def   : " + Attacker_Info.Stat_Defense + "[" + Attacker_Info.Stat_equip_Defense + "][" + Attacker_Info.Stat_element_Defense + "][" + Attacker_Info.Stat_Defense_Buff + "]" + " / " + Defender_Info.Stat_Defense + "[" + Defender_Info.Stat_equip_Defense + "][" + Defender_Info.Stat_element_Defense + "][" + Defender_Info.Stat_Defense_Buff + "]");
			GUI.Label(new Rect(10, 195, 340, 300), "AttSp : " + Attacker_Info.Stat_AttackSpeed + "[" + Attacker_Info.Stat_equip_AttackSpeed + "][" + Attacker_Info.Stat_AttackSpeed_Buff + "]" + " / " + Defender_Info.Stat_AttackSpeed+ "[" + Defender_Info.Stat_equip_AttackSpeed + "][" + Defender_Info.Stat_AttackSpeed_Buff + "]");
			GUI.Label(new Rect(10, 210, 340, 300), "Cri   : " + Attacker_Info.Stat_Critical + "[" + Attacker_Info.Stat_equip_Critical + "][" + Attacker_Info.Stat_Critical_Buff + "]" + " / " + Defender_Info.Stat_Critical+ "[" + Defender_Info.Stat_equip_Critical + "][" + Defender_Info.Stat_Critical_Buff + "]");
			GUI.Label(new Rect(10, 225, 340, 300), "Evade : " + Attacker_Info.Stat_Evade + "[" + Attacker_Info.Stat_equip_Evade + "][" + Attacker_Info.Stat_Evade_Buff + "]" + " / " + Defender_Info.Stat_Evade+ "[" + Defender_Info.Stat_equip_Evade + "][" + Defender_Info.Stat_Evade_Buff + "]");
			GUI.Label(new Rect(10, 280, 340, 300), "Sn    : " + Attacker_Info.Sn + " / " + Defender_Info.Sn);
			
			// The damage row reads the battle manager's debug fields from its latest damage
			// calculation, not the snapshot structs; a result of 0 or below prints "Miss".
			if(NewBattleManager.Instance.debug_result_damage > 0)
			    GUI.Label(new Rect(10, 250, 300, 300), string.Format("[{0:f03}*{1:f03}+{2:f03}] * [1 + [{3:f03}/{4:f03}]] * {5:f03} = {6}", NewBattleManager.Instance.debug_damage_stat, NewBattleManager.Instance.debug_damage_basic, NewBattleManager.Instance.debug_random, NewBattleManager.Instance.debug_level_offset, NewBattleManager.Instance.debug_level_rate, NewBattleManager.Instance.debug_element_rate, NewBattleManager.Instance.debug_result_damage));
			else
				GUI.Label(new Rect(10, 250, 200, 300), "Miss");
		}
		GUI.DragWindow(new Rect(0,0, 10000,10000));
	}
	
	/// <summary>
	/// Casts _P3Base to P3Character, so only character-type combatants may be passed;
	/// SetBattleCharInfo routes them here with IsTypeCharacter. Table data (index, grade, element,
	/// stat and propensity index, name) comes from tiCharacter, while level, stats, buffs and HP
	/// come from the live objects.
	/// </summary>
	private void SetCharInfo(NewBattleBase Char, ref BattleInfo infodata)
	{
		P3Character charInfo = (P3Character)Char._P3Base;
		
		infodata.index = charInfo.tiCharacter.index;
		infodata.level = charInfo.iLevel;
		infodata.grade = charInfo.tiCharacter.grade;
		infodata.elementtype = charInfo.tiCharacter.element_type;
		infodata.statindex = charInfo.tiCharacter.stat_index;
		infodata.propensity_index = charInfo.tiCharacter.propensity_index;
		
		infodata.Stat_Attack = Char.Stat_Attack;
		infodata.Stat_equip_Attack = Char.Stat_Equip_Attack;
		// The cast to int drops any fractional part of the buff value for display; the other buffs
		// below are handled the same way.
		infodata.Stat_Attack_Buff = (int)Char.Buff_Attack; 
		
		infodata.Stat_AttackSpeed = Char.Stat_AttackSpeed;
		infodata.Stat_equip_AttackSpeed = Char.Stat_Equip_AttackSpeed;
		infodata.Stat_AttackSpeed_Buff = (int)Char.Buff_AttackSpeed; 
		
		infodata.Stat_Critical = Char.Stat_Critical;
		infodata.Stat_equip_Critical= Char.Stat_Equip_Critical;
		infodata.Stat_Critical_Buff = (int)Char.Buff_Critical; 
		
		infodata.Stat_Evade	= Char.Stat_Evade;
		infodata.Stat_equip_Evade = Char.Stat_Equip_Evade;
		infodata.Stat_Evade_Buff = (int)Char.Buff_Evade; 
		
		infodata.Stat_Defense = Char.Stat_Defense;
		infodata.Stat_equip_Defense	= Char.Stat_Equip_Defense;
		infodata.Stat_Defense_Buff = (int)Char.Buff_Defense;
		
		infodata.Stat_MaxHP	= Char.Stat_HP;
		infodata.Stat_equip_MaxHP = Char.Stat_Equip_HP;
		
		// Current HP is also cast to int, so a value such as 57.8 is shown as 57.
		infodata.curHP	= (int)Char.hp;
        infodata.Sn	= Char.GetSN();
        infodata.name = charInfo.tiCharacter.NSL_name();
    }
	
	/// <summary>
	/// Same snapshot as SetCharInfo, but for a P3Monster: index and name come from tiMonster, the
	/// rest from the monster and battle objects, and the equipment and element slots shown for
	/// monsters are set to 0.
	/// </summary>
	private void SetMonsterInfo(NewBattleBase Monster,ref BattleInfo infodata)
	{
		P3Monster monsterInfo = (P3Monster) Monster._P3Base;
		
		infodata.index			= monsterInfo.tiMonster.index;
		infodata.level			= monsterInfo.iLv;
		infodata.grade			= monsterInfo.grade;
		infodata.elementtype	= (int)monsterInfo.element;
		infodata.statindex		= monsterInfo.stat_index;
		infodata.propensity_index = monsterInfo.Propensity;
		
		infodata.Stat_Attack         = Monster.Stat_Attack;
		infodata.Stat_element_Attack = 0;
		infodata.Stat_Attack_Buff    = (int)Monster.Buff_Attack; 
		
		infodata.Stat_AttackSpeed        = Monster.Stat_AttackSpeed;
		infodata.Stat_equip_AttackSpeed  = 0;
		infodata.Stat_AttackSpeed_Buff   = (int)Monster.Buff_AttackSpeed; 
		
		infodata.Stat_Critical           = Monster.Stat_Critical;
		infodata.Stat_equip_Critical     = 0;
		infodata.Stat_Critical_Buff      = (int)Monster.Buff_Critical; 
		
		infodata.Stat_Evade              = Monster.Stat_Evade;
		infodata.Stat_equip_Evade        = 0;
		infodata.Stat_Evade_Buff         = (int)Monster.Buff_Evade; 
		
		infodata.Stat_Defense            = Monster.Stat_Defense;
		infodata.Stat_element_Defense    = 0;
        infodata.Stat_Defense_Buff       = (int)Monster.Buff_Defense; 
		
		infodata.Stat_MaxHP              = Monster.Stat_HP;
		infodata.Stat_equip_MaxHP        = 0;
		
		infodata.curHP                   = (int)Monster.hp;
		infodata.Sn                      = Monster.GetSN();
        infodata.name = monsterInfo.tiMonster.NSL_name();
	}
	
	/// <summary>
	/// Stores both references first, then refreshes a struct only for a non-null side; with a null
	/// side the old struct stays, but DoMyWindow draws nothing because it checks the stored
	/// references.
	/// </summary>
	public void SetBattleCharInfo(NewBattleBase _Attacker, NewBattleBase _Defender)
	{
		attacker = _Attacker;
		defender = _Defender;
		if(_Attacker!=null)
		{
            // IsTypeCharacter decides which cast is made, so a combatant must take the matching
            // path or the cast inside fails.
            if (_Attacker.IsTypeCharacter())
				SetCharInfo(_Attacker, ref Attacker_Info);
			else
				SetMonsterInfo(_Attacker, ref Attacker_Info);
		}
		
		if(_Defender!=null)
		{
            if (_Defender.IsTypeCharacter())
				SetCharInfo(_Defender, ref Defender_Info);
			else
				SetMonsterInfo(_Defender, ref Defender_Info);
		}
	}
}
