/*
 * Bundles a battle unit, its action component and per-event data (delay, move target, weapon type,
 * damage, skill, target pairing) into small holder objects. Most of them wrap a SingleAction that
 * holds the unit and its BattleAction. The attack, weapon, damage and skill holders store that
 * action only when the attacker's AttackStatetAction is eNormalAction, so otherwise Action reads
 * null. ActionTargetInfo also changes the defender's HitStateAction when it is built.
 * ActionTargetInfo_ForEditor instead finds components on GameObjects and keeps a copy of their
 * local positions.
 */
using UnityEngine;

/// <summary>
/// Read-only holder: the action is fixed in the constructor and only exposed through a getter, as
/// in the other Simple and Delay holders below.
/// </summary>
public class SimpleAction
{
    private NewBattleAction _Action;
    public SimpleAction(NewBattleAction action)
    {
        _Action = action;
    }
    public NewBattleAction Action { get { return _Action; } }
}
public class SimpleActionWeaponTypeInfo
{
    private NewBattleAction _Action;
    private int _actionWeapontype;
    public SimpleActionWeaponTypeInfo(NewBattleAction action, int actionWeapontype)
    {
        _Action = action;
        _actionWeapontype = actionWeapontype;
    }

    public NewBattleAction Action { get { return _Action; } }
    public int WeaponType { get { return _actionWeapontype; } }
}
public class SimpleActionDelayInfo
{
    private NewBattleAction _Action;
    private float _delay;
    public SimpleActionDelayInfo(NewBattleAction action, float delay)
    {
        _Action = action;
        _delay = delay;
    }

    public NewBattleAction Action { get { return _Action; } }
    public float Delay { get { return _delay; } }
}

/// <summary>
/// Mutable pair whose public fields the info classes below write directly instead of calling
/// InitSingAction, so ActionGroup keeps its default there.
/// </summary>
public class SingleAction
{
    public NewBattleBase _BattleBase;
    public NewBattleAction _Action;
    public eActionGroup ActionGroup;
    public SingleAction()
    {

    }
    /// <summary>
    /// A null battlebase leaves every field unchanged; ActionGroup is never touched by this
    /// overload.
    /// </summary>
    public void InitSingAction(NewBattleBase battlebase)
    {
        if (battlebase != null)
        {
            _BattleBase = battlebase;
            _Action = battlebase.BattleAction;
        }
    }

    /// <summary>
    /// ActionGroup and the unit are always updated, but _Action is only replaced for eNormalAction,
    /// so for other groups it keeps its earlier value, null on a fresh instance.
    /// </summary>
    public void InitSingAction(NewBattleBase battlebase, eActionGroup eAction)
    {
        if (battlebase != null)
        {
            ActionGroup = eAction;
            _BattleBase = battlebase;
            if (eAction == eActionGroup.eNormalAction)
                _Action = battlebase.BattleAction;
        }
    }
}

public class SingleMoveAction
{
    private NewBattleBase _BattleBase;
    private NewBattleAction _Action;
    private Vector3 _vecMovePos;
    private bool _enabled = false;

    /// <summary>
    /// battlebase must not be null, since BattleAction is read from it right away; this overload
    /// always creates an enabled move.
    /// </summary>
    public SingleMoveAction(NewBattleBase battlebase, Vector3 vecMovePos) 
    {
        _BattleBase = battlebase;
        _vecMovePos = vecMovePos;
        _enabled = true;
        _Action = battlebase.BattleAction;
    }
    public SingleMoveAction(NewBattleBase battlebase, Vector3 vecMovePos, bool enabled)
    {
        _BattleBase = battlebase;
        _vecMovePos = vecMovePos;
        _enabled = enabled;
        _Action = battlebase.BattleAction;
    }
    public NewBattleBase Owner { get { return _BattleBase; } }
    public NewBattleAction Action { get { return _Action; } }
    public Vector3 vecMovePos { get { return _vecMovePos; } }
    public bool enabled { get { return _enabled; } }
}

public class DelayAction
{
    private float _delay;
    public DelayAction(float delay)
    {
        _delay = delay;
    }
    public float Delay { get { return _delay; } }
}

public class SingleActionDelayInfo
{
    private float _delay;
    /// <summary>
    /// Created inline so the constructor can write straight into its fields.
    /// </summary>
    private SingleAction _SingleAction = new SingleAction();

    /// <summary>
    /// Unlike the attack, damage and skill holders, the action is stored here whatever the unit's
    /// action group is.
    /// </summary>
    public SingleActionDelayInfo(NewBattleBase battlebase, float delay)
    {
        _SingleAction._BattleBase = battlebase;
        _delay = delay;
        _SingleAction._Action = battlebase.BattleAction;
    }

