using UnityEngine;

// 진형 스킬. 데이터(매직 넘버 사용을 방지)
public enum eUserSkillForBattle
{
    /// <summary>
    /// Only NONE is pinned. Every other value comes from its position, from NORMAL_DAMAGE_UP at 1
    /// to END at 80, so inserting anywhere but before END renumbers all later entries.
    /// </summary>
    NONE = 0,

    // 공격력 퍼센트 상승.
    NORMAL_DAMAGE_UP,           // 평타 공격력 증가.
    SKILL_DAMAGE_SINGLE_UP_FIRST,// 1스킬 공격력 증가.
    SKILL_DAMAGE_SINGLE_UP_SECOND,// 2스킬 공격력 증가.
    SKILL_DAMAGE_SINGLE_UP_THRID,// 3스킬 공격력 증가.
    SKILL_DAMAGE_ALL_UP,        // 스킬 공격력 증가.

    // 공격력 퍼센트 감소.
    NORMAL_DAMAGE_DOWN,         // 평타 공격력 감소.
    SKILL_DAMAGE_DOWN,          // 스킬 공격력 감소.
    SKILL_DAMAGE_ALL_DOWN,      // 스킬 공격력 감소.

    // 턴 공격력 실수치 상승.
    TURN_DAMAGE_UP_FIRST,       // 1턴 공격력 상승.
    TURN_DAMAGE_UP_SECOND,      // 2턴 공격력 상승.

    // 회복량 상승.
    HP_RECOVER_UP_FIRST,        // 1스킬 회복량 증가.
    HP_RECOVER_UP_SECOND,       // 2스킬 회복량 증가.
    HP_RECOVER_SINGLE_UP,       // 단일 회복량 증가.
    HP_RECOVER_SELF_UP,         // 아군 회복량 증가.
    HP_RECOVER_ALL_UP,          // 광역 회복량 증가.
    HP_RECOVER_TURN_UP,         // 턴마나 회복량 증가.

    // 디버프 상승.
    DEBUFF_UP_SINGLE,           // 단일 디버프 상승.
    DEBUFF_UP_ALL,              // 광역 디버프 상승.
    DEBUFF_DEF_UP,              // 방어력 디버프 지속시간 상승.

    // 1턴동안 보너스 효과.
    ATT_UP,                     // 1턴동안 공격력 상승.
    DEF_UP,                     // 1턴동안 방어력 상승.
    ATT_SPEED_UP,               // 1턴동안 공격 횟수 증가.
    EVADE_UP,                   // 1턴동안 회피 증가.

    // 스킬 권능.
    VAMPIRE_DAMAGE,             // 해당 직업 대상 평타 흡혈.
    SHIELD,                     // 보호막.
    DAMAGE_REFLECT,             // 데미지 반사.
    SLEEP_FIRST,                   // 수면 이펙트.
    STURN,                      // 스턴 이펙트.
    FREEZE,                     // 빙결 이펙트.
    SILENCE,                    // 침묵 이펙트.
    BLIND,                      // 어둠 이펙트.

    // 범위 흡혈
    VAMPIRE_FIRST,              // 스킬이펙트.

    COOLTIME_FAST,              // 해당 직업 대상 스킬 이펙트 : 쿨타임 간격 감소.
    COOLTIME_SLOW,              // 해당 직업 대상 스킬 이펙트 : 쿨타임 간격 증가.
    ALL_SKILLCTM_FAST_FIRST,    // 모든 스킬(1번째 스킬 + 2번째 스킬 + 3번째 스킬) 쿨타임 감소 감소
    ALL_SKILLCTM_FAST_SECOND,   // 모든 스킬(1번째 스킬 + 2번째 스킬 + 3번째 스킬 + 특수스킬) 쿨타임 감소 감소
    SKILLCTM_SINGLE_FAST,       // 단일 스킬(직업 기준) 쿨타임 감소
    SKILLCTM_ALL_FAST,          // 모든 스킬(직업 무시) 쿨타임 감소
    FIRE_SKILLCTM_FAST,         // 화염계 스킬 쿨타임 감소
    WATER_SKILLCTM_FAST,        // 수계 스킬 쿨타임 감소
    LAND_SKILLCTM_FAST,         // 지계 스킬 쿨타임 감소
    WIND_SKILLCTM_FAST,         // 풍계 스킬 쿨타임 감소
    DARK_SKILLCTM_FAST,         // 암계 스킬 쿨타임 감소
    LIGHT_SKILLCTM_FAST,        // 광계 스킬 쿨타임 감소

