using UnityEngine;

public enum BlockState
{
	/// <summary>
	/// EMPTY is 0 and the default, while NONE comes last at 12 rather than 0.
	/// </summary>
	EMPTY,
	TILE,
	BLOCK,
	LOCK,
    MONSTER,
    KEYMONSTER,
    UP,
    STARTPOS,
    ITEM_ROOT,
    CHEST,
    TREE,
    DARK,
    NONE,
    // used by the puzzle's tile checks; after NONE so the values above stay as they were
    DOOR,
    BOX,
    DUST,
    DUST_RAND,
    BLOCKHIDE,
    SHADOW,
    LIGHT,
    // the key monster's tile, once it falls, is the door the party leaves the floor by
    LASTMONSTER = DOOR,
    // a closed tile is a hidden one: IsTile and IsAutoOpenAbleTile test HIDE on the TILE the
    // server's bits give
    HIDE = TILE,
}

public enum AnimationTime
{
    GAME_TIME,
    REAL_TIME
}


public enum AniType
{
    eNone = 0,

    eIdle,
    eAttack,
    eAttack_2,
    eMove,
    eJump,
    eHit,
    eDeath,
    
    eSkillStart,
    eSkill1,
    eSkill2,
    eSkill3,
    eSkill4,
    eSkill5,
    eSkill6,
    
    eNormalIdle,
    eWalk,
    eWin,
    eLose,
    eMoveFun,
    
    //status ani
    eInvincible,
    eSleep,
    eStun,
    eFreez,
    eBlind,
    eAggro,
    eSilence,
    
    eIdle02,
    eIdle03,
    eIdle04,
    eIdle05,
    eIdle06,

    /// <summary>
    /// eMax is last, so its value equals the count of members before it. New animations must go
    /// above it.
    /// </summary>
    eMax,
}


public enum ExplorationBuffType
{
    None=0,

    PowerUp,
    PowerDown,
    HPRecover,

    Trap,
    AllFootPrint,
    Teleport,
	NoFootPrint,
    BoxType1,
    BoxType2,
    BoxType3,

    PowerDownFoot,
    Silence,
    Blind,
    Invincibility,
    Regeneration,
    CooltimeReset,
    Freeze,
    /// <summary>
    /// End is one past Freeze. A buff added after Freeze would fall outside the range ending at
    /// End.
    /// </summary>
    End = Freeze +1
}