    public SingleAction SingleActionClass {get { return _SingleAction; } }
    public NewBattleBase BattleBase{ get { return _SingleAction._BattleBase; } }
    public NewBattleAction Action{ get { return _SingleAction._Action; } }
    public float Delay { get { return _delay; } }
}

public class ActionTargetInfo
{
    private NewBattleBase _Defender;
    private int _AttackCount;
    private SingleAction _SingleAction = new SingleAction();
    
    public ActionTargetInfo(NewBattleBase attacker, NewBattleBase defender, int attack_count = 1)
    {
        _SingleAction._BattleBase = attacker;
        // Side effect: building this object copies the attacker's attack group onto the defender,
        // even if the object is then discarded.
        defender.HitStateAction = attacker.AttackStatetAction;

        // For any other group Action stays null, so callers must handle a missing action.
        if (attacker.AttackStatetAction == eActionGroup.eNormalAction)
            _SingleAction._Action = attacker.BattleAction;

        _Defender = defender;
        _AttackCount = attack_count;
    }

    public SingleAction SingleActionClass { get { return _SingleAction; } }
    public NewBattleBase Attacker { get { return _SingleAction._BattleBase; } }
    public NewBattleBase Defender { get { return _Defender; } }
    public NewBattleAction Action { get { return _SingleAction._Action; } }
    public int AttackCount { get { return _AttackCount; } }
}

public class ActionTargetInfo_ForEditor
{
    GameObject _goAttacker;
    GameObject _goDefender;
    SmoothMoves.BoneAnimation _boneAttacker;
    SmoothMoves.BoneAnimation _boneDefender;
    NewBattleAction _AttackerAction;
    NewBattleAction _DefenderAction;
    Vector3 _vecAttackerStartPos;
    Vector3 _vecDefenderPos;
    string _strAttackAni;
    float _offset_x;

    /// <summary>
    /// GetComponentInChildren also searches the object itself and returns null when no match is
    /// found. The positions are copied now, so later moves of either object are not reflected.
    /// </summary>
    public ActionTargetInfo_ForEditor(GameObject goAttacker, GameObject goDefender, string strAttackAni, float offset_x)
    {
        _goAttacker = goAttacker;
        _goDefender = goDefender;
        _AttackerAction = _goAttacker.GetComponentInChildren<NewBattleAction>();
        _DefenderAction = _goDefender.GetComponentInChildren<NewBattleAction>();
        _boneAttacker = _goAttacker.GetComponentInChildren<SmoothMoves.BoneAnimation>();
        _boneDefender = _goDefender.GetComponentInChildren<SmoothMoves.BoneAnimation>();
        _vecAttackerStartPos = _goAttacker.transform.localPosition;
        _vecDefenderPos = _goDefender.transform.localPosition;
        _strAttackAni = strAttackAni;
        _offset_x = offset_x;
    }
    public string strAttackAni { get { return _strAttackAni; } }
    public NewBattleAction AttackerAction { get { return _AttackerAction; } }
    public NewBattleAction DefenderAction {get {return _DefenderAction ;}}
    public GameObject goAttacker { get { return _goAttacker; } }
    public GameObject goDefender { get { return _goDefender; } }
    public SmoothMoves.BoneAnimation boneAttacker { get { return _boneAttacker; } }
    public SmoothMoves.BoneAnimation boneDefender { get { return _boneDefender; } }
    public Vector3 vecAttackerStartPos { get { return _vecAttackerStartPos; } }
    public Vector3 vecDefenderPos { get { return _vecDefenderPos; } }
    public float offset_x { get { return _offset_x; } }
}

public class ActionWeaponInfo
{
    private NewBattleBase _Defender;
    private int _actionWeapontype;
    private SingleAction _SingleAction = new SingleAction();

    public ActionWeaponInfo(NewBattleBase attacker, NewBattleBase defender, int weapontype)
    {
        _SingleAction._BattleBase = attacker;
        
        // Same gating as ActionTargetInfo, but the defender's HitStateAction is left alone.
        if(attacker.AttackStatetAction == eActionGroup.eNormalAction)
            _SingleAction._Action = attacker.BattleAction;

        _Defender = defender;
        _actionWeapontype = weapontype;
    }

