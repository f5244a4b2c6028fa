/*
 * Models one owned hero: its serial, job, level, awaken and enchant progress, two skill slots, six
 * equipment slots and party membership, together with the stat formulas and list comparers built
 * on them. State comes from the binary serializer, from a dralelor.Hero record through
 * NProc_SetInfo, or from SetNewInfo and SetTempNewInfo. The setters call SetTableInfos to look up
 * table rows by iJobIndex, grade and level, then Load_Late, which runs UpdateStat to rebuild
 * combat stats. A freshly deserialized object has no table rows until Load_Late runs. Level
 * changes go through ProcLevelUp and ProcLevelDown locally, or through the NProc_ methods with
 * values from a response object; each path ends in UpdateStat.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// GetObjectData writes only the named keys. After deserialization every other field keeps its
/// initializer, because the private constructor does not chain to this() and so still runs field
/// initializers. That covers the table rows, iLevelUpRetryCount and the party flags.
/// </summary>
[Serializable]
public class P3Character : P3Base, ISerializable
{
	// tiCharacter.hero_type
	public enum eHERO_TYPE
	{
		/// <summary>
		/// CanEnchant and CanEvolution compare hero_type against the literal 1, so only this value
		/// can pass them.
		/// </summary>
		Hero = 1,			// 일반 영웅
		Paladin = 2,		// 리더(마스터) 영웅: 강화/진화 재료 불가
		Transformer = 3,	// 에테르 영웅: 다른 직업의 재료 가능
	}

	/// <summary>
	/// This is the key into the Character table. SetTableInfos derives every other table row from
	/// it, or from the row it finds.
	/// </summary>
	public int iJobIndex = 1;
	/// <summary>
	/// SetNewInfo draws a new serial only while this is 0. Compare uses it as the last tie-break.
	/// </summary>
	public long iSN;
	public int iElementLevel;
	public int iElementExp;
	/// <summary>
	/// This is an anti-cheat obscured value, so it is cast to int wherever it is written to
	/// SerializationInfo.
	/// </summary>
	public ObscuredInt iLevel = 0;
	/// <summary>
	/// ProcLevelUp refuses a retry once this reaches 5 and resets it to 0 on an ordinary level-up.
	/// </summary>
	public int iLevelUpRetryCount;
	[JsonIgnore]
	public ObscuredInt iMaxLevel = 30;
	public ObscuredInt iAwakenLevel = 0;
	[JsonIgnore]
	public ObscuredInt iMaxAwakenLevel = 0;
	public int iExp;
	/// <summary>
	/// Index 0 is never filled. Load_Late dereferences slots 1 and 2 without null checks, so both
	/// must be assigned before it runs.
	/// </summary>
	public P3Skill[] aSkill = new P3Skill[3];
	public bool bNew;
	[NonSerialized][JsonIgnore]
	public bool isTempCharacter;
	/// <summary>
	/// Holds the per-stat gains of the last level-up, indexed by eCombatStatType. ProcLevelDown
	/// subtracts them; null means there is nothing to undo.
	/// </summary>
	public int[] aUpStatForLevelDown;
	public bool bLevelUpStatIsAllMax = true;
	[JsonIgnore]
	public int iPartyMemberFlag;
	/// <summary>
	/// Indexed by the int value of eEquipSlotType. A null entry, or an item whose iIndex is 0,
	/// counts as an empty slot.
	/// </summary>
	public P3Item[] aEquipSlots = new P3Item[6];
	/// <summary>
	/// Slots 3 and 5 start locked. NProc_SetInfo later overwrites the Earring2 and Ring2 entries
	/// from the hero record.
	/// </summary>
	public bool[] aEquipSlotLock = new bool[] { false, false, false, true, false, true };
	public bool bRecvAllInfo = true;
	
	[JsonIgnore]
	public P3TICharacter tiCharacter;
	[JsonIgnore]
	public P3TILevel tiLevel;

	[JsonIgnore]
	public P3TICharacterAwaken tiCharacterAwaken;
	/// <summary>
	/// SetTableInfos fills these four rows. The ForAwaken pair supplies the per-level gains used
	/// above level 30.
	/// </summary>
	P3TICharacterStat _tiCharacterStat = null;
	P3TICharacterPropensity _tiCharacterPropensity = null;
	P3TICharacterStat _tiCharacterStatForAwaken = null;
	P3TICharacterPropensity _tiCharacterPropensityForAwaken = null;

	[JsonIgnore]
	public CharLook Look = new CharLook();
	
	/// <summary>
	/// ResetResultAniFlag clears these three flags together.
	/// </summary>
	[JsonIgnore]
	public bool Result_BattleDeath;
	[JsonIgnore]
	public bool Result_UsedSkill;
	[JsonIgnore]
	public bool Result_HPFull;
	
	public P3Character()
		: base()
	{
	}
	
	#region Load Save
	/// <summary>
	/// Reads back every key GetObjectData writes. SerializationInfo.GetValue throws if a key is
	/// missing, so both methods must keep the same key set.
	/// </summary>
	private P3Character(SerializationInfo info, StreamingContext context)
	{
		// iEnchantLevel and iEnchantAddRate are declared in the base class.
		iEnchantLevel						= (int)info.GetValue("iEnchantLevel", typeof(int));
		iEnchantAddRate						= (int)info.GetValue("iEnchantAddRate", typeof(int));
		iSN									= (long)info.GetValue("iSN", typeof(long));
		iJobIndex							= (int)info.GetValue("iJobIndex", typeof(int));
		iElementLevel						= (int)info.GetValue("iElementLevel", typeof(int));
		iElementExp							= (int)info.GetValue("iElementExp", typeof(int));
		iLevel								= (int)info.GetValue("iLevel", typeof(int));
		iAwakenLevel						= (int)info.GetValue("iAwakenLevel", typeof(int));
		iExp								= (int)info.GetValue("iExp", typeof(int));
		aSkill								= (P3Skill[])info.GetValue("aSkill", typeof(P3Skill[]));
		bNew								= (bool)info.GetValue("bNew", typeof(bool));
		aEquipSlots							= (P3Item[])info.GetValue("aEquipSlots", typeof(P3Item[]));
		aEquipSlotLock						= (bool[])info.GetValue("aEquipSlotLock", typeof(bool[]));
		bRecvAllInfo						= (bool)info.GetValue("bRecvAllInfo", typeof(bool));
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The int casts store plain integers, which matches the int reads in the deserializing
		// constructor.
		info.AddValue("iEnchantLevel", (int)iEnchantLevel);
		info.AddValue("iEnchantAddRate", (int)iEnchantAddRate);
		info.AddValue("iSN", iSN);
		info.AddValue("iJobIndex", iJobIndex);
		info.AddValue("iElementLevel", iElementLevel);
		info.AddValue("iElementExp", iElementExp);
		info.AddValue("iLevel", (int)iLevel);
		info.AddValue("iAwakenLevel", (int)iAwakenLevel);
		info.AddValue("iExp", iExp);
		info.AddValue("aSkill", aSkill);
		info.AddValue("bNew", bNew);
		info.AddValue("aEquipSlots", aEquipSlots);
		info.AddValue("aEquipSlotLock", aEquipSlotLock);
		info.AddValue("bRecvAllInfo", bRecvAllInfo);
	}
	
	/// <summary>
	/// Table rows come first because UpdateStat and Look.CopyFrom both read them. Each skill gets
	/// its owner link before UpdateEnchantEffect runs on it.
	/// </summary>
	public void Load_Late()
	{
		SetTableInfos();
		UpdateStat();

		for (int i = 1; i < 3; ++i)
		{
			aSkill[i].ownerCharacter = this;
			aSkill[i].UpdateEnchantEffect();
		}

		Look.CopyFrom(tiCharacter);
		if (isTempCharacter == true)
		{
			isTempCharacter = false;
		}
	}

	/// <summary>
	/// Returns 0 for an empty slot. GetSkillName treats 0 as no skill.
	/// </summary>
	[JsonIgnore]
	public int iSkillIndex1
	{
		get
		{
			if ( aSkill[1] != null )
			{
				return aSkill[1].iIndex;
			}
			return 0;
		}
	}

	[JsonIgnore]
	public int iSkillIndex2
	{
		get
		{
			if ( aSkill[2] != null )
			{
				return aSkill[2].iIndex;
			}
			return 0;
		}
	}

	/// <summary>
	/// Only slots 1 and 2 are valid. The name comes from the character row through NSL_skill_name,
	/// not from the skill object. With bWithEnchantLevel and a skill enchant of 2, the result is
	/// the name followed by "+2".
	/// </summary>
	public string GetSkillName(int iSkillSlot, bool bWithEnchantLevel=false)
	{
		if ( iSkillSlot <= 0 || iSkillSlot > 2 )
		{
			return string.Empty;
		}
		if (tiCharacter == null)
		{
			return string.Empty;
		}
		if ( iSkillSlot == 1 && iSkillIndex1 == 0 )
		{
			return string.Empty;
		}
		if ( iSkillSlot == 2 && iSkillIndex2 == 0 )
		{
			return string.Empty;
		}
		// The zero-index checks above guarantee aSkill[iSkillSlot] is non-null here.
		if ( bWithEnchantLevel == true && aSkill[iSkillSlot].iEnchantLevel > 0 )
		{
			return string.Format("{0}+{1}", tiCharacter.NSL_skill_name(iSkillSlot), aSkill[iSkillSlot].iEnchantLevel);
		}
		return tiCharacter.NSL_skill_name(iSkillSlot);
	}

	/// <summary>
	/// Returns true as soon as either skill slot reports CanEnchant at the current level.
	/// </summary>
	public bool IsEnchantAbleSkill()
	{
		if ( aSkill[1] != null )
		{
			if( aSkill[1].CanEnchant(iLevel) == true )
			{
				return true;
			}
		}
		if ( aSkill[2] != null )
		{
			if( aSkill[2].CanEnchant(iLevel) == true )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// skillindex indexes aSkill directly, so values outside 0 to 2 throw. The result is true only
	/// when the slot holds a skill with a tiSkill_Learn row.
	/// </summary>
	public bool IsHaveSkillLearn(int skillindex)
	{
		if ( aSkill[skillindex] == null )
		{
			return false;
		}

		if ( aSkill[skillindex].tiSkill_Learn == null )
		{
			return false;
		}

		return true;
	}
	#endregion

	#region set/update data
	/// <summary>
	/// If the job index has no Character row, the method returns before touching any other row, so
	/// earlier rows stay in place. The stat pair loads only when stat_index is positive, and the
	/// propensity pair only when propensity_index is positive. The awaken variants load alongside
	/// them without a check of their own index. The level row is keyed by iLevel and the awaken row
	/// by grade.
	/// </summary>
	public void SetTableInfos()
	{
		tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, iJobIndex);
		if ( tiCharacter == null )
		{
			return;
		}
		if (tiCharacter.stat_index > 0)
		{
			_tiCharacterStat = (P3TICharacterStat)P3TableMgr.Instance.GetData(eTableType.CharacterStat, tiCharacter.stat_index);
			_tiCharacterStatForAwaken = (P3TICharacterStat)P3TableMgr.Instance.GetData(eTableType.CharacterStat, tiCharacter.awaken_stat_index);
		}
		if (tiCharacter.propensity_index > 0)
		{
			_tiCharacterPropensity = (P3TICharacterPropensity)P3TableMgr.Instance.GetData(eTableType.CharacterPropensity, tiCharacter.propensity_index);
			_tiCharacterPropensityForAwaken = (P3TICharacterPropensity)P3TableMgr.Instance.GetData(eTableType.CharacterPropensity, tiCharacter.awaken_propensity_index);
		}
		tiLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, iLevel);

		if (tiCharacter != null)
		{
			tiCharacterAwaken = (P3TICharacterAwaken)P3TableMgr.Instance.GetData(eTableType.CharacterAwaken, tiCharacter.grade);
		}
	}

	/// <summary>
	/// Stats depend on the enchant level through the base class, so they are rebuilt right after
	/// the values change.
	/// </summary>
	public void SetEnchantInfos(int iEnchantLevel, int iEnchantAddRate)
	{
		this.iEnchantLevel = iEnchantLevel;
		this.iEnchantAddRate = iEnchantAddRate;
		
		UpdateStat();
	}
	
	/// <summary>
	/// SetNewInfo keeps the serial because iSN is already set. It resets level, enchant and
	/// experience, and rebuilds both skills from the evolved job's defaults.
	/// </summary>
	public void Evolution()
	{
		SetNewInfo(tiCharacter.evo_index, true);
	}
	
	/// <summary>
	/// The gain starts at 40 and is divided, using integer division, by the level gap plus one. For
	/// example, own level 5 and material level 3 give 40 / 3 = 13. Reaching 100 adds one level and
	/// resets experience to 0, dropping any overflow: 80 + 40 becomes level+1 with 0 experience.
	/// </summary>
	public void ElementExpUp(int iMaterialElementLevel, out bool isElementLevelUp)
	{
		// MaterialCharacter의 ElementLevel이 나보다 크거나 같으면 1배 -> Penaltys
		int iElementExpUp = 40;
		if ( iElementLevel > iMaterialElementLevel )
		{
			iElementExpUp = iElementExpUp / (iElementLevel-iMaterialElementLevel+1);
		}
		
		iElementExp += iElementExpUp;
		if (iElementExp >= 100)
		{
			++iElementLevel;
			iElementExp = 0;
			isElementLevelUp = true;
			return;
		}
		isElementLevelUp = false;
	}	

	/// <summary>
	/// FindEquipSlot only returns Earring, Ring or Relic, so this checks the item type and not
	/// whether any slot is free or unlocked.
	/// </summary>
	public bool CanEquip(P3Item item)
	{
		if (FindEquipSlot(item) == eEquipSlotType._None)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Grade 5 opens only Ring2, and grade 6 opens Ring2 and Earring2. Every other grade and slot
	/// returns false, as does a missing character row.
	/// </summary>
	public bool CanExtendEquipSlot(eEquipSlotType equipSlot)
	{
		if (tiCharacter == null)
		{
			return false;
		}
		
		if (tiCharacter.grade == 5 && equipSlot == eEquipSlotType.Ring2)
		{
			return true;
		}

		//6성 시 Ring, Earring 추가
		if (tiCharacter.grade == 6)
		{
			if (equipSlot == eEquipSlotType.Ring2 || equipSlot == eEquipSlotType.Earring2)
			{
				return true;
			}	
		}

		return false;
	}

	//해당 슬롯에 장착품이 있는지
	public bool IsHaveEnchantAbleItem(eEquipSlotType type)
	{
		int equipIndex = (int)type;

		if (!aEquipSlotLock[equipIndex] && aEquipSlots[equipIndex] != null && aEquipSlots[equipIndex].iEnchantLevel < P3Constant.ITEM_ENCHANT__MAX_LEVEL)
		{
			return true;
		}

		return false;
	}

	//빈 귀걸이인가?
	public bool IsEquipSlotByEarring()
	{
		int slotIndex = (int)eEquipSlotType.Earring;
		if (!aEquipSlotLock[slotIndex] && aEquipSlots[slotIndex] == null)
		{
			return true;
		}

		slotIndex = (int)eEquipSlotType.Earring2;
		if (!aEquipSlotLock[slotIndex] && aEquipSlots[slotIndex] == null)
		{
			return true;
		}

		return false;
	}
	
	//빈 반지인가?
	public bool IsEquipSlotByRing()
	{
		int slotIndex = (int)eEquipSlotType.Ring;
		if (!aEquipSlotLock[slotIndex] && aEquipSlots[slotIndex] == null)
		{
			return true;
		}
		
		slotIndex = (int)eEquipSlotType.Ring2;
		if (!aEquipSlotLock[slotIndex] && aEquipSlots[slotIndex] == null)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The item's table row must be present. Its item_type is stored encrypted and is decrypted
	/// before mapping.
	/// </summary>
	public eEquipSlotType FindEquipSlot(P3Item equipItem)
	{
		return FindEquipSlot((eItemType)Util.Decrypt(equipItem.tiItem.item_type));
	}

	/// <summary>
	/// Only three item types map to a slot, and always to the first slot of each kind, never
	/// Earring2 or Ring2. Everything else maps to _None.
	/// </summary>
	public eEquipSlotType FindEquipSlot(eItemType itemType)
	{
		switch (itemType)
		{
		case eItemType.Earring:
			{
				return eEquipSlotType.Earring;
			}
		case eItemType.Ring:
			{
				return eEquipSlotType.Ring;
			}
		case eItemType.Relic:
			{
				return eEquipSlotType.Relic;
			}
		default:
			{
				return eEquipSlotType._None;
			}
		}
	}
	
	/// <summary>
	/// The lock is checked before the inventory removal, so a locked slot leaves the inventory
	/// unchanged. removeInvenItem is the object taken out of the inventory, and equipItem is the
	/// object stored in the slot. The slot is assigned directly.
	/// </summary>
	public bool Equip(eEquipSlotType equipSlotType, P3Item equipItem, P3Item removeInvenItem)
	{
		if (aEquipSlotLock[(int)equipSlotType] == true)
		{
			Debug.Log("@@@ Equip. equipItem lock. " + equipSlotType);
			return false;
		}

		if (P3GameMgr.Instance.invenMgr.RemoveItem(removeInvenItem) == false)	//인벤에서 Remove실패
		{
			Debug.Log("@@@ Equip. equipItem remove fail from inven.");
			return false;
		}
		
		aEquipSlots[(int)equipSlotType] = equipItem;
		UpdateStat();
		return true;
	}
	
	/// <summary>
	/// Empty slots and items with iIndex 0 return false with no change. Otherwise the item goes
	/// back to the inventory before the slot is cleared and stats are rebuilt.
	/// </summary>
	public bool UnEquip(eEquipSlotType equipSlotType)
	{
		P3Item equipItem = aEquipSlots[(int)equipSlotType];
		if (equipItem == null)
		{
			return false;
		}
		
		if (equipItem.iIndex == 0) //없는 인덱스는 리턴
		{
			return false;
		}

		P3GameMgr.Instance.invenMgr.AddItem(equipItem);
		
		aEquipSlots[(int)equipSlotType] = null;
		UpdateStat();
		return true;
	}

	/// <summary>
	/// Adds each occupied slot's stats onto arrEquipStats without resetting the array first, so
	/// repeated calls accumulate.
	/// </summary>
	public void UpdateEquipStat_ForTest()
	{
		for (int i = (int)eEquipSlotType.Relic; i < 6; i++)
		{
			if ( aEquipSlots[i] == null || aEquipSlots[i].iIndex == 0 )
			{
				continue;
			}
			
			P3Item equipItem = aEquipSlots[i];
			for (int j = (int)eCombatStatType.HP; j < 8; j++)
			{
				arrEquipStats[j] += equipItem.GetCombatStat((eCombatStatType)j);
			}
		}
	}
	#endregion

	#region update status
	/// <summary>
	/// For each stat index below 8, the level-1 value is the sum of the stat row, the propensity
	/// row and the character base. Up to level 30 it grows by one per-level gain per level above 1.
	/// Beyond 30, levels 2 to 30 use the normal gain and each level past 30 uses the awaken rows'
	/// gain. Example: base 100, normal gain 5, awaken gain 8 gives 245 at level 30 and 100 + 145 +
	/// 40 = 285 at level 35.
	/// </summary>
	public override void UpdateStat()
	{
		if (tiCharacter == null)
		{
			return;
		}
		if (_tiCharacterStat == null || _tiCharacterPropensity == null || _tiCharacterStatForAwaken==null || _tiCharacterPropensityForAwaken==null)
		{
			return;
		}

		// Example: awaken level 2 with an increase of 10 per awaken gives a level cap of 50.
		// tiCharacterAwaken is read here without a null check.
		iMaxLevel = 30 + (iAwakenLevel * tiCharacterAwaken.awaken_increase_level);
		iMaxAwakenLevel = (tiCharacterAwaken.awaken_max_level - 30) / tiCharacterAwaken.awaken_increase_level;
		for(int i = (int)eCombatStatType.HP ; i < 8 ; ++i)
		{
			//1 레벨 스탯 : 캐릭터 순정 스텟 + 전직 보너스 스텟 + 캐릭터 타입 기본 성향 보너스 스텟
			arrCombatStats[i] = _tiCharacterStat.aCombatStats[i] + _tiCharacterPropensity.aCombatStats[i] + tiCharacter.aCombatStat_Base[i];
			if (iLevel>30)
			{
				//성장 스텟 : (29 * (레벨 별 추가 스텟량 (전직 스텟 표만 적용) + 직업 성향 레벨 추가 스텟량 + 캐릭터 타입 레벨 별 추가 스텟량) + (각성 레벨 - 30) * (레벨 별 추가 스텟량 (각성 스텟 표만 적용) + 직업 성향 레벨 추가 스텟량 + 캐릭터 타입 레벨 별 추가 스텟량)
				arrCombatStats[i] += 29 * (_tiCharacterStat.aUpCombatStats_Max[i] + _tiCharacterPropensity.aUpCombatStats[i] + tiCharacter.aCombatStat_UpByLevel[i])
										+ (iLevel-30) * (_tiCharacterStatForAwaken.aUpCombatStats_Max[i] + _tiCharacterPropensityForAwaken.aUpCombatStats[i] + tiCharacter.aCombatStat_UpByLevel[i]);
			}
			else
			{
				//성장 스텟 : (레벨 별 추가 스텟량 (전직 스텟 표만 적용) + 직업 성향 레벨 추가 스텟량 + 캐릭터 타입 레벨 별 추가 스텟량)
				arrCombatStats[i] += (iLevel-1) * (_tiCharacterStat.aUpCombatStats_Max[i] + _tiCharacterPropensity.aUpCombatStats[i] + tiCharacter.aCombatStat_UpByLevel[i]);
			}
		}
		// These flat table values replace whatever the loop above wrote for these stat types.
		arrCombatStats[(int)eCombatStatType.AttackSpeed] = tiCharacter.attack_speed;
		arrCombatStats[(int)eCombatStatType.Cri] = tiCharacter.cri;
		arrCombatStats[(int)eCombatStatType.Evade] = tiCharacter.evade;
		
		// Equipment stats and relic options are added to arrTempTotalCombatStats only after the
		// base class update has run. UpdateStatLate runs last, on the combined values.
		base.UpdateStat();

		//장비스탯 추가
		for (int i = (int)eEquipSlotType.Relic; i < 6; i++)
		{
			if ( aEquipSlots[i] == null || aEquipSlots[i].iIndex == 0 )
			{
				continue;
			}
			
			P3Item equipItem = aEquipSlots[i];
			for (int j = (int)eCombatStatType.HP; j < 8; j++)
			{
				arrTempTotalCombatStats[j] += equipItem.GetCombatStat((eCombatStatType)j);
			}
		}
		
		// 장신구 능력치 체크
		if ( aEquipSlots[(int)eEquipSlotType.Relic] != null )
		{
			P3Item equipItem = aEquipSlots[(int)eEquipSlotType.Relic];
			
			switch( (eItemOptType)Util.Decrypt(equipItem.tiItem.item_opt_type) )
			{
			case eItemOptType.ExMeleeDamage :
			case eItemOptType.ExMeleeDamageReduce :
				// skip
				break;
			case eItemOptType.Critical :
				arrTempTotalCombatStats[(int)eCombatStatType.Cri] += equipItem.GetItemOptRate((eItemOptType)Util.Decrypt(equipItem.tiItem.item_opt_type));
				break;
			case eItemOptType.Evade :
				arrTempTotalCombatStats[(int)eCombatStatType.Evade] += equipItem.GetItemOptRate((eItemOptType)Util.Decrypt(equipItem.tiItem.item_opt_type));
				break;
			}
		}

		UpdateStatLate();
	}

	private int GetElementLevelForNewCharacter()
	{
		return 1;
	}

	/// <summary>
	/// The job index must have a Character row, because the default skill types are read from it
	/// right after SetTableInfos. Awaken level and equipment are left as they were.
	/// </summary>
	public void SetNewInfo(int iNewJobIndex, bool bNew = false, bool bEvolve=false)
	{
		if (iSN == 0)
		{
			iSN = P3GameMgr.Instance.iNextNewSN++;
		}
		
		iJobIndex = iNewJobIndex;
		iElementLevel				= GetElementLevelForNewCharacter();
		iLevel						= 1;
		iEnchantLevel				= 0;
		iExp						= 0;
		
		SetTableInfos();

		aSkill[1] = new P3Skill();
		aSkill[1].SetSkill(this, 1, tiCharacter.default_skill_type, 0, 0);
		aSkill[2] = new P3Skill();
		aSkill[2].SetSkill(this, 2, tiCharacter.default_skill_type2, 0, 0);
		
		this.bNew = bNew;
		
		Load_Late();
	}

	/// <summary>
	/// The global new-character count is recomputed only when the flag actually changes.
	/// </summary>
	public void DisableNewFlag()
	{
		if (bNew == true)
		{
			bNew = false;
			P3GlobalDatas.UpdateNewCharacterCount();
		}
	}

	/// <summary>
	/// Always takes a fresh serial, unlike SetNewInfo. If all table rows load, the UpdateStat call
	/// inside Load_Late recomputes arrCombatStats over the values seeded here.
	/// </summary>
	public void SetTempNewInfo()
	{
		iSN							= P3GameMgr.Instance.iNextNewSN++;
		iJobIndex					= Util.GetRandom(1, P3TableMgr.Instance.GetCount(eTableType.Character));
		iElementLevel				= GetElementLevelForNewCharacter(); 
		iLevel						= Util.GetRandom(1, 30);
		iEnchantLevel				= 0;
		arrCombatStats[1] = 1;
		arrCombatStats[3] = 1;
		arrCombatStats[6] = 1;
		iExp						= 100;
		
		SetTableInfos();

		aSkill[1] = new P3Skill();
		aSkill[1].SetSkill(this, 1, tiCharacter.default_skill_type, 0, 0);
		aSkill[2] = new P3Skill();
		aSkill[2].SetSkill(this, 2, tiCharacter.default_skill_type2, 0, 0);
		
		Load_Late();
	}

	/// <summary>
	/// Copies a dralelor.Hero record field by field. Load_Late then runs UpdateStat, which
	/// recomputes arrCombatStats from the tables whenever every row is loaded, so the stat values
	/// copied here last only while a row is missing.
	/// </summary>
	public void NProc_SetInfo(dralelor.Hero hero, bool bNew)
	{
		iSN							= hero.sn;
		iJobIndex					= hero.job_index;
		iElementLevel				= hero.element_level;
		iLevel						= hero.job_level; //캐릭터 레벨
		iAwakenLevel				= hero.wake_up_level; //각성
		iEnchantLevel				= hero.enchant_level; //인챈트 레벨
		iEnchantAddRate				= hero.enchant_point; //인챈트 확률
		iExp						= hero.exp;
		iLevelUpRetryCount			= hero.try_level_up_count;
		
		SetTableInfos();

		aSkill[1] = new P3Skill();
		aSkill[1].NProc_SetSkill(this, 1, hero.skill1);
		aSkill[2] = new P3Skill();
		aSkill[2].NProc_SetSkill(this, 2, hero.skill2);
		
		this.bNew = bNew;
		
		arrCombatStats[1] = hero.stat.hp;
		arrCombatStats[2] = hero.stat.attack;
		arrCombatStats[3] = hero.stat.defence;
		// A positive previous HP marks a level-up that can still be undone. The previous HP,
		// attack and defence become the undo record; otherwise the record is cleared.
		if (hero.prev_stat.hp > 0)
		{
			if (aUpStatForLevelDown == null)
			{
				aUpStatForLevelDown = new int[8];
			}
			aUpStatForLevelDown[(int)eCombatStatType.HP] = hero.prev_stat.hp;
			aUpStatForLevelDown[(int)eCombatStatType.Attack] = hero.prev_stat.attack;
			aUpStatForLevelDown[(int)eCombatStatType.Defence] = hero.prev_stat.defence;
		}
		else
		{
			aUpStatForLevelDown = null;
		}

		// The record's five item fields are gathered by slot index so that one loop can fill every
		// slot. An entry that is null or has code 0 clears its slot, and any index in the loop
		// range not assigned here stays null.
		dralelor.EquipItem[] aEquipItem = new dralelor.EquipItem[6];
		aEquipItem[(int)eEquipSlotType.Relic] = hero.relic;
		aEquipItem[(int)eEquipSlotType.Earring] = hero.ear_ring1;
		aEquipItem[(int)eEquipSlotType.Earring2] = hero.ear_ring2;
		aEquipItem[(int)eEquipSlotType.Ring] = hero.ring1;
		aEquipItem[(int)eEquipSlotType.Ring2] = hero.ring2;

		for (int i = (int)eEquipSlotType.Relic; i < 6; i++)
		{
			if ( aEquipItem[i] != null && aEquipItem[i].code != 0 )
			{
				dralelor.EquipItem equipInfo = aEquipItem[i];
				
				P3Item item = new P3Item();
				item.Set(equipInfo);
				aEquipSlots[i] = item;
			}
			else
			{
				aEquipSlots[i] = null;
			}
		}
		
		// Earring2 and Ring2 stay locked unless the record marks them open.
		aEquipSlotLock[(int)eEquipSlotType.Earring2] = (hero.is_open_ear_ring == false);
		aEquipSlotLock[(int)eEquipSlotType.Ring2] = (hero.is_open_ring == false);
		
		bRecvAllInfo				= true;
		
		Load_Late();
	}

	#endregion

	#region level info
	/// <summary>
	/// Returns the experience this level needs at this hero's grade. When a row is missing, the
	/// 999999 fallback keeps ProcLevelUp's experience check from passing.
	/// </summary>
	public int GetLevelUpExpValue()
	{
		if (tiLevel != null && tiCharacter != null)
		{
			return tiLevel.aLevelUpExpByGrade[tiCharacter.grade];
		}

		return 999999;
	}
	
	/// <summary>
	/// Returns the gain for one level step from the current level. At level 30 and above it uses
	/// the awaken rows, matching UpdateStat, where level 31 is the first awaken-rate step. A
	/// positive enchant scales the gain; for example, a gain of 5 with enchant 2 and a rate of 0.1
	/// becomes 5 × 1.2 = 6.
	/// </summary>
	public float GetStatIncreaseValueWhenLevelUp(eCombatStatType combatStatType)
	{
		if (tiCharacter == null || _tiCharacterStat == null || _tiCharacterPropensity == null || _tiCharacterStatForAwaken == null || _tiCharacterPropensityForAwaken == null)
		{
			return 0;
		}
		
		int combatStatTypeInt = (int)combatStatType;
		float addStatValue = 0;
		if (iLevel>=30)
		{
			addStatValue = _tiCharacterStatForAwaken.aUpCombatStats_Max[combatStatTypeInt] + _tiCharacterPropensityForAwaken.aUpCombatStats[combatStatTypeInt] + tiCharacter.aCombatStat_UpByLevel[combatStatTypeInt];
		}
		else
		{
			addStatValue = _tiCharacterStat.aUpCombatStats_Max[combatStatTypeInt] + _tiCharacterPropensity.aUpCombatStats[combatStatTypeInt] + tiCharacter.aCombatStat_UpByLevel[combatStatTypeInt];	
		}
		
		if (iEnchantLevel > 0)
		{
			return addStatValue * ( 1.0f + iEnchantLevel * Util.GetHeroStatIncreaseRateByEnchant( (eCombatStatType)combatStatTypeInt ) );	
		}
		
		return addStatValue;
	}
	
	/// <summary>
	/// Applies UpdateStat's level formula to any level and then the enchant multiplier. It does no
	/// null checks of its own, so callers check the rows first.
	/// </summary>
	private float GetCombatStatByTempLevel(int iTempLevel, eCombatStatType combatStatType)
	{	
		int combatStatTypeInt = (int)combatStatType;
		float combatStat = 0;
		combatStat = _tiCharacterStat.aCombatStats[combatStatTypeInt] + _tiCharacterPropensity.aCombatStats[combatStatTypeInt] + tiCharacter.aCombatStat_Base[combatStatTypeInt];
		if (iTempLevel>30)
		{
			combatStat += 29 * (_tiCharacterStat.aUpCombatStats_Max[combatStatTypeInt] + _tiCharacterPropensity.aUpCombatStats[combatStatTypeInt] + tiCharacter.aCombatStat_UpByLevel[combatStatTypeInt])
							+ (iTempLevel-30) * (_tiCharacterStatForAwaken.aUpCombatStats_Max[combatStatTypeInt] + _tiCharacterPropensityForAwaken.aUpCombatStats[combatStatTypeInt] + tiCharacter.aCombatStat_UpByLevel[combatStatTypeInt]);
		}
		else
		{
			combatStat += (iTempLevel-1) * (_tiCharacterStat.aUpCombatStats_Max[combatStatTypeInt] + _tiCharacterPropensity.aUpCombatStats[combatStatTypeInt] + tiCharacter.aCombatStat_UpByLevel[combatStatTypeInt]);	
		}
		
		if (iEnchantLevel > 0)
		{
			return combatStat * ( 1.0f + iEnchantLevel * Util.GetHeroStatIncreaseRateByEnchant( (eCombatStatType)combatStatTypeInt ) );	
		}

		return combatStat;
	}
	
	/// <summary>
	/// Returns the stat at iLevelTo minus the stat at the current level, each truncated to int
	/// before subtracting. For example, 245 at the current level and 253 at the target level give
	/// 8.
	/// </summary>
	public int GetStatIncreaseValueWhenLevelUp(eCombatStatType combatStatType, int iLevelTo)
	{
		if (tiCharacter == null || _tiCharacterStat == null || _tiCharacterPropensity == null || _tiCharacterStatForAwaken == null || _tiCharacterPropensityForAwaken == null)
		{
			return 0;
		}
		
		int combatStatTypeInt = (int)combatStatType;
		float addToStatValue = GetCombatStatByTempLevel(iLevel, combatStatType);
		float addFromStatValue = GetCombatStatByTempLevel(iLevelTo, combatStatType);
		
		return (int)addFromStatValue  - (int)addToStatValue;
	}
	
	/// <summary>
	/// A retry undoes the last level-up through ProcLevelDown, then sets experience to exactly the
	/// requirement so the subtraction below leaves 0. Retries stop at 5. An ordinary level-up needs
	/// enough experience; at the level cap the experience is discarded instead.
	/// </summary>
	public void ProcLevelUp(bool isRetry, bool isUseCash=false)
	{
		if (isRetry == true)
		{
			if (iLevelUpRetryCount >= 5)
			{
				Debug.Log("@@@ ProcLevelUp Retry. iLevelUpRetryCount : " + iLevelUpRetryCount );
				return;
			}
			ProcLevelDown();
			iExp = GetLevelUpExpValue();
			++iLevelUpRetryCount;
		}
		else
		{
			if (iExp < GetLevelUpExpValue())
			{
				return;
			}
			if (iLevel >= iMaxLevel)
			{
				iExp = 0;
				return;
			}
			
			iLevelUpRetryCount = 0;
		}
		
		int[] aUpStat = new int[8];
		bLevelUpStatIsAllMax = true;
		
		// tiLevel still refers to the old level here, so the old level's requirement is
		// subtracted. For example, 130 experience against a requirement of 100 leaves 30.
		iExp -= GetLevelUpExpValue();
		++iLevel;
		tiLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, iLevel);
	
		for(int i = (int)eCombatStatType.HP ; i < 8 ; ++i)
		{
			int addStatValue = (int)GetStatIncreaseValueWhenLevelUp((eCombatStatType)i);
			if (addStatValue == 0)
			{
				continue;
			}
			
			if (iLevelUpRetryCount >= 5)
			{
				aUpStat[i] = addStatValue;
			}
			else
			{
				if (isRetry == true && isUseCash == true)
				{
					aUpStat[i] = addStatValue;	
				}
				else
				{
					aUpStat[i] = addStatValue;
					if (bLevelUpStatIsAllMax == true && aUpStat[i] != addStatValue)
					{
						bLevelUpStatIsAllMax = false;
					}
				}
			}

			// Each applied gain is also kept in aUpStat, which becomes the undo record for
			// ProcLevelDown.
			arrCombatStats[i] += aUpStat[i];
		}

		aUpStatForLevelDown = aUpStat;

		// A retry whose gains were all at their maximum sets the counter to 5, which blocks
		// further retries.
		if (isRetry == true && bLevelUpStatIsAllMax == true)
		{
			iLevelUpRetryCount = 5;
		}

		ProcLevelUpComplete();
	}

	/// <summary>
	/// Level, experience, HP, attack and defence come from the response, and the response's gains
	/// become the undo record. The all-max flag is cleared at the first stat whose response gain
	/// differs from the locally computed gain.
	/// </summary>
	public void NProc_LevelUp(dralelor.ResHeroLevelUp res)
	{
		iLevel = res.level;
		tiLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, iLevel);
		iExp = res.currentExp;
		iLevelUpRetryCount = 0;
	
		arrCombatStats[1] = res.current_stat.hp;
		arrCombatStats[2] = res.current_stat.attack;
		arrCombatStats[3] = res.current_stat.defence;

		int[] aUpStat = new int[8];
		aUpStat[1] = res.up_stat.hp;
		aUpStat[2] = res.up_stat.attack;
		aUpStat[3] = res.up_stat.defence;
		aUpStatForLevelDown = aUpStat;


		bLevelUpStatIsAllMax = true;
		for(int i = (int)eCombatStatType.HP ; i < 8 ; ++i)
		{
			int addStatValue = (int)GetStatIncreaseValueWhenLevelUp((eCombatStatType)i);
			if (addStatValue == 0)
			{
				continue;
			}
			
			if (bLevelUpStatIsAllMax == true && aUpStat[i] != addStatValue)
			{
				bLevelUpStatIsAllMax = false;
				break;
			}
		}
		
		ProcLevelUpComplete();
	}

	/// <summary>
	/// Matches NProc_LevelUp, except the retry counter is taken from the response instead of being
	/// reset.
	/// </summary>
	public void NProc_RetryLevelUp(dralelor.ResTryHeroLevelUp res)
	{
		iLevel = res.level;
		tiLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, iLevel);
		iExp = res.exp;
		iLevelUpRetryCount = res.try_level_up_count;

		arrCombatStats[1] = res.current_stat.hp;
		arrCombatStats[2] = res.current_stat.attack;
		arrCombatStats[3] = res.current_stat.defence;

		int[] aUpStat = new int[8];
		aUpStat[1] = res.up_stat.hp;
		aUpStat[2] = res.up_stat.attack;
		aUpStat[3] = res.up_stat.defence;
		aUpStatForLevelDown = aUpStat;


		bLevelUpStatIsAllMax = true;
		for(int i = (int)eCombatStatType.HP ; i < 8 ; ++i)
		{
			int addStatValue = (int)GetStatIncreaseValueWhenLevelUp((eCombatStatType)i);
			if (addStatValue == 0)
			{
				continue;
			}
			
			if (bLevelUpStatIsAllMax == true && aUpStat[i] != addStatValue)
			{
				bLevelUpStatIsAllMax = false;
				break;
			}
		}

		ProcLevelUpComplete();
	}
	
	/// <summary>
	/// Stats are recomputed from the tables once the level has changed.
	/// </summary>
	public void ProcLevelUpComplete()
	{
		UpdateStat();
	}

	/// <summary>
	/// This is a one-step undo. Without a record it does nothing; after running it clears the
	/// record, so a second call is also a no-op. Experience is set to 0 and the level row is
	/// reloaded for the lowered level.
	/// </summary>
	public void ProcLevelDown()
	{
		if (aUpStatForLevelDown == null)
		{
			return;
		}

		--iLevel;
	
		for(int i = (int)eCombatStatType.HP ; i < 8 ; ++i)
		{
			if (aUpStatForLevelDown[i] == 0)
			{
				continue;
			}

			arrCombatStats[i] = arrCombatStats[i] - aUpStatForLevelDown[i];
		}
		iExp = 0;
		tiLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, iLevel);
		aUpStatForLevelDown = null;
		
		UpdateStat();
	}

	/// <summary>
	/// Runs only when a local undo record exists, even though level, experience and stats come from
	/// the hero record.
	/// </summary>
	public void NProc_LevelDown(dralelor.Hero hero)
	{
		if (aUpStatForLevelDown == null)
		{
			return;
		}
		
		iLevel = hero.job_level; //캐릭터 레벨
		tiLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, iLevel);
		iExp = hero.exp;
		
		arrCombatStats[1] = hero.stat.hp;
		arrCombatStats[2] = hero.stat.attack;
		arrCombatStats[3] = hero.stat.defence;
		
		aUpStatForLevelDown = null;
		
		UpdateStat();
	}

	#endregion
	
	#region PartyMember Flag
	public bool IsPartyMember()
	{
		return (iPartyMemberFlag > 0);
	}
	public void AddPartyMemberFlag(int iPartyIndex)
	{
		// Only the low five bits of the index select the bit, so party 33 sets the same bit as
		// party 1.
		iPartyMemberFlag = iPartyMemberFlag | (int)(1 << (iPartyIndex & 0x1F));	// 1 shift iPartyIndex%32 times
	}
	public void RemovePartyMemberFlag(int iPartyIndex)
	{
		iPartyMemberFlag = iPartyMemberFlag & ~(int)(1 << (iPartyIndex & 0x1F));
	}
	
	/// <summary>
	/// Scans indices 0 through iPartyCount inclusive and returns the lowest set bit, or -1 when
	/// none is found in that range.
	/// </summary>
	public int GetFirstPartyIndex()
	{
		if (iPartyMemberFlag <= 0)
		{
			return -1;
		}
		
		for (int i=0; i<=P3GameMgr.Instance.partyListMgr.iPartyCount; i++)
		{
			if ((iPartyMemberFlag & (int)(1 << (i & 0x1F)))>0)
			{
				return i;
			}
		}
		return -1;
	}
	#endregion
	
	#region Combine_Compose, Enchant, Evolution
	/// <summary>
	/// The base experience comes from the material's grade constant plus its level row's grade
	/// bonus. The material's character and level rows must both be loaded. Example: base 200,
	/// target grade 4, material grade 2 and a penalty constant of 10 give 200 × 0.8 = 160; a
	/// different element halves that to 80; an exp_multiple of 1 leaves 80 after truncation.
	/// </summary>
	public int GetComposeExp(P3Character materialCharacter)
	{
		float exp = P3Constant.aLEVELUP_EXP_GRADE[materialCharacter.tiCharacter.grade] + materialCharacter.tiLevel.aGradeBonusExps[materialCharacter.tiCharacter.grade];
		
		// 재료가 더 낮은 등급이면 패널티 적용
		if (tiCharacter.grade > materialCharacter.tiCharacter.grade)
		{
			float penalty = ((tiCharacter.grade-materialCharacter.tiCharacter.grade)*P3Constant.LEVELUP_EXP_GRADE_PENALTY); // Pentalty
			exp *= 1.0f - penalty*0.01f;
		}
		
		// 속성이 다르면 50%
		if (tiCharacter.element_type != materialCharacter.tiCharacter.element_type)
		{
			exp *= 0.5f;
		}
		// 양 증폭 체크 (기본 = 1)
		exp *= materialCharacter.tiCharacter.exp_multiple;
		
		return (int)exp;
	}
	
	/// <summary>
	/// Only hero_type 1 below enchant level 5 passes.
	/// </summary>
	public bool CanEnchant()
	{
		if (tiCharacter == null || tiCharacter.hero_type != 1)
		{
			return false;
		}

		if (iEnchantLevel >= 5)
		{
			return false;
		}
		
		return true;
	}

	public int GetEnchantCost()
	{
		int cost = 0;

		return cost;
	}

	/// <summary>
	/// Requires hero_type 1, a grade below 6, level 30 or higher, and enchant level 5 or higher,
	/// all at once.
	/// </summary>
	public bool CanEvolution()
	{
		if (tiCharacter == null)
		{
			return false;
		}
		
		if (tiCharacter.hero_type != 1)
		{
			return false;
		}
		
		if (tiCharacter.grade >= 6)
		{
			return false;
		}

		if (iLevel < 30)
		{
			return false;
		}

		if (iEnchantLevel < 5)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Returns 0 below enchant level 5. Otherwise the cost comes from the evolution row chosen by
	/// grade and CanFixedEvo.
	/// </summary>
	public int GetEvolutionCost()
	{
		int cost = 0;

		if (iEnchantLevel >= 5)
		{
			P3TICharacterEvolution tiCharacterEvolution = P3TableMgr.Instance.GetTICharacterEvolution(tiCharacter.grade, tiCharacter.CanFixedEvo());
			cost = tiCharacterEvolution.cost;
		}

		return cost;
	}

	/// <summary>
	/// This overload discards the ref outputs of the full overload.
	/// </summary>
	public int GetEvolutionRate(P3Character materialCharacter)
	{
		int dummy = 0;
		bool dummy2 = false;
		return GetEvolutionRate(materialCharacter, ref dummy, ref dummy2);
	}

	public int GetEvolutionRate(P3Character materialCharacter, ref int iEnchantRateByMaterialCharacter, ref bool bElementPenalty)
	{
		return 1000000;	//진화는 무조건 성공한다.
	}

	/// <summary>
	/// This overload discards the element-penalty output.
	/// </summary>
	public int GetEnchantAddRate(P3Character materialCharacter)
	{
		bool dummy = false;
		return GetEnchantAddRate(materialCharacter, ref dummy);
	}

	/// <summary>
	/// Returns this hero's own iEnchantAddRate whatever the material is, and 0 for a null material.
	/// bElementPenalty is not written.
	/// </summary>
	public int GetEnchantAddRate(P3Character materialCharacter, ref bool bElementPenalty)
	{
		if (materialCharacter == null)
		{
			return 0;
		}
		return iEnchantAddRate;
	}
	
	#endregion

	#region Sort
	public bool IsMaxHeroGrade()
	{
		if ( tiCharacter != null && tiCharacter.grade >= 6 )
		{
			return true;
		}
		return false;
	}

	//주어진 레벨, 경험치에 도달하기 위해 필요한 경험치(이 영웅에게 추가시킬 경험치)를 구한다.
	public int GetAddExpUntil(int iNextLevel, int iNextExp)
	{
		// Returns 0 when either row is missing.
		if (tiCharacter == null || tiLevel == null)
			return 0;

		//주어진 레벨이 현재 레벨보다 낮으면 즉시 리턴
		if (iNextLevel < iLevel)
			return 0;
		//레벨은 같은데 주어진 exp가 현재 exp보다 낮으면 즉시 리턴
		if (iNextLevel == iLevel && iNextExp < iExp)
			return 0;

		int totalExp = 0;
		P3TILevel tmpP3TILevel = tiLevel;

		//레벨이 같았다면 그냥 exp의 차이
		if (iNextLevel == iLevel)
			totalExp = iNextExp - iExp;
		else
		{
			// Example: level 3 with 40 experience, a target of level 5 with 20 experience, and
			// requirements of 100 at level 3 and 150 at level 4 give (100 - 40) + 150 + 20 = 230.
			// Each iteration reloads the level row for i.
			for (int i = iLevel; i <= iNextLevel; i++ )
			{
				tmpP3TILevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, i);

				if (i == iLevel)
					totalExp += tmpP3TILevel.aLevelUpExpByGrade[tiCharacter.grade] - iExp;
				else if (i == iNextLevel)
					totalExp += iNextExp;
				else
					totalExp += tmpP3TILevel.aLevelUpExpByGrade[tiCharacter.grade];
			}
		}

		return totalExp;
	}
	
	/// <summary>
	/// Every case compares ascending, except Element, which swaps a and b. Unknown sort types
	/// compare as equal.
	/// </summary>
	private static int CompareByHeroSortType(P3Character a, P3Character b, eHeroSortType heroSortType)
	{
		switch (heroSortType)
		{
		case eHeroSortType.ATT :
			{
				return System.Collections.Comparer.Default.Compare(Util.Decrypt(a.arrTotalCombatStats[(int)eCombatStatType.Attack]), Util.Decrypt(b.arrTotalCombatStats[(int)eCombatStatType.Attack]));
			}
		case eHeroSortType.DEF :
			{
				return System.Collections.Comparer.Default.Compare(Util.Decrypt(a.arrTotalCombatStats[(int)eCombatStatType.Defence]), Util.Decrypt(b.arrTotalCombatStats[(int)eCombatStatType.Defence]));
			}
		case eHeroSortType.HP :
			{
				return System.Collections.Comparer.Default.Compare(Util.Decrypt(a.arrTotalCombatStats[(int)eCombatStatType.HP]), Util.Decrypt(b.arrTotalCombatStats[(int)eCombatStatType.HP]));
			}
		case eHeroSortType.Grade :
			{
				return System.Collections.Comparer.Default.Compare(Util.Decrypt(a.tiCharacter.grade), Util.Decrypt(b.tiCharacter.grade));
			}
		case eHeroSortType.Element :
			{
				return System.Collections.Comparer.Default.Compare(Util.Decrypt(b.tiCharacter.element_type), Util.Decrypt(a.tiCharacter.element_type));
			}
		case eHeroSortType.Level :
			{
				return System.Collections.Comparer.Default.Compare(Util.Decrypt(a.iLevel), Util.Decrypt(b.iLevel));
			}
		}
		
		return 0; //error
	}
	
	/// <summary>
	/// In ascending order, party members sort after non-members.
	/// </summary>
	private static int CompareByIsParty(P3Character a, P3Character b)
	{
		if (a.IsPartyMember() == true && b.IsPartyMember() == false)
		{
			return 1;
		}
		if (a.IsPartyMember() == false && b.IsPartyMember() == true)
		{
			return -1;
		}
		return 0;
	}

	private static int CompareByEnchantLevel(P3Character a, P3Character b)
	{
		return System.Collections.Comparer.Default.Compare(Util.Decrypt(a.iEnchantLevel), Util.Decrypt(b.iEnchantLevel));
	}
	
	/// <summary>
	/// A calling scroll's default featured card among the candidates: the highest grade, the lowest
	/// table index among equals; null for an empty list.
	/// </summary>
	public static CallRegistHeroController GetDefaultCallRegistClassicHero(List<P3Character> listHeros, eItemType scrollType)
	{
		P3Character best = null;
		foreach (P3Character character in listHeros)
		{
			if (character == null || character.tiCharacter == null)
				continue;
			// Ties on grade keep the lower iJobIndex. For example, job 12 at grade 5, job 7 at
			// grade 5 and job 3 at grade 4 yield job 7. Entries without a character row are
			// skipped, so a list of only such entries also returns null.
			if (best == null || character.tiCharacter.grade > best.tiCharacter.grade
				|| (character.tiCharacter.grade == best.tiCharacter.grade && character.iJobIndex < best.iJobIndex))
				best = character;
		}
		return best != null ? new CallRegistHeroController(best.iJobIndex) : null;
	}

	/// <summary>
	/// Sorts by the sort type currently chosen for the Party page.
	/// </summary>
	public static int Compare(P3Character a, P3Character b)
	{
		return Compare((eHeroSortType)P3GlobalDatas.aCurrSortType[(int)P3GlobalDatas.eSortPage.Party], a, b);
	}
	
	/// <summary>
	/// Either argument being null makes the pair compare equal; otherwise both must have a
	/// character row. hero_type decides first and returns before the bDescSort flip, so hero-type
	/// grouping never reverses. With growth sort on, Collection heroes group with Normal ones. Ties
	/// then fall through grade, element (reversed), propensity (reversed), job index, enchant,
	/// level and finally serial.
	/// </summary>
	public static int Compare(eHeroSortType mainHeroSortType, P3Character a, P3Character b)
	{		
		if ( a == null || b == null )
		{
			return 0;
		}
		
		int typeA = a.tiCharacter.hero_type;
		int typeB = b.tiCharacter.hero_type;
		
		if (P3GlobalDatas.bGrowthSort == true)
		{
			if (typeA == (int)eHeroType.Collection)
			{
				typeA = (int)eHeroType.Normal;
			}
			if (typeB == (int)eHeroType.Collection)
			{
				typeB = (int)eHeroType.Normal;
			}
		}
		
		int result = System.Collections.Comparer.Default.Compare(typeA, typeB);
		if ( result != 0 )
		{
			return result;
		}

		int retResult = 0;
		
		// 역정렬
		bool isDesc = P3GlobalDatas.bDescSort;
		retResult = CompareByHeroSortType(a, b, mainHeroSortType);
		if (retResult==0)
		{
			retResult = CompareByHeroSortType(a, b, eHeroSortType.Grade);
		}
		if (retResult==0)
		{
			retResult = CompareByHeroSortType(a, b, eHeroSortType.Element);
		}
		if (retResult==0)
		{
			retResult = System.Collections.Comparer.Default.Compare(b.tiCharacter.propensity_type, a.tiCharacter.propensity_type);
		}
		if (retResult==0)
		{
			retResult = System.Collections.Comparer.Default.Compare(a.iJobIndex, b.iJobIndex);
		}
		if (retResult==0)
		{
			retResult = CompareByEnchantLevel(a, b);
		}
		if (retResult==0)
		{
			retResult = CompareByHeroSortType(a, b, eHeroSortType.Level);
		}
		if (retResult == 0)
		{
			retResult = System.Collections.Comparer.Default.Compare(a.iSN, b.iSN);
		}

		if (isDesc == true)
		{
			return retResult*-1;
		}
		else
		{
			return retResult;
		}
	}
	
	/// <summary>
	/// Sorts by the sort type currently chosen for the assist page.
	/// </summary>
	public static int Compare_Assist(P3Character a, P3Character b)
	{
		return Compare((eHeroSortType)P3GlobalDatas.aCurrSortType[(int)P3GlobalDatas.eSortPage.Party_Assist], a, b);
	}
	
	/// <summary>
	/// Collected heroes come first, because comparing b's flag against a's gives -1 when only a is
	/// collected. Sort types not listed compare as equal.
	/// </summary>
	public static int Compare_HeroCollection(P3Character a, P3Character b)
	{
		bool bACollected = P3GameMgr.Instance.collectionMgr.IsCollectedHero(a.iJobIndex);
		bool bBCollected = P3GameMgr.Instance.collectionMgr.IsCollectedHero(b.iJobIndex);
		if (bACollected != bBCollected)
		{
			return System.Collections.Comparer.Default.Compare(bBCollected, bACollected);
		}
		
		eHeroCollectionSortType pageSortType = (eHeroCollectionSortType)P3GlobalDatas.aCurrSortType[(int)P3GlobalDatas.eSortPage.HeroCollection];
		switch (pageSortType)
		{
		case eHeroCollectionSortType.Grade :
			{
				return Compare(eHeroSortType.Grade, a, b);
			}
		case eHeroCollectionSortType.ATT :
			{
				return Compare(eHeroSortType.ATT, a, b);
			}
		case eHeroCollectionSortType.DEF :
			{
				return Compare(eHeroSortType.DEF, a, b);
			}
		case eHeroCollectionSortType.HP :
			{
				return Compare(eHeroSortType.HP, a, b);
			}
		}

		return 0;
	}
	
	/// <summary>
	/// Only the Grade and Element page sort types order the list; any other value compares as
	/// equal.
	/// </summary>
	public static int Compare_HeroEvolution(P3Character a, P3Character b)
	{
		eHeroEvolutionSortType pageSortType = (eHeroEvolutionSortType)P3GlobalDatas.aCurrSortType[(int)P3GlobalDatas.eSortPage.HeroEvolution];
		switch (pageSortType)
		{
		case eHeroEvolutionSortType.Grade :
			{
				return Compare(eHeroSortType.Grade, a, b);
			}
		case eHeroEvolutionSortType.Element :
			{
				return Compare(eHeroSortType.Element, a, b);
			} 
		}

		return 0;
	}
	#endregion
	
	#region Tutorial
	/// <summary>
	/// Clears the three battle-result flags.
	/// </summary>
	public void ResetResultAniFlag()
	{
		Result_BattleDeath = false;
		Result_UsedSkill = false;
		Result_HPFull = false;
	}
	#endregion
}
