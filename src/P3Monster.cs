using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class P3Monster : P3Base
{
	public int			iSN;						// GlobalSN. 동일한 몬스터 - 영웅 index는 중복될수 있으므로 이를 유일키로 쓸수도 있을 듯
	public ObscuredInt	index;						// 몬스터 인덱스. 테이블 참조
	public ObscuredInt	iLv;
	public string	name;
	public bool		is_super;			// 강해진 몬스터
	public int		rage_count;			// 분노 카운트
	public int		money;
	public int		element_count;
	public int		gem;
	public eElement element;
	public int		element_level;
	public int		exp;
	public ObscuredInt 	skill_code;
	public ObscuredInt	last_hp;
	public ObscuredInt	stat_index;
	public ObscuredInt skill_index1;        // 몬스터 스킬 테이블 참조 인덱스
	public ObscuredInt skill_index2;        // 몬스터 스킬 테이블 참조 인덱스
	public ObscuredInt grade;               // 몬스터 계급
	public ObscuredInt monster_type;        // 일반 몬스터, 보스 몬스터 구분을 해야 함
	public ObscuredInt Propensity;          // 몬스터 성향 (성향에 따라 전체 스탯 수치 변경)
	public float	field_scale;		// 필드 상에서 캐릭터 크기 스케일
	public float	battle_scale;		// 전투씬 안에서 캐릭터 크기 스케일
	public ObscuredInt hero_index;	// 영웅들 상태창에서 정보 가져오려고 영웅 인덱스 추가
	public ObscuredInt propensity_type;	// 몬스터 성향 타입
	
	[JsonIgnore]
	public P3TIMonster		tiMonster = null;			// 몬스터 정보 테이블
    [JsonIgnore]
    public P3TICharacterStat tiCharacterStat = null;            // 캐릭터 스탯
	[JsonIgnore]
	public P3TICharacterPropensity tiCharacterPropensity = null;
	
	
	public P3Monster() {}
	
	// 몬스터 테이블 및 계급별로 스킬 인덱스 셋팅
	public void SetMonsterGradeDatas ()
	{
		if ( 6 == (int) grade)
		{
			skill_index1 = tiMonster.skill1_index_grade6;
			skill_index2 = tiMonster.skill2_index_grade6;
		}
		else if ( 5 == (int) grade)
		{
			skill_index1 = tiMonster.skill1_index_grade5;
			skill_index2 = tiMonster.skill2_index_grade5;
		}
		else if ( 4 == (int) grade)
		{
			skill_index1 = tiMonster.skill1_index_grade4;
			skill_index2 = tiMonster.skill2_index_grade4;
		}
		else if ( 3 == (int) grade)
		{
			skill_index1 = tiMonster.skill1_index_grade3;
			skill_index2 = tiMonster.skill2_index_grade3;
		}
		else if ( 2 == (int) grade)
		{
			skill_index1 = tiMonster.skill1_index_grade2;
			skill_index2 = tiMonster.skill2_index_grade2;
		}
		else if ( 1 == (int) grade)
		{
			skill_index1 = tiMonster.skill1_index_grade1;
			skill_index2 = tiMonster.skill2_index_grade1;
		}
	}

	public override void UpdateStat()
	{
		// Walks every stat from HP to ACCURACY, so it relies on the enum keeping those in one
		// contiguous range.
		for( int i = (int)eCharacterStatType.HP; i <= (int)eCharacterStatType.ACCURACY; ++i )
		{
			// The base stat is truncated to int before buffs and debuffs are added, so fractional
			// base values are dropped.
			arrTempTotalCombatStats[i] = (ObscuredFloat)((int)arrCombatStats[i] + (float)arrBuffStats[i] + (float)arrDeBuffStats[i]);
			
			if( i == (int)eCharacterStatType.ATTACK ) {
				Debug.Log( "Monster SN[" + iSN + " index[" + index + "]" );
				Debug.Log( "Attack arrTempTotalCombatStats[" + arrTempTotalCombatStats[i] + " arrCombatStats[" + arrCombatStats[i] +
						  " arrBuffStats[" + arrBuffStats[i] + " arrDeBuffStats[" + arrDeBuffStats[i] + "]" );
			}
			else if( i == (int)eCharacterStatType.DEFENSE ) {
				Debug.Log( "Monster SN[" + iSN + " index[" + index + "]" );
				Debug.Log( "Defence arrTempTotalCombatStats[" + arrTempTotalCombatStats[i] + " arrCombatStats[" + arrCombatStats[i] +
						  " arrBuffStats[" + arrBuffStats[i] + " arrDeBuffStats[" + arrDeBuffStats[i] + "]" );
			}
		}
		
		// Runs after all totals are built, so the late step reads finished values.
		UpdateStatLate();
	}

}