    public SingleAction SingleActionClass { get { return _SingleAction; } }
    public NewBattleBase Attacker { get { return _SingleAction._BattleBase; } }
    public NewBattleBase Defender { get { return _Defender; } }
    public NewBattleAction Action { get { return _SingleAction._Action; } }
    public int WeaponType { get { return _actionWeapontype; } }
}

/// <summary>
/// Here the wrapped SingleAction holds the defender, not the attacker, and Defender reads from it.
/// </summary>
public class ActionDamageInfo
{
    /// <summary>
    /// GetAttackerType only ever yields Player, Monster or Assister; _None and _End serve as
    /// bounds.
    /// </summary>
    public enum AttackerType
    {
        _None = 0,
        Player = 1,
        Monster = 2,
        Assister = 3,
        _End = 4,
    };
    private NewBattleBase _Attacker;
    private sDamage _Damage;

    private int _actionWeapontype;

    private AttackerType _AttType;
    private SingleAction _SingleAction = new SingleAction();

    public ActionDamageInfo(NewBattleBase defender, NewBattleBase attacker, sDamage damage)
    {
        _SingleAction._BattleBase = defender;

        // The test reads the attacker's group, but the action stored is the defender's.
        if(attacker.AttackStatetAction == eActionGroup.eNormalAction)
            _SingleAction._Action = defender.BattleAction;

        _AttType = GetAttackerType(attacker);
        _Attacker = attacker;
        _Damage = damage;

        // -1 marks a damage event built without a weapon type, unlike the overload below.
        _actionWeapontype = -1;
    }

    public ActionDamageInfo(NewBattleBase defender, NewBattleBase attacker, sDamage damage, int weapontype)
    {
        _SingleAction._BattleBase = defender;

        if (attacker.AttackStatetAction == eActionGroup.eNormalAction)
            _SingleAction._Action = defender.BattleAction;

        _AttType = GetAttackerType(attacker);
        _Attacker = attacker;
        _Damage = damage;

        _actionWeapontype = weapontype;
    }

    /// <summary>
    /// The enemy check comes first, so an enemy is always Monster whatever its damage type. A
    /// non-enemy is Assister when bit 0 of GetDamageType() is set, otherwise Player: a damage type
    /// of 3 gives 3 &amp; 1 = 1, so Assister, while 2 gives 0, so Player.
    /// </summary>
    public AttackerType GetAttackerType(NewBattleBase attacker)
    {
        AttackerType iAttackerType = AttackerType.Player;
        if (attacker.IsEnemy())
        {
            iAttackerType = AttackerType.Monster;
        }
        else if((attacker.GetDamageType() & 1) != 0)
        {
            iAttackerType = AttackerType.Assister;
        }

        return iAttackerType;

    }

    public SingleAction SingleActionClass { get { return _SingleAction; } }
    public NewBattleBase Attacker { get { return _Attacker; } }
    public AttackerType AttType { get { return _AttType; } }
    public NewBattleBase Defender { get { return _SingleAction._BattleBase; } }
    public NewBattleAction Action { get { return _SingleAction._Action; } }
    public sDamage Damage { get { return _Damage; } }
    public int WeaponType { get { return _actionWeapontype; } }
}

public class ActionSkillInfo
{
    private sNewSkillData _SkillInfo;
    private NewBattleBase _Attacker;
    private SingleAction _SingleAction = new SingleAction();

    public ActionSkillInfo(NewBattleBase battlebase, NewBattleBase Attacker, sNewSkillData skillinfo)
    {
        _SingleAction._BattleBase = battlebase;

        // As in the damage holder, the attacker's group decides, but battlebase's action is
        // stored.
        if (Attacker.AttackStatetAction == eActionGroup.eNormalAction)
            _SingleAction._Action = battlebase.BattleAction;

        _SkillInfo = skillinfo;       
        _Attacker = Attacker;
    }

    public SingleAction SingleActionClass { get { return _SingleAction; } }
    /// <summary>
    /// The conditional needs NewBattleBase to convert to bool; when that test is false the getter
    /// returns a real null rather than the stored reference.
    /// </summary>
    public NewBattleBase Attacker { get { return _Attacker ? _Attacker : null; } }
    public NewBattleBase BattleBase { get { return _SingleAction._BattleBase; } }
    public NewBattleAction Action { get { return _SingleAction._Action; } }
    public sNewSkillData SkillInfo { get { return _SkillInfo; } }

    /// <summary>
    /// Writes iSkillEffectTurn on the stored _SkillInfo, which SkillInfo then returns.
    /// </summary>
    public void SetSkillTurn(int NewTurn)
    {
        _SkillInfo.iSkillEffectTurn = NewTurn;
    }
}
