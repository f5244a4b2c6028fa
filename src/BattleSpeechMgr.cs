/*
 * Decides whether a battle unit shows a speech bubble, and what it says. InitRate copies per-type
 * percent chances from constant rows 54 to 62 into m_speak_rates. Talk maps a battle action state
 * to a _speakType and finds the speaker's job or monster-type code. It fetches localized text
 * through GetSpeakString and the character or monster table accessors. Fixed lines for turn skips,
 * formation blocks, chance skills and friend entry always display. Every other type displays only
 * if it wins a roll against its stored rate, and before InitRate runs every rate is zero.
 */
using UnityEngine;

public class BattleSpeechMgr : MonoBehaviour
{
	/// <summary>
	/// Only the values before speakTypeMax have a slot in m_speak_rates. The values after it lie
	/// past the array end, so they must never reach IsBattleSpeak or the rate lookup; Talk handles
	/// them in its fixed-line branches.
	/// </summary>
	public enum _speakType
	{
		none = 0,
		normal_attack,
		normal_attack_cri,
		behit_normal_attack,
		behit_normal_attack_cri,
		bubble_evade,
		hp_recovery,
		death,
		skill1,
		skill2,
		speakTypeMax,
		ignore_turn,
		ignore_turn_end,
		ignore_moveformation, // 002435 임무유형 '특수 진형 진입하기' 기능을 막음
        friend_into_battle,
        chance_skill,
	}

	public enum _skillSpeechType
	{
		none = 0,
		attack,
		heal,
		debuf,
		buf,
		etc,
		skillTypeMax,
	}

	/// <summary>
	/// Passed boxed as Talk's Option argument. Talk fills speakType before forwarding the struct to
	/// owner.Talk, and for HP_ACTION the option field must hold a boxed float.
	/// </summary>
	public struct skill_info
	{
		public int skill_index;
		public int skill_speech_type;
		public int skill_slot_index;
		public _speakType speakType;
		public object option;
	}
	
	/// <summary>
	/// Percent chances indexed by _speakType and sized to speakTypeMax. Slot 0 (none) is never
	/// filled, so it stays 0.
	/// </summary>
	int[] m_speak_rates = new int[(int)_speakType.speakTypeMax];

    // Use this for initialization
	void Awake() {

	}

	void Start()
	{
	}
	