    // 스킬/일반 강화
    MAX_HP_UP,                  // HP 증가.
    ATTACK_UP_FIRST,            // 전투 중에만 공격력 증가.
    ATTACK_UP_SECOND,           // 항상 공격력 증가.
    ATTACK_UP_THRID,            // 지배력 공격력 증가.
    DEFENSE_UP_FIRST,           // 보호력 증가.
    DEFENSE_UP_SECOND,          // 항상 보호력 증가.

    // 속성 관련.
    FIRE_MAX_HP_UP,             // 화염계 영웅 HP 증가.
    FIRE_ATTACK_UP,             // 화염계 영웅 공격력 증가.
    FIRE_DEFENSE_UP,            // 화염계 영웅 방어력 증가.
    WATER_MAX_HP_UP,            // 수계 영웅 HP 증가.
    WATER_ATTACK_UP,            // 수계 영웅 공격력 증가.
    WATER_DEFENSE_UP,           // 수계 영웅 방어력 증가.
    LAND_MAX_HP_UP,             // 지계 영웅 HP 증가.
    LAND_ATTACK_UP,             // 지계 영웅 공격력 증가.
    LAND_DEFENSE_UP,            // 지계 영웅 방어력 증가.
    WIND_MAX_HP_UP,             // 풍계 영웅 HP 증가.
    WIND_ATTACK_UP,             // 풍계 영웅 공격력 증가.
    WIND_DEFENSE_UP,            // 풍계 영웅 방어력 증가.
    DARK_MAX_HP_UP,             // 암속성 영웅 HP 증가.
    DARK_ATTACK_UP,             // 암속성 영웅 공격력 증가.
    DARK_DEFENSE_UP,            // 암속성 영웅 방어력 증가.
    LIGHT_MAX_HP_UP,            // 광속성 영웅 HP 증가.
    LIGHT_ATTACK_UP,            // 광속성 영웅 공격력 증가.
    LIGHT_DEFENSE_UP,           // 광속성 영웅 방어력 증가.

    // 스킬 쿨타임 감소 상승.
    VAMPIRE_INSTANCE_COOLTIME_FAST,   // 자신 스킬 효과 : 순간 흡혈 시, 스킬 쿨타임 감소.
    FREEZE_COOLTIME_FAST,               // 자신 스킬 효과 : 빙결 시, 스킬 쿨타임 감소
    SILENCE_COOLTIME_FAST,          // 자신 스킬 효과 : 침묵 시, 스킬 쿨타임 감소.
    SLEEP_COOLTIME_FAST,             // 자신 스킬 효과 : 수면 시, 스킬 쿨타임 감소
    BLIND_COOLTIME_FAST_FIRST,          // 자신 스킬 효과 : 어둠 시, 스킬 쿨타임 감소.
    BLIND_COOLTIME_FAST_SECOND,         // 자신 스킬 효과 : 어둠 시, 스킬 쿨타임 감소 증가된 버전.

    BATTLE_GOLD_UP_FIRST,       // 전투 획득금화 증가.
    BATTLE_GOLD_UP_SECOND,      // 항상 획득금화 증가.
    BATTLE_HERO_EXP_UP,         // 전투 획득경험치 증가.

    /// <summary>
    /// SLEEP_SECOND and VAMPIRE_SECOND sit at 78 and 79, not beside SLEEP_FIRST at 27 and
    /// VAMPIRE_FIRST at 32. Moving them next to those would renumber every entry in between.
    /// </summary>
    SLEEP_SECOND,
    VAMPIRE_SECOND,
    END,
}
