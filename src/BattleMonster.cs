/*
 * Sets up and runs an enemy combatant on top of NewBattleBase. A monster is built in one of two
 * ways. InitMonsterDataForServer copies level, stats, skills and element from a server record.
 * InitMonsterData works out stats from table rows for the given level. Both create a P3Monster as
 * _P3Base, read scale and type data from the table that the current BattleSceneType selects, load
 * skill slots 1 and 2, and finish with UpdateStat, UpdateState_ForBattle and InitHP. During
 * battle, UpdateAutoSkillCoolTime counts skill cooldowns down every frame and fires each skill
 * through a delayed Invoke that checks for death again.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//몬스터 클래스는 캐릭터와 동일하다.
public class BattleMonster : NewBattleBase
{
    /// <summary>
    /// Row key passed to GetOtherData in SetScaleData; only the server path assigns it.
    /// </summary>
    public int itable_seq;
    public bool is_leader;
    /// <summary>
    /// Set when a giant boss scene's table gives monster_type 3; not cleared elsewhere in this
    /// class.
    /// </summary>
    public bool isGiantBoss;
    /// <summary>
    /// Set in SetScaleData's giant boss branch from P3Mob.element, so the element must already be
    /// assigned when that runs.
    /// </summary>
    public bool IsFireGiant;
    public bool is_Boss;

    /// <summary>
    /// Monster table index, also the key for GetMonsterData; converted to int where it is used as a
    /// key.
    /// </summary>
    public ObscuredInt iMonsterType = 0;
    public string resourcename = string.Empty;

    void Start()
    {
        // Only an index above 0 counts as found, so a battle_idle_01 clip at index 0 falls back to
        // idle_01, as -1 does.
        if (_Bone.GetAnimationClipIndex("battle_idle_01") > 0)
            _Bone.Play("battle_idle_01");
        else
            _Bone.Play("idle_01");
    }

    /// <summary>
    /// Runs the base Init before setting up clips, then selects the default state animation for no
    /// effect.
    /// </summary>
    public void InitMonster()
    {
        Init();
        InitAnimation();
        SetStateAniName(eSkillEffectType._None);
    }
    void InitAnimation()
    {
        // Set without an existence check, unlike the optional clips below, so this clip and death
        // are expected on every monster rig.
        _Bone["hit_01"].wrapMode = WrapMode.Once;

        // attack_01 is checked by index, where -1 means absent.
        int aa = _Bone.GetAnimationClipIndex("attack_01");
        if (aa != -1)
        {
            _Bone["attack_01"].wrapMode = WrapMode.Once;
        }

        if (_Bone.AnimationClipExists("skill_01"))
        {
            _Bone["skill_01"].wrapMode = WrapMode.Once;
        }

        if (_Bone.AnimationClipExists("skill_02"))
        {
            _Bone["skill_02"].wrapMode = WrapMode.Once;
        }

        if (_Bone.AnimationClipExists("flip1"))
        {
            _Bone["flip1"].wrapMode = WrapMode.Once;
        }

        if (_Bone.AnimationClipExists("flip-1"))
        {
            _Bone["flip-1"].wrapMode = WrapMode.Once;
        }

        // The death clip loops instead of playing once.
        _Bone["death"].wrapMode = WrapMode.Loop;

        if (_Bone.GetAnimationClipIndex("battle_idle_01") > 0)
            _Bone.Play("battle_idle_01");
        else
            _Bone.Play("idle_01");

        // A monster with an attack_02 clip is flagged as having a special attack animation.
        int a = _Bone.GetAnimationClipIndex("attack_02");
        if (a != -1)
        {
            _Bone["attack_02"].wrapMode = WrapMode.Once;
            IsHaveSpecialAttackAni = true;

        }
        _projectileTransform_a = _Bone.GetBoneTransform("111");
        _projectileTransform_b = _Bone.GetBoneTransform("222");
    }



    /// <summary>
    /// Reads and writes through P3Mob, so _P3Base must be assigned before the call. The dungeon and
    /// wave branches pass battle_scale for both scale arguments, so field_scale keeps its earlier
    /// value there. The super and giant boss branches fill field_scale too. Scene types with no
    /// branch, such as ePVP or eCastle, change nothing.
    /// </summary>
    public void SetScaleData()
    {
        if ((P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
       || (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss)
        || (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss)
        || (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy)
        || (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent))
        {
            P3TIDungeon _Tidungeon = P3GlobalBattleDatas._puzzlelogic.tiDungeon;

            _Tidungeon.GetOtherData(itable_seq, ref P3Mob.battle_scale, ref P3Mob.battle_scale, 
                ref P3Mob.monster_type, ref P3Mob.propensity_type);
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
        {
            // The row is the current super boss's dungeon index.
            int index = (int)P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex;
            P3TIDungeonSuperBoss _Tidungeon
                        = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, index);

            _Tidungeon.GetOtherData(itable_seq, ref P3Mob.field_scale, ref P3Mob.battle_scale, 
                ref P3Mob.monster_type, ref P3Mob.propensity_type);
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
        {
            int tableindex = 0;
            // An EventGiant tower reads its index from the event giant manager; every other tower
            // uses the regular giant boss manager.
            if(P3GlobalDatas.currTowerType == eTowerType.EventGiant)
                tableindex = P3GameMgr.Instance.eventgiantBossMgr.GiantTableIndex;
            else
                tableindex = P3GameMgr.Instance.gaintBossMgr.GiantTableIndex;

            P3TIDungeonSuperBoss _Tidungeon
                = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, tableindex);

            _Tidungeon.GetOtherData(itable_seq, ref P3Mob.field_scale, ref P3Mob.battle_scale, 
                ref P3Mob.monster_type, ref P3Mob.propensity_type);

            // monster_type 3 marks a gigantic boss; IsBossType also counts it as a boss.
            if (P3Mob.monster_type == 3) //기간틱 보스 
            {
                isGiantBoss = true;
            }

            // The server path assigns the element before calling SetScaleData, so this check sees
            // the server's element.
            if(P3Mob.element == eElement.Fire)
            {
                IsFireGiant = true;
            }
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
        {
            P3TIDungeon _Tidungeon = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon;

            _Tidungeon.GetOtherData(itable_seq, ref P3Mob.battle_scale, ref P3Mob.battle_scale, 
                ref P3Mob.monster_type, ref P3Mob.propensity_type);
        }
    }

    /// <summary>
    /// Fills grade, both scales, monster_type, stat_index and Propensity by monster index, from the
    /// table the scene type selects. SetMonsterGradeDatas runs afterwards in every case, including
    /// scene types with no branch.
    /// </summary>
    public void SetMonsterDataFromDungeonTable()
    {

        if ((P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon) ||
            (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss) ||
            (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss) ||
            (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy) ||
            (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent))
        {
            P3TIDungeon _Tidungeon = P3GlobalBattleDatas._puzzlelogic.tiDungeon;

            _Tidungeon.GetMonsterData((int)iMonsterType, ref P3Mob.grade, ref P3Mob.field_scale, ref P3Mob.battle_scale,
                                                                ref P3Mob.monster_type, ref P3Mob.stat_index, ref P3Mob.Propensity);
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
        {
            // Falls back to row 1 when no super boss is current.
            int nIndex = 1;

            if (P3GameMgr.Instance.currSuperBoss != null)
                nIndex = (int)P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex;

            P3TIDungeonSuperBoss _Tidungeon
                        = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, nIndex);
            _Tidungeon.GetMonsterData((int)iMonsterType, ref P3Mob.grade, ref P3Mob.field_scale, ref P3Mob.battle_scale,
                                                                ref P3Mob.monster_type, ref P3Mob.stat_index, ref P3Mob.Propensity);

            // Super boss and giant boss scenes copy the row's element rate to the battle manager.
            NewBattleManager.Instance.SuperBossElementRate = _Tidungeon.element_rate;
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
        {
            // Row 1 is used when the matching giant manager is null.
            int Giantindex = 1;
            if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
            {
                if (P3GameMgr.Instance.eventgiantBossMgr != null)
                    Giantindex = P3GameMgr.Instance.eventgiantBossMgr.GiantTableIndex;
            }
            else
            {
                if (P3GameMgr.Instance.gaintBossMgr != null)
                    Giantindex = P3GameMgr.Instance.gaintBossMgr.GiantTableIndex;
            }
            P3TIDungeonSuperBoss _Tidungeon
                    = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, Giantindex);
            _Tidungeon.GetMonsterData((int)iMonsterType, ref P3Mob.grade, ref P3Mob.field_scale, ref P3Mob.battle_scale,
                                                                ref P3Mob.monster_type, ref P3Mob.stat_index, ref P3Mob.Propensity);

            NewBattleManager.Instance.SuperBossElementRate = _Tidungeon.element_rate;

            if (P3Mob.monster_type == 3) //기간틱 보스 
            {
                isGiantBoss = true;
            }
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
        {
            P3TIDungeon _Tidungeon = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon;

            _Tidungeon.GetMonsterData((int)iMonsterType, ref P3Mob.grade, ref P3Mob.field_scale, ref P3Mob.battle_scale,
                                        ref P3Mob.monster_type, ref P3Mob.stat_index, ref P3Mob.Propensity);
        }

        P3Mob.SetMonsterGradeDatas();
    }


    //몬스터 정보 받기 
    public void InitMonsterDataForServer(dralelor.Monster _monster, GameObject go)
    {
        // Identity, position and level come from the server record instead of being derived from
        // tables.
        iMonsterType = _monster.code;
        itable_seq = _monster.table_seq;

        is_leader = _monster.is_leader;

        // The monster row sets AttackType; skill slots whose range_type is 3 inherit it below.
        P3TIMonster _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterType);
        AttackType = (eAttackType)_tiMonster.range_type;

        // Must come before SetScaleData and everything else that reads P3Mob, which casts _P3Base.
        P3Monster _Monster = new P3Monster();
        _P3Base = _Monster;

        _Monster.index = _tiMonster.index;
        _Monster.name = _tiMonster.NSL_name();
        _Monster.iLv = _monster.level;
        _Monster.is_super = false;
        _Monster.grade = _monster.grade;

        _Monster.element = (eElement)_monster.element;
        _Monster.element_level = _monster.element_level;
        _Monster.element_count = 1;
        _Monster.tiMonster = _tiMonster;

        _Monster.iSN = _monster.sn;
        _Monster.hero_index = _tiMonster.hero_index;

        _Monster.Propensity = _monster.propensity_index;
        _Monster.stat_index = _monster.stat_index;

        // Stat slots: 1 max HP, 2 attack, 3 defence, 4 attack speed, 5 critical, 6 evade. Slot 0
        // is not written here.
        _Monster.arrCombatStats[2] = _monster.stat.attack;
        _Monster.arrCombatStats[3] = _monster.stat.defence;
        _Monster.arrCombatStats[1] = _monster.stat.max_hp;
        _Monster.arrCombatStats[4] = _monster.stat.attack_speed;
        _Monster.arrCombatStats[5] = _monster.stat.critical;
        _Monster.arrCombatStats[6] = _monster.stat.evade;

        _Monster.skill_index1 = _monster.skill1;
        _Monster.skill_index2 = _monster.skill2;

        // Any other formation value leaves IsFormationFront as it was.
        if (_monster.formation == dralelor.ePartyFormation.eFormationFront)
        {
            IsFormationFront = true;
        }
        else if (_monster.formation == dralelor.ePartyFormation.eFormationBack)
        {
            IsFormationFront = false;
        }

        // Only hero-based monsters (hero_index above 0) with a live GameObject get the hero's bone
        // textures.
        if (go && _Monster.hero_index > 0)
        {
            Util.ChangeHeroBoneTextureWithCharacter(go.GetComponentInChildren<SmoothMoves.BoneAnimation>(), _Monster.hero_index);
        }

        // Runs after _P3Base and the element are set; the scale it fills feeds BattleScale next,
        // e.g. battle_scale 1.2 gives (1.2, 1.2, 1).
        SetScaleData();

        BattleScale = new Vector3(_Monster.battle_scale, _Monster.battle_scale, 1.0f);

        InitAttackPosOffset();

        P3TISkill _skillData1 = null;
        P3TISkill _skillData2 = null;

        // For a positive skill index, the skill row fills the auto timer and skill data.
        // range_type 3 means the skill uses the monster's own AttackType; any other value is cast
        // directly.
        if (_Monster.skill_index1 > 0)
        {
            _skillData1 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _Monster.skill_index1);
            tiSkill[1] = _skillData1;
            AutoSkillData[1].initData((int)_skillData1.skill_type, 1);
            _P3Base.arrSkillDatas[1].InitSkillData(_skillData1);

            if (tiSkill[1].range_type == 3)
            {
                _P3Base.arrSkillDatas[1].AttackRangeType = AttackType;
            }
            else
            {
                _P3Base.arrSkillDatas[1].AttackRangeType = (eAttackType)tiSkill[1].range_type;
            }
        }
        else
        {
            // nSkillType 0 makes UpdateAutoSkillCoolTime skip this slot.
            AutoSkillData[1].nSkillType = 0;
            AutoSkillData[1].fSkillCoolTime = 0;
        }

        if (_Monster.skill_index2 > 0)
        {
            _skillData2 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _Monster.skill_index2);
            tiSkill[2] = _skillData2;
            AutoSkillData[2].initData((int)_skillData2.skill_type, 1);
            _P3Base.arrSkillDatas[2].InitSkillData(_skillData2);

            if (tiSkill[2].range_type == 3)
            {
                _P3Base.arrSkillDatas[2].AttackRangeType = AttackType;
            }
            else
            {
                _P3Base.arrSkillDatas[2].AttackRangeType = (eAttackType)tiSkill[2].range_type;
            }
        }
        else
        {
            AutoSkillData[2].nSkillType = 0;
            AutoSkillData[2].fSkillCoolTime = 0;
        }

        WeaponType = (eWeaponType)_tiMonster.weapon_type;

        ElementType = (int)_monster.element;

        iGrade = _Monster.grade;

        // Stats are recomputed before battle state and HP are set, so InitHP sees the final
        // values.
        _Monster.UpdateStat();
        _Monster.UpdateState_ForBattle();

        // With a server, HP starts at the server's current hp value, which can be below max_hp;
        // offline, InitHP runs without an argument.
        if (P3GlobalDatas.bUseServer)
        {
            InitHP((float)_monster.stat.hp);
        }
        else
        {
            InitHP();
        }
    }



    //몬스터. 생성시 데이터 초기화.
    public void InitMonsterData(int index, int level, GameObject go)
    {
        // Offline path: stats come from the CharacterStat and CharacterPropensity tables at the
        // given level.
        iMonsterType = index;

        P3TIMonster _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, index);

        P3Monster _Monster = new P3Monster();
        _P3Base = _Monster;

        _Monster.index = _tiMonster.index;
        _Monster.name = _tiMonster.NSL_name();
        _Monster.iLv = level;
        _Monster.is_super = false;
        // Element level is fixed at 1 on this path.
        _Monster.element_level = 1;
        _Monster.element_count = 1;
        _Monster.tiMonster = _tiMonster;
        _Monster.hero_index = _tiMonster.hero_index;

        if (go && _Monster.hero_index > 0)
        {
            Util.ChangeHeroBoneTextureWithCharacter(go.GetComponentInChildren<SmoothMoves.BoneAnimation>(), _Monster.hero_index);
        }

        // Fills stat_index and Propensity, which the next two lookups need, so it must stay before
        // them. This path does not call SetScaleData; scales come from GetMonsterData.
        SetMonsterDataFromDungeonTable();

        P3TICharacterStat _Tistat = (P3TICharacterStat)P3TableMgr.Instance.GetData(eTableType.CharacterStat, _Monster.stat_index);
        P3TICharacterPropensity _TiCharacterPropensity = (P3TICharacterPropensity)P3TableMgr.Instance.GetData(eTableType.CharacterPropensity, _Monster.Propensity);
        _Monster.tiCharacterPropensity = _TiCharacterPropensity;
        _Monster.tiCharacterStat = _Tistat;

        // Stat * Lv * Propensity

        int hp = _Tistat.hp + _Tistat.max_up_hp * (level - 1);
        // Each stat is base plus growth times (level - 1), from both the stat row and the
        // propensity row, then summed. For example, hp 100 with max_up_hp 10 at level 5 gives 140;
        // propensity hp 20 with up_hp 2 adds 28, so HP is 168. At level 1 only the base values
        // count.
        int att = _Tistat.att + _Tistat.max_up_att * (level - 1);
        int def = _Tistat.def + _Tistat.max_up_def * (level - 1);

        int PropensityHp = _TiCharacterPropensity.hp + _TiCharacterPropensity.up_hp * (level - 1);
        int PropensityAtt = _TiCharacterPropensity.att + _TiCharacterPropensity.up_att * (level - 1);
        int PropensityDef = _TiCharacterPropensity.def + _TiCharacterPropensity.up_def * (level - 1);

        hp += PropensityHp;
        att += PropensityAtt;
        def += PropensityDef;

        // Same slot layout as the server path; speed, critical and evade come straight from the
        // monster row and do not scale with level.
        _Monster.arrCombatStats[2] = att;
        _Monster.arrCombatStats[3] = def;
        _Monster.arrCombatStats[1] = hp;
        _Monster.arrCombatStats[4] = _tiMonster.attack_speed;
        _Monster.arrCombatStats[5] = _tiMonster.cri;
        _Monster.arrCombatStats[6] = _tiMonster.evade;

        // The row's element is decrypted with Util.Decrypt before being cast.
        _Monster.element = (eElement)Util.Decrypt(_tiMonster.element_type);
        AttackType = (eAttackType)_tiMonster.range_type;
        ElementType = (int)_Monster.element;
        ElementLevel = _Monster.element_level;
        WeaponType = (eWeaponType)_tiMonster.weapon_type;

        iGrade = _Monster.grade;

        // battle_scale here was filled by SetMonsterDataFromDungeonTable.
        BattleScale = new Vector3(_Monster.battle_scale, _Monster.battle_scale, 1.0f);

        InitAttackPosOffset();

        // Hero-based monsters take their trail type from the hero's resource name; others use this
        // GameObject's name.
        if (_Monster.hero_index > 0)
        {
            P3TICharacter _kCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, _tiMonster.hero_index);
            resourcename = _kCharacter.resource_name;
            TrailType = Util.GetTrailTypeAttack(resourcename);
        }
        else
        {
            TrailType = Util.GetTrailTypeAttack(name);
        }

        P3TISkill _skillData1 = null;
        P3TISkill _skillData2 = null;

        if (_Monster.skill_index1 > 0)
        {
            _skillData1 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _Monster.skill_index1);
            tiSkill[1] = _skillData1;
            AutoSkillData[1].initData((int)_skillData1.skill_type, 1);
            _P3Base.arrSkillDatas[1].InitSkillData(_skillData1);

            if (tiSkill[1].range_type == 3)
            {
                _P3Base.arrSkillDatas[1].AttackRangeType = AttackType;
            }
            else
            {
                _P3Base.arrSkillDatas[1].AttackRangeType = (eAttackType)tiSkill[1].range_type;
            }
        }
        else
        {
            AutoSkillData[1].nSkillType = 0;
            AutoSkillData[1].fSkillCoolTime = 0;
        }

        if (_Monster.skill_index2 > 0)
        {
            _skillData2 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _Monster.skill_index2);
            tiSkill[2] = _skillData2;
            AutoSkillData[2].initData((int)_skillData2.skill_type, 1);
            _P3Base.arrSkillDatas[2].InitSkillData(_skillData2);

            if (tiSkill[2].range_type == 3)
            {
                _P3Base.arrSkillDatas[2].AttackRangeType = AttackType;
            }
            else
            {
                _P3Base.arrSkillDatas[2].AttackRangeType = (eAttackType)tiSkill[2].range_type;
            }
        }
        else
        {
            AutoSkillData[2].nSkillType = 0;
            AutoSkillData[2].fSkillCoolTime = 0;
        }

        // Same finishing order as the server path, but HP always starts from InitHP().
        _Monster.UpdateStat();
        _Monster.UpdateState_ForBattle();
        InitHP();
    }


    /// <summary>
    /// Maps an animation type to a clip name, with idle_01 as the fallback. For character-type
    /// objects, every idle_01 result becomes battle_idle_01, including move, win, lose and default.
    /// </summary>
    public override string GetAniName(AniType ani_type)
    {
        string returnStr = "idle_01";
        switch (ani_type)
        {
            case AniType.eNone:         returnStr = "idle_01";    break;
            case AniType.eIdle:         returnStr = "idle_01";    break;
            case AniType.eAttack:       returnStr = "attack_01";  break;
            case AniType.eAttack_2:     returnStr = "attack_02";  break;
            case AniType.eMove:         returnStr = "idle_01";    break;
            case AniType.eHit:          returnStr = "hit_01";     break;
            case AniType.eDeath:        returnStr = "death";      break;


            case AniType.eSkillStart:   returnStr = "skill_start"; break;
            case AniType.eSkill1:       returnStr = "skill_01"; break;
            case AniType.eSkill2:       returnStr = "skill_02"; break;
            case AniType.eSkill3:       returnStr = "skill_03"; break;
            case AniType.eSkill4:       returnStr = "skill_04"; break;
            case AniType.eSkill5:       returnStr = "skill_05"; break;
            case AniType.eSkill6:       returnStr = "skill_06"; break;

            case AniType.eNormalIdle:   returnStr = "idle_01";   break;
            case AniType.eLose:         returnStr = "idle_01";   break;
            case AniType.eWin:          returnStr = "idle_01"; break;
            case AniType.eMoveFun:      returnStr = "idle_01"; break;

            // Sleep, stun, freeze and silence all map to the "empty" clip.
            case AniType.eSleep:
            case AniType.eStun:
            case AniType.eFreez:
            case AniType.eSilence:      returnStr = "empty";break;

            default:                    returnStr = "idle_01"; break;

    }
        if(IsAniObjTypeChar() && returnStr.Equals("idle_01"))
        {
            returnStr = "battle_idle_01";
        }

        return returnStr;
    }

    public override bool IsSpecialDoubleAttackChar()
    {
        return false;
    }

    /// <summary>
    /// monster_type 2 or 3 counts as a boss.
    /// </summary>
    public bool IsBossType()
    {
        if (P3Mob.monster_type == 2 || P3Mob.monster_type == 3)
            return true;

        return false;
    }

    /// <summary>
    /// Casts _P3Base on every read; it holds nothing useful until one of the Init...Data methods
    /// has assigned it.
    /// </summary>
    public P3Monster P3Mob
    {
        get { return (P3Monster)_P3Base; }
    }

    /// <summary>
    /// Sets x and y from field_scale; z stays 1. Hero-based monsters are mirrored on x, e.g.
    /// field_scale 0.8 gives (-0.8, 0.8, 1). The local position is reset to a fixed offset, and the
    /// collider change is scheduled one second later.
    /// </summary>
    public Transform ResizeForTile(Transform tran, int monster_index)
    {
        Vector3 vec = new Vector3(1.0f, 1.0f, 1.0f);

        vec.x = P3Mob.field_scale;
        vec.y = P3Mob.field_scale;

        if (P3Mob.hero_index > 0 && vec.x > 0)
        {
            vec.x = vec.x * -1;
        }

        tran.localPosition = new Vector3(0.0f, -10.0f, -2.0f);
        tran.localScale = vec;

        Invoke("Invoke_EnableBoxCollider", 1.0f);

        return tran;
    }

    /// <summary>
    /// Runs one second after ResizeForTile and turns BoxCollider off.
    /// </summary>
    void Invoke_EnableBoxCollider()
    {
        BoxCollider.enabled = false;
    }

    public void RotateForTile()
    {
        // Tilts the object -90 degrees around x for the tile view.
        gameObject.transform.localRotation = Quaternion.Euler(-90.0f, 0.0f, 0);
    }
    /// <summary>
    /// Invoked after the queue delay, so the monster may have died while waiting; if so, the auto
    /// data is reset and the enemy auto manager returns to Main instead of casting.
    /// </summary>
    void UseMonsterFirstSkill()
    {
        if (IsDeadState() == false)
        {
            UseSkill(1);
        }
        else
        {
            ResetAutoSkillData();
            NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
        }
    }

    void UseMonsterSecondSkill()
    {
        if (IsDeadState() == false)
        {
            UseSkill(2);
        }
        else
        {
            ResetAutoSkillData();
            NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
        }
    }


    /// <summary>
    /// Clears the name, then picks it. Character-type objects use fixed clip names. Others go
    /// through GetAniName, where eInvincible has no case and falls back to idle_01.
    /// </summary>
    public override void SetStateAniName(eSkillEffectType skilltype)
    {
        strStateAniName = string.Empty;
        if (IsAniObjTypeChar())
        {
            switch (skilltype)
            {
                case eSkillEffectType.INVINCIBLE: strStateAniName = "battle_idle_01"; break;
                case eSkillEffectType.SLEEP: strStateAniName = "idle_06"; break;
                case eSkillEffectType.STURN: strStateAniName = "idle_05"; break;
                case eSkillEffectType.FREEZE: strStateAniName = "empty"; break;
                case eSkillEffectType.SILENCE: strStateAniName = "talk"; break;
                default: strStateAniName = GetAniName(AniType.eIdle); break;
            }
        }
        else
        {
            switch (skilltype)
            {
                case eSkillEffectType.INVINCIBLE: strStateAniName = GetAniName(AniType.eInvincible); break;
                case eSkillEffectType.SLEEP: strStateAniName = GetAniName(AniType.eSleep); break;
                case eSkillEffectType.STURN: strStateAniName = GetAniName(AniType.eStun); break;
                case eSkillEffectType.FREEZE: strStateAniName = GetAniName(AniType.eFreez); break;
                case eSkillEffectType.SILENCE: strStateAniName = GetAniName(AniType.eSilence); break;
                default: strStateAniName = GetAniName(AniType.eIdle); break;
            }
        }
    }

    /// <summary>
    /// Each frame the cooldown drops by deltaTime and can go below zero while other conditions
    /// block the skill, e.g. 0.01 - 0.016 = -0.006. A slot fires only if its cooldown is at or
    /// below 0, the skill manager allows an action, and the slot is reserved. It is then marked
    /// eSkillReady and cast after fInQueueDelayTime.
    /// </summary>
    public override void UpdateAutoSkillCoolTime()
    {
        if (AutoSkillData[1].nSkillType > 0)
        {
            AutoSkillData[1].fSkillCoolTime -= Time.deltaTime;
            if (AutoSkillData[1].fSkillCoolTime <= 0 && NewSkillManager.Instance.IsSkillActionAvailable(this) == true
                && AutoSkillData[1].IsReservedState() == true)
            {
                if (IsDeadState() == false)
                {
                    AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eSkillReady;

                    //지연 뒤에 적이 끝났을 수도 있으니 체크.
                    Invoke("UseMonsterFirstSkill", AutoSkillData[1].fInQueueDelayTime);
                }
                else
                {
                    ResetAutoSkillData();
                    NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
                }
            }
        }

        if (AutoSkillData[2].nSkillType > 0)
        {
            AutoSkillData[2].fSkillCoolTime -= Time.deltaTime;
            if (AutoSkillData[2].fSkillCoolTime <= 0 && NewSkillManager.Instance.IsSkillActionAvailable(this) == true
                && AutoSkillData[2].IsReservedState() == true)
            {
                if (IsDeadState() == false)
                {
                    AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eSkillReady;

                    //지연 뒤에 적이 끝났을 수도 있으니 체크.
                    Invoke("UseMonsterSecondSkill", AutoSkillData[2].fInQueueDelayTime);
                }
                else
                {
                    ResetAutoSkillData();
                    NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.Main);
                }
            }
        }
    }
}
