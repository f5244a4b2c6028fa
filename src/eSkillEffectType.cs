/// <summary>
/// Values come from position after _None = 0, so DAMAGE_INSTANCE is 1 and _End is 43. Add new
/// effects just before _End to keep existing numbers.
/// </summary>
public enum eSkillEffectType
{
    _None = 0,
    DAMAGE_INSTANCE,
    HP_RECOVER__INSTANCE,
    DAMAGE,
    HP_RECOVER,
    ATT_UP,
    ATT_DOWN,
    DEF_UP,
    DEF_DOWN,
    CRI_UP,
    CRI_DOWN,
    ACC_UP,
    ACC_DOWN,
    EVADE_UP,
    EVADE_DOWN,
    ATT_SPEED_UP,
    ATT_SPEED_DOWN,
    INVINCIBLE, // 무적
    VAMPIRE_INSTANCE, // 흡혈.
    SHIELD,
    DAMAGE_REFLECT, // 데미지 반사

    SLEEP, // 잠
    STURN, // 기절
    FREEZE, // 빙결
    SILENCE, // 침묵
    BLIND, // 어둠

    SUMMON, // 소환.
    AGGRO, // 어그로.

    CLEANS,
    NULLIFY,
    VAMPIRE,

    // 쿨타임 빨리 채우기.
    COOLTIME_FAST,
    COOLTIME_SLOW,
    ONE_TARGET, // 이펙트가 1명한테만 붙어 있는다.
    FORMATION_REVERSE,
    HIDE,
    IMMUNE,

    // 상대의 쓰레기계 스킬을 사용해주는 스킬 효과.
    BADSKILL_COPY,

    // 수비력 기반 스킬 효과.
    DEFENCE_SMASH,

    SKILLRATEUP_FROM_ENEMYBUFF,
    BUFF_STEAL,

    // 특정 캐릭터가 죽었을 때 키는 효과.
    SKILLRATEUP_FROM_DEADPARTY,
    SKILLRATEUP_FROM_ENEMYDEBUFF,

    _End,

    // Other names the callers use: the first are the same effects; from 101 on, effects past _End.
    STUN = STURN,
    REFLECT = DAMAGE_REFLECT,
    CLEANSE = CLEANS,
    HEAL = HP_RECOVER,
    HEAL_INSTANT = HP_RECOVER__INSTANCE,
    SPEED_DOWN = ATT_SPEED_DOWN,
    MASS_TAUNT = AGGRO,
    POSITION_CHANGE = FORMATION_REVERSE,
    CLEANSE_ALL = 101,
    MANA_VAMPIRE,
    HP_HEAL,
    THORNS,
    CONCENTRATION,
    CounterParty,
    SKE_COND_ATTACK_DAMAGE,
    SKE_COND_REFLECT,
    SKE_INSTANT_SINGLE_ATTACK_MOVE,
    SKE_INSTANT_SINGLE_ATTACK_STAY,
    SKE_INSTANT_CLOSE_ATTACK_MOVE,
    SKE_INSTANT_CLOSE_ATTACK_STAY,
    SKE_PROJECTILE_SINGLE_ATTACK,
    SKE_PARTY_ATTACK_MOVE,
    SKE_PARTY_ATTACK_STAY,
    SKE_SWEEP_CHARACTER_MOVE,
    SKE_SWEEP_CHARACTER_STAY,
    SKE_SWEEP_SCREEN_MOVE,
    SKE_SWEEP_SCREEN_STAY,
    SKE_TIMING_SWEEP_SCREEN_STAY,
    SKE_CMD_WITH_REST,
    SKE_CMD_GOTO_BLOCK,
    SKE_CMD_MOVE,
}