	/// <summary>
	/// Each constant row maps to one rated type in enum order, from 54 for normal_attack to 62 for
	/// skill2. The cast assumes each row is a P3TIConstant.
	/// </summary>
	public void InitRate()
	{
		P3TIConstant mData = null;

		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 54);
		m_speak_rates [(int)_speakType.normal_attack] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 55);
		m_speak_rates [(int)_speakType.normal_attack_cri] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 56);
		m_speak_rates [(int)_speakType.behit_normal_attack] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 57);
		m_speak_rates [(int)_speakType.behit_normal_attack_cri] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 58);
		m_speak_rates [(int)_speakType.bubble_evade] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 59);
		m_speak_rates [(int)_speakType.hp_recovery] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 60);
		m_speak_rates [(int)_speakType.death] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 61);
		m_speak_rates [(int)_speakType.skill1] = mData.value;
		
		mData = (P3TIConstant)P3TableMgr.Instance.GetData (eTableType.Constant, 62);
		m_speak_rates [(int)_speakType.skill2] = mData.value;
	}

    // Update is called once per frame
    void Update() {

    }
	
	/// <summary>
	/// Speaks when the rate is at least the draw, so rate 30 speaks on a draw of 30. Talk uses a
	/// strict comparison instead, so the same draw stays silent there.
	/// </summary>
	public bool IsBattleSpeak(_speakType type)
	{
		int rate = m_speak_rates[(int)type];
		
		bool IsRate = false;
		if (rate >= Util.GetRandom(1,100))
		{
			IsRate = true;
		}
		
		return IsRate;
	}
	
	public void Talk(NewBattleBase owner, eSkillEffectType effecttype, System.Object Option = null)
	{

	}
	
	public void Talk(NewBattleBase owner, eBattleActionState state, System.Object Option = null)
	{
        int nJob = 0;

		// 현재 보스의 경우 버블이 캐릭터에 걸려있어서 이에 대한 예외 처리 필요.
		// 현재 x3 사이즈 + 보스의 경우 이 대사창을 몬스터에서 가지고 있음.
		// 이 대사창으로 찾아가야 함.
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss &&
				owner.IsTypeMonster() == true)
		{
			BattleMonster monObj = (BattleMonster)owner;
			if (monObj.isGiantBoss && monObj.is_leader == true && monObj.boss_body != null)
			{
				// nJob is captured before owner is swapped to the body. If the body is not a
				// character, the job lookup below keeps this monster type instead of overwriting
				// it.
				nJob = (int)monObj.iMonsterType;
				owner = monObj.boss_body; // 몬스터 객체 대신 캐릭터 대사를 처리.
				
				// 바디가 살아 있지 않다면 출력 하지 않는다.
				if (owner.IsLiveState() == false)
				{
					return;
				}
			}
		}
		
		// speakTypeMax acts as the "say nothing" marker. States not listed in the switch, and
		// HP_ACTION without a positive amount, keep it and end in the empty last branch.
		_speakType type = _speakType.speakTypeMax;
		
		skill_info skillInfo;
		
		// Display time in seconds for rolled lines; death shortens it to 0.6.
		float time = 2.0f;
		
		// Without Option a zeroed struct is used, so skill_slot_index is 0 and skill states pick
		// skill2. HP_ACTION unboxes option as a float, so it needs a real Option.
		if (Option==null)
		{
			skillInfo = new skill_info();
		}
		else
		{
			skillInfo = (skill_info)Option;
		}
			
		switch( state )
		{
		case eBattleActionState.ATTACK_ACTION:
			if (owner.IsDamagedCri){
				type = _speakType.normal_attack_cri;
			}
			else{
				type = _speakType.normal_attack;
			}
			break;
		case eBattleActionState.SKILLSTART_ACTION:
		case eBattleActionState.SKILL_ACTION:
			// 지금은 다이얼로그가 판마다 다르지만 하나로 만드려면 번호에 따라 자동으로 해야 하므로 자동으로 변경
			if (skillInfo.skill_slot_index == 1){ 
				type = _speakType.skill1;
			}			
			else{
				type = _speakType.skill2;
			}
			break;
		case eBattleActionState.DAMAGED_ACTION:
			if (owner.IsDamagedCri){
				type = _speakType.behit_normal_attack_cri;
			}
			else{
				type = _speakType.behit_normal_attack;
			}
			break;
		case eBattleActionState.MISS_ACTION:
			type = _speakType.bubble_evade; // 회피
			break;
		case eBattleActionState.DEAD_ACTION:
			type = _speakType.death;
			time = 0.6f;
			break;
		case eBattleActionState.HP_ACTION:
			if ((float)skillInfo.option > 0f){
				type = _speakType.hp_recovery;
			}
			break;
		case eBattleActionState.IGNORE_TURN_ACTION:
			type = _speakType.ignore_turn;
			break;
			
		case eBattleActionState.IGNORE_TURN_END_ACTION:
			type = _speakType.ignore_turn_end;
			break;
			
		case eBattleActionState.IGNORE_MOVE_FORMATION:
			type = _speakType.ignore_moveformation;
			break;
            case eBattleActionState.DROP_FRIEND:
                type = _speakType.friend_into_battle;
                break;
		}
		
		// Characters always take their iJobIndex. Any other owner is cast to BattleMonster and
		// uses its iMonsterType, unless the giant-boss path already set a code.
		if (owner.IsTypeCharacter())
		{
			NewBattleCharacter charObj = (NewBattleCharacter)owner;
			nJob = charObj.iJobIndex;
		}
		else
		{
			if (nJob == 0)
			{
				BattleMonster monObj = (BattleMonster)owner;
				nJob = (int)monObj.iMonsterType;
			}
		}
		
		// Text is fetched for every type, even for types whose branch below replaces it. A code of
		// 0 or less yields a diagnostic string instead.
		string str = GetSpeakString(type, owner.IsTypeCharacter(), nJob);
		
		
		// Fixed-line types skip the rate roll and always display, using their own shorter
		// durations.
		if (type == _speakType.ignore_turn)
		{
			str = Util.NSL("아무것도하지 못했다", string.Empty);
			// 위치를 주관자 머리 위로 변경
			skillInfo.speakType = type;
			owner.Talk(str, 1.0f, skillInfo);
		}
		else if (type == _speakType.ignore_turn_end)
		{
			str = Util.NSL("이제 시작해볼까", string.Empty);
			// 위치를 주관자 머리 위로 변경
			skillInfo.speakType = type;
			owner.Talk(str, 1.0f, skillInfo);
		}		
		else if (type == _speakType.ignore_moveformation)
		{
			// 002435 임무유형 '특수 진형 진입하기' 기능을 막음
			str = Util.NSL("아직 움직일수 없어!", string.Empty);

			// 위치를 주관자 머리 위로 변경
			skillInfo.speakType = type;
			owner.Talk(str, 0.75f, skillInfo);
		}
		else if (type == _speakType.chance_skill)
		{
			str = Util.NSL("찬스다!", string.Empty);
			
			// 위치를 주관자 머리 위로 변경
			skillInfo.speakType = type;
			owner.Talk(str, 0.75f, skillInfo);
		}
        else if (type == _speakType.friend_into_battle)
        {
            // A roll from 1 to 5 picks one of five lines. The default line is reached only if
            // GetRandom returns a value outside that range.
            int iStrIndex = Util.GetRandom(1, 5);
            switch(iStrIndex)
            {
                case 1:
                    str = Util.NSL("나의 도움이 필요한가 애송이?", string.Empty);
                    break;
                case 2:
                    str = Util.NSL("친구를 도와주는 으으리~~!!!", string.Empty);
                    break;
                case 3:
                    str = Util.NSL("와아아아아아아!!!!", string.Empty);
                    break;
                case 4:
                    str = Util.NSL("탁월한 선택이야 친구!!", string.Empty);
                    break;
                case 5:
                    str = Util.NSL("도움이 될 수 있도록 최선을 다할께", string.Empty);
                    break;
                default:
                    str = Util.NSL("지치고 힘들땐 얘기해~ 언제나 내곁에 서 있을께~ 혼자라는 생각이 들지 않게 내가 너의 손잡아줄께", string.Empty);
                    break;
            }

            // 위치를 주관자 머리 위로 변경
            skillInfo.speakType = type;
            owner.Talk(str, 0.75f, skillInfo);
        }
		else if (type != _speakType.speakTypeMax)
		{
			// Strict comparison: with rate 30, a draw of 29 or less shows the line and a draw of
			// 30 or more does not.
			int rate = m_speak_rates[(int)type];
		
			if (rate > Util.GetRandom(1,100))
			{
				skillInfo.speakType = type;
				owner.Talk(str, time, skillInfo);
			}
		}
		else
		{
		}
	}
	
	/// <summary>
	/// A code of 0 or less returns a message naming the code without touching any table. Otherwise
	/// is_player chooses between the Character and Monster tables, both keyed by code.
	/// </summary>
	public string GetSpeakString(_speakType type, bool is_player, int code)
	{
		string str_speak = "Test";
		
		if (code<=0)
		{
			return string.Format("GetSpeakString is Wrong: {0}", code);
		}
		
		P3TICharacter tiCharacter = null;
		P3TIMonster tiMonster = null;
		
		if (is_player)
		{
			tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, code);
			str_speak = GetCharacterString(type, tiCharacter);
		} 
		else 
		{
			tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, code);
			str_speak = GetMonsterString(type, tiMonster);
		}
		
		return str_speak;
	}

	/// <summary>
	/// Each rated type reads its own bubble accessor from the character row. Types with no case
	/// return the placeholder text. When action_speech is on, the line gets an action label prefix,
	/// for example "Hit: " followed by the line.
	/// </summary>
	string GetCharacterString(_speakType type, P3TICharacter tiCharacter)
	{
		string str_speak = "CharacterString Default";
		string str_action = "None Action";
		
		switch (type)
		{			
		case _speakType.normal_attack: 		// 일반공격
			str_speak = tiCharacter.NSL_speech_bubble_normal_attack();
			str_action = "Attack";
			break;
		case _speakType.normal_attack_cri: 	// 크리티컬 공격
			str_speak = tiCharacter.NSL_speech_bubble_normal_attack_cri();
			str_action = "AttackCri";
			break;
			
		case _speakType.behit_normal_attack: 	// 일반 공격 허용
			str_speak = tiCharacter.NSL_speech_bubble_behit_normal_attack();
			str_action = "Hit";
			break;
		case _speakType.behit_normal_attack_cri: // 크리티컬 공격 허용
			str_speak = tiCharacter.NSL_speech_bubble_behit_normal_attack_cri();
			str_action = "HitCri";
			break;
			
		case _speakType.bubble_evade: 	// 회피
			str_speak = tiCharacter.NSL_speech_bubble_evade();
			str_action = "Evade";
			break;
		case _speakType.hp_recovery: 	// HP 회복
			str_speak = tiCharacter.NSL_speech_bubble_hp_recovery();
			str_action = "Recovery";
			break;
		case _speakType.death: 			// 사망
			str_speak = tiCharacter.NSL_speech_bubble_death();
			str_action = "Diying";
			break;
		
		case _speakType.skill1:
			str_action = "Skill1";
			str_speak = tiCharacter.NSL_speech_bubble_skill1();
			break;

		case _speakType.skill2:
			str_action = "Skill2"; 
			str_speak = tiCharacter.NSL_speech_bubble_skill2();
			break;
		}
		
		if (NewBattleManager.Instance.action_speech){
			str_speak = string.Format("{0}: {1}", str_action, str_speak);
		}
		
		return str_speak;
	}
	
	/// <summary>
	/// Mirrors GetCharacterString for monster rows, with the same action labels and the same
	/// action_speech prefix.
	/// </summary>
	string GetMonsterString(_speakType type, P3TIMonster tiMonster)
	{
		string str_speak = "MonsterString Default";
		string str_action = "None Action";
		
		switch (type)
		{
		case _speakType.normal_attack: 		// 일반공격
			str_action = "Attack";
			str_speak = tiMonster.NSL_speech_bubble_normal_attack();
			break;
		case _speakType.normal_attack_cri: 	// 크리티컬 공격
			str_action = "AttackCri";
			str_speak = tiMonster.NSL_speech_bubble_normal_attack_cri();
			break;
			
		case _speakType.behit_normal_attack: 	// 일반 공격 허용
			str_action = "Hit";
			str_speak = tiMonster.NSL_speech_bubble_behit_normal_attack();
			break;
		case _speakType.behit_normal_attack_cri: // 크리티컬 공격 허용
			str_action = "HitCri";
			str_speak = tiMonster.NSL_speech_bubble_behit_normal_attack_cri();
			break;
			
		case _speakType.bubble_evade: 	// 회피
			str_action = "Evade";
			str_speak = tiMonster.NSL_speech_bubble_evade();
			break;
		case _speakType.hp_recovery: 	// HP 회복
			str_action = "Recovery";
			str_speak = tiMonster.NSL_speech_bubble_hp_recovery();
			break;
		case _speakType.death: 			// 사망
			str_action = "Diying";
			str_speak = tiMonster.NSL_speech_bubble_death();
			break;
		
		case _speakType.skill1:
			str_action = "Skill1";
			str_speak = tiMonster.NSL_speech_bubble_skill1();
			break;

		case _speakType.skill2:
			str_action = "Skill2"; 
			str_speak = tiMonster.NSL_speech_bubble_skill2();
			break;
		}
		
		if (NewBattleManager.Instance.action_speech){
			str_speak = string.Format("{0}: {1}", str_action, str_speak);
		}
		
		return str_speak;
	}
}
