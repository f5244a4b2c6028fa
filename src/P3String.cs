/*
 * Turns game data (items, characters, skills, elements, towers, PvP leagues, quests and more) into
 * display strings and sprite or icon file names for the UI. Most methods are standalone mappers:
 * they take an index, enum or model object, sometimes fetch a row through
 * P3TableMgr.Instance.GetData, and return a formatted name or a fixed placeholder when the input
 * is zero, null or unknown. Two static fields hold state across calls: a single reusable
 * StringBuilder, and a chapter-name table that SetChapterNameString must fill before
 * GetChapterNameString can return real names. Many labels are passed through Util.NSL before being
 * returned.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class P3String
{
	/// <summary>
	/// One shared buffer for the whole program; GetStringBuilder hands out this same instance every
	/// time.
	/// </summary>
	private static StringBuilder _sb = new StringBuilder();
	/// <summary>
	/// Chapter index to an 11-slot array of names indexed by language value; written only by
	/// SetChapterNameString and read by GetChapterNameString.
	/// </summary>
	private static Dictionary<int, string[]> _dicChapterNames = new Dictionary<int, string[]>();

	/// <summary>
	/// Empties and returns the shared buffer, so anything a previous caller appended is lost; a
	/// caller must finish using its contents before any other code calls this again.
	/// </summary>
	public static StringBuilder GetStringBuilder()
	{
		P3String._sb.Remove(0, P3String._sb.Length);
		return P3String._sb;
	}

	/// <summary>
	/// Zero or negative indexes never reach the table; both they and indexes with no Item row give
	/// "?".
	/// </summary>
	public static string GetItemName(int iItemIndex)
	{
		string result;
		if (iItemIndex <= 0)
		{
			result = "?";
		}
		else
		{
			P3TIItem p3TIItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, iItemIndex, 0);
			if (p3TIItem != null)
			{
				result = p3TIItem.NSL_name();
			}
			else
			{
				result = "?";
			}
		}
		return result;
	}

	/// <summary>
	/// Distinguishes failure causes by marker: "?" for a null item, "??" for an item whose table
	/// row is missing. With enchant level 3 the result is "Name+3"; level 0 or below gives the bare
	/// name.
	/// </summary>
	public static string GetItemNameFull(P3Item item)
	{
		string result;
		if (item == null)
		{
			result = "?";
		}
		else if (item.tiItem == null)
		{
			result = "??";
		}
		else if (item.iEnchantLevel > 0)
		{
			result = string.Format("{0}+{1}", item.tiItem.NSL_name(), item.iEnchantLevel);
		}
		else
		{
			result = item.tiItem.NSL_name();
		}
		return result;
	}

	/// <summary>
	/// Returns only the enchant suffix, e.g. "+2", or an empty string when the level is 0 or below,
	/// so callers can append it directly.
	/// </summary>
	public static string GetItemEnchantLevelString(P3Item item)
	{
		string result;
		if (item == null)
		{
			result = "?";
		}
		else if (item.tiItem == null)
		{
			result = "??";
		}
		else
		{
			string text;
			if (item.iEnchantLevel > 0)
			{
				text = string.Format("+{0}", item.iEnchantLevel);
			}
			else
			{
				text = string.Empty;
			}
			result = text;
		}
		return result;
	}

	/// <summary>
	/// A count of 5 gives "x5"; zero or negative counts give an empty string rather than "x0".
	/// </summary>
	public static string GetItemCountString(P3Item item)
	{
		string result;
		if (item == null)
		{
			result = "?";
		}
		else if (item.tiItem == null)
		{
			result = "??";
		}
		else if (item.iCount > 0)
		{
			result = string.Format("x{0}", item.iCount);
		}
		else
		{
			result = string.Empty;
		}
		return result;
	}

	/// <summary>
	/// The stored item_type is passed through Util.Decrypt before comparison. Ring, Earring and
	/// Relic items show their enchant suffix; every other type shows its count, so the same UI slot
	/// carries whichever option fits the item.
	/// </summary>
	public static string GetItemOptString(P3Item item)
	{
		string result;
		if (item == null)
		{
			result = "?";
		}
		else if (item.tiItem == null)
		{
			result = "??";
		}
		else
		{
			eItemType eItemType = (eItemType)Util.Decrypt(item.tiItem.item_type);
			// The null and missing-row markers are already handled above, so both helpers called
			// here only reach their formatting branches.
			if (eItemType != eItemType.Ring && eItemType != eItemType.Earring && eItemType != eItemType.Relic)
			{
				result = P3String.GetItemCountString(item);
			}
			else
			{
				result = P3String.GetItemEnchantLevelString(item);
			}
		}
		return result;
	}

	/// <summary>
	/// Placeholder {1} is always an empty string. Level 30 with enchant 2 gives "Lv 30 Name+2";
	/// with enchant 0 both enchant parts are empty, giving "Lv 30 Name". A null character, or one
	/// whose tiCharacter is null, throws a NullReferenceException.
	/// </summary>
	public static string GetCharacterFullName(P3Character character)
	{
		return string.Format("Lv {0} {1}{2}{3}{4}", new object[]
		{
			character.iLevel,
			string.Empty,
			character.tiCharacter.NSL_name(),
			(character.iEnchantLevel <= 0) ? string.Empty : "+",
			(character.iEnchantLevel <= 0) ? string.Empty : character.iEnchantLevel.ToString()
		});
	}

	/// <summary>
	/// Same pieces as GetCharacterFullName, but a newline splits the level line from the name, e.g.
	/// "Lv 30 \nName+2" (the space before the newline comes from the format).
	/// </summary>
	public static string GetCharacterFullName2(P3Character character)
	{
		return string.Format("Lv {0} {1}\n{2}{3}{4}", new object[]
		{
			character.iLevel,
			string.Empty,
			character.tiCharacter.NSL_name(),
			(character.iEnchantLevel <= 0) ? string.Empty : "+",
			(character.iEnchantLevel <= 0) ? string.Empty : character.iEnchantLevel.ToString()
		});
	}

	/// <summary>
	/// Two-line form that omits the enchant suffix entirely, whatever the character's enchant
	/// level.
	/// </summary>
	public static string GetCharacterFullNameWithoutEnchant(P3Character character)
	{
		return string.Format("Lv {0} {1}\n{2}", character.iLevel, string.Empty, character.tiCharacter.NSL_name());
	}

	/// <summary>
	/// Output starts with a newline because {0} is empty, e.g. "\nName+2"; callers get a blank
	/// first line in place of the level.
	/// </summary>
	public static string GetCharacterFullNameWithoutLevel(P3Character character)
	{
		return string.Format("{0}\n{1}{2}{3}", new object[]
		{
			string.Empty,
			character.tiCharacter.NSL_name(),
			(character.iEnchantLevel <= 0) ? string.Empty : "+",
			(character.iEnchantLevel <= 0) ? string.Empty : character.iEnchantLevel.ToString()
		});
	}

	/// <summary>
	/// Single-line name plus "+level" when the enchant level is above 0.
	/// </summary>
	public static string GetCharacterName(P3Character character)
	{
		return string.Format("{0}{1}{2}{3}", new object[]
		{
			string.Empty,
			character.tiCharacter.NSL_name(),
			(character.iEnchantLevel <= 0) ? string.Empty : "+",
			(character.iEnchantLevel <= 0) ? string.Empty : character.iEnchantLevel.ToString()
		});
	}

	/// <summary>
	/// Table name only, with no level or enchant information.
	/// </summary>
	public static string GetCharacterNameOnly(P3Character character)
	{
		return string.Format("{0}{1}", string.Empty, character.tiCharacter.NSL_name());
	}

	/// <summary>
	/// D02 pads to at least two digits: grade 3 gives "Icon_Grade03", grade 12 gives
	/// "Icon_Grade12".
	/// </summary>
	public static string GetJobGradeIconFileName(int iJobGrade)
	{
		return string.Format("Icon_Grade{0:D02}", iJobGrade);
	}

	/// <summary>
	/// Uses the enum's numeric value padded to three digits; a value of 4 gives "Icon_Element004".
	/// </summary>
	public static string GetElementIconFileName(eElement element)
	{
		return string.Format("Icon_Element{0:D03}", (int)element);
	}

	public static string GetElementLevelString(int iElementLevel)
	{
		return string.Format("x{0}", iElementLevel);
	}

	/// <summary>
	/// Each known element maps to a label passed through Util.NSL; values outside the listed cases
	/// return the literal "Unknown" without that call.
	/// </summary>
	public static string GetElementNameString(eElement element)
	{
		string result;
		switch (element)
		{
		case eElement._None:
			result = Util.NSL("무", string.Empty, string.Empty);
			break;
		case eElement.Fire:
			result = Util.NSL("불", string.Empty, string.Empty);
			break;
		case eElement.Water:
			result = Util.NSL("물", string.Empty, string.Empty);
			break;
		case eElement.Land:
			result = Util.NSL("나무", string.Empty, string.Empty);
			break;
		case eElement.Wind:
			result = Util.NSL("바람", string.Empty, string.Empty);
			break;
		case eElement.Dark:
			result = Util.NSL("어둠", string.Empty, string.Empty);
			break;
		case eElement.Light:
			result = Util.NSL("빛", string.Empty, string.Empty);
			break;
		default:
			result = "Unknown";
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns a one-letter code per element from "a" to "f"; _None and unlisted values both give
	/// an empty string.
	/// </summary>
	public static string GetElementNameFontString(eElement element)
	{
		string result;
		switch (element)
		{
		case eElement._None:
			result = string.Empty;
			break;
		case eElement.Fire:
			result = "a";
			break;
		case eElement.Water:
			result = "b";
			break;
		case eElement.Land:
			result = "c";
			break;
		case eElement.Wind:
			result = "d";
			break;
		case eElement.Dark:
			result = "e";
			break;
		case eElement.Light:
			result = "f";
			break;
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// _None always returns "Icon_CardElement001" and ignores isSmall. Otherwise the small flag
	/// inserts "_s_" before the padded number: a value of 2 gives "Icon_CardElement002", or
	/// "Icon_CardElement_s_002" when isSmall is true.
	/// </summary>
	public static string GetCardElementIconFileName(eElement element, bool isSmall = false)
	{
		string result;
		if (element == eElement._None)
		{
			result = "Icon_CardElement001";
		}
		else
		{
			result = string.Format("Icon_CardElement{0}{1:D03}", (!isSmall) ? string.Empty : "_s_", (int)element);
		}
		return result;
	}

	/// <summary>
	/// _None maps to a separate fixed icon name; other elements use their numeric value padded to
	/// three digits.
	/// </summary>
	public static string GetElementCrystalIconFileName(eElement element)
	{
		string result;
		if (element == eElement._None)
		{
			result = "Icon_Cash001";
		}
		else
		{
			result = string.Format("Icon_ElementCrystal{0:D03}", (int)element);
		}
		return result;
	}

	/// <summary>
	/// Only 0 short-circuits, to an empty string; negative indexes still go to the Skill table, and
	/// a missing row gives "?".
	/// </summary>
	public static string GetSkillName(int iSkillIndex)
	{
		string result;
		if (iSkillIndex == 0)
		{
			result = string.Empty;
		}
		else
		{
			P3TISkill p3TISkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, iSkillIndex, 0);
			if (p3TISkill == null)
			{
				result = "?";
			}
			else
			{
				result = p3TISkill.NSL_name();
			}
		}
		return result;
	}

	/// <summary>
	/// Mirrors GetSkillName's lookup, but returns 0 both for index 0 and for a missing row, so
	/// callers cannot tell those apart from a real grade of 0.
	/// </summary>
	public static int GetSkillGrade(int iSkillIndex)
	{
		int result;
		if (iSkillIndex == 0)
		{
			result = 0;
		}
		else
		{
			P3TISkill p3TISkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, iSkillIndex, 0);
			if (p3TISkill == null)
			{
				result = 0;
			}
			else
			{
				result = (int)p3TISkill.grade;
			}
		}
		return result;
	}

	/// <summary>
	/// Enemy, Ally and Self have labels; any other target type gives "?".
	/// </summary>
	public static string GetSkillTargetTypeString(eSkillTargetType skillTargetType)
	{
		string result;
		switch (skillTargetType)
		{
		case eSkillTargetType.Enemy:
			result = Util.NSL("적", string.Empty, string.Empty);
			break;
		case eSkillTargetType.Ally:
			result = Util.NSL("아군", string.Empty, string.Empty);
			break;
		case eSkillTargetType.Self:
			result = Util.NSL("자신", string.Empty, string.Empty);
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Single and All have labels; any other scope gives "?".
	/// </summary>
	public static string GetSkillTargetScopeSring(eSkillScopeType eskillScopeType)
	{
		string result;
		switch (eskillScopeType)
		{
		case eSkillScopeType.Single:
			result = Util.NSL("한명", string.Empty, string.Empty);
			break;
		case eSkillScopeType.All:
			result = Util.NSL("전체", string.Empty, string.Empty);
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Converts the material type to an item index through Util, then reuses the Item table's name;
	/// a non-positive index or a missing row gives "Unknown".
	/// </summary>
	public static string GetMaterialName(eMaterialType materialType)
	{
		int itemIndexByMaterialType = Util.GetItemIndexByMaterialType(materialType);
		if (itemIndexByMaterialType > 0)
		{
			P3TIItem p3TIItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, itemIndexByMaterialType, 0);
			if (p3TIItem != null)
			{
				return p3TIItem.NSL_name();
			}
		}
		return "Unknown";
	}

	/// <summary>
	/// Positive indexes with a Skill row defer to the P3TISkill overload; index 0 or below and
	/// missing rows both give "Icon_Skill000". The overload's null branch is never reached from
	/// here because null is filtered first.
	/// </summary>
	public static string GetSkillIconFileName(int iSkillIndex)
	{
		string result;
		if (iSkillIndex > 0)
		{
			P3TISkill p3TISkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, iSkillIndex, 0);
			if (p3TISkill != null)
			{
				result = P3String.GetSkillIconFileName(p3TISkill);
			}
			else
			{
				result = "Icon_Skill000";
			}
		}
		else
		{
			result = "Icon_Skill000";
		}
		return result;
	}

	/// <summary>
	/// A null row gives "UI_SlotBlock", a different placeholder from the int overload's
	/// "Icon_Skill000".
	/// </summary>
	public static string GetSkillIconFileName(P3TISkill tiSkill)
	{
		string result;
		if (tiSkill != null)
		{
			result = string.Format("Icon_Skill{0:D03}", tiSkill.icon_name);
		}
		else
		{
			result = "UI_SlotBlock";
		}
		return result;
	}

	/// <summary>
	/// Grade lookups that fail, or indexes of 0 or below, give the grade-0 name
	/// "Icon_SkillGrade00".
	/// </summary>
	public static string GetSkillGradeIconFileName(int iSkillIndex)
	{
		string result;
		if (iSkillIndex > 0)
		{
			P3TISkill p3TISkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, iSkillIndex, 0);
			if (p3TISkill != null)
			{
				result = P3String.GetSkillGradeIconFileName(p3TISkill);
			}
			else
			{
				result = string.Format("Icon_SkillGrade{0:D02}", 0);
			}
		}
		else
		{
			result = string.Format("Icon_SkillGrade{0:D02}", 0);
		}
		return result;
	}

	/// <summary>
	/// Grade 4 gives "Icon_SkillGrade04"; a null row gives the grade-0 name.
	/// </summary>
	public static string GetSkillGradeIconFileName(P3TISkill tiSkill)
	{
		string result;
		if (tiSkill != null)
		{
			result = string.Format("Icon_SkillGrade{0:D02}", tiSkill.grade);
		}
		else
		{
			result = string.Format("Icon_SkillGrade{0:D02}", 0);
		}
		return result;
	}

	/// <summary>
	/// Needs a non-null skill, a positive learned-skill index and a loaded learned-skill row; if
	/// any is missing the fixed "000" icon is returned. Otherwise the first effect type is
	/// decrypted and formatted by the enum overload.
	/// </summary>
	public static string GetSkillEffectTypeIconFileName(P3Skill skill)
	{
		string result;
		if (skill != null && skill.iLearnSkillIndex > 0 && skill.tiSkill_Learn != null)
		{
			result = P3String.GetSkillEffectTypeIconFileName((eSkillEffectType)Util.Decrypt(skill.tiSkill_Learn.effect1_type));
		}
		else
		{
			result = "Icon_SkillEffectType000";
		}
		return result;
	}

	/// <summary>
	/// No range check: any enum value, listed or not, is padded to three digits, e.g. 7 gives
	/// "Icon_SkillEffectType007".
	/// </summary>
	public static string GetSkillEffectTypeIconFileName(eSkillEffectType skillEffectType)
	{
		return string.Format("Icon_SkillEffectType{0:D03}", (int)skillEffectType);
	}

	/// <summary>
	/// _None returns "-" without going through Util.NSL; unlisted effect types return "?".
	/// </summary>
	public static string GetSkillEffectTypeName(eSkillEffectType skillEffectType)
	{
		string result;
		switch (skillEffectType)
		{
		case eSkillEffectType._None:
			result = "-";
			break;
		case eSkillEffectType.DAMAGE_INSTANCE:
			result = Util.NSL("공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.HP_RECOVER__INSTANCE:
			result = Util.NSL("회복", string.Empty, string.Empty);
			break;
		case eSkillEffectType.DAMAGE:
			result = Util.NSL("지속공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.HP_RECOVER:
			result = Util.NSL("지속회복", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ATT_UP:
			result = Util.NSL("공격력상승", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ATT_DOWN:
			result = Util.NSL("공격력하락", string.Empty, string.Empty);
			break;
		case eSkillEffectType.DEF_UP:
			result = Util.NSL("방어력상승", string.Empty, string.Empty);
			break;
		case eSkillEffectType.DEF_DOWN:
			result = Util.NSL("방어력하락", string.Empty, string.Empty);
			break;
		case eSkillEffectType.CRI_UP:
			result = Util.NSL("크리티컬상승", string.Empty, string.Empty);
			break;
		case eSkillEffectType.CRI_DOWN:
			result = Util.NSL("크리티컬하락", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ACC_UP:
			result = Util.NSL("명중상승", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ACC_DOWN:
			result = Util.NSL("명중하락", string.Empty, string.Empty);
			break;
		case eSkillEffectType.EVADE_UP:
			result = Util.NSL("회피상승", string.Empty, string.Empty);
			break;
		case eSkillEffectType.EVADE_DOWN:
			result = Util.NSL("회피하락", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ATT_SPEED_UP:
			result = Util.NSL("공속상승", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ATT_SPEED_DOWN:
			result = Util.NSL("공속하락", string.Empty, string.Empty);
			break;
		case eSkillEffectType.INVINCIBLE:
			result = Util.NSL("데미지흡수", string.Empty, string.Empty);
			break;
		case eSkillEffectType.VAMPIRE_INSTANCE:
			result = Util.NSL("흡혈공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SHIELD:
			result = Util.NSL("반격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.DAMAGE_REFLECT:
			result = Util.NSL("데미지반사", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SLEEP:
			result = Util.NSL("재우기공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.STURN:
			result = Util.NSL("기절", string.Empty, string.Empty);
			break;
		case eSkillEffectType.FREEZE:
			result = Util.NSL("얼리기공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SILENCE:
			result = Util.NSL("스킬차단공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.BLIND:
			result = Util.NSL("실명공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SUMMON:
			result = Util.NSL("소환", string.Empty, string.Empty);
			break;
		case eSkillEffectType.AGGRO:
			result = Util.NSL("도발", string.Empty, string.Empty);
			break;
		case eSkillEffectType.CLEANS:
			result = Util.NSL("디버프삭제", string.Empty, string.Empty);
			break;
		case eSkillEffectType.NULLIFY:
			result = Util.NSL("버프삭제", string.Empty, string.Empty);
			break;
		case eSkillEffectType.VAMPIRE:
			result = Util.NSL("흡혈버프", string.Empty, string.Empty);
			break;
		case eSkillEffectType.COOLTIME_FAST:
			result = Util.NSL("스킬쿨타임감소", string.Empty, string.Empty);
			break;
		case eSkillEffectType.COOLTIME_SLOW:
			result = Util.NSL("스킬쿨타임증가", string.Empty, string.Empty);
			break;
		case eSkillEffectType.ONE_TARGET:
			result = Util.NSL("집중", string.Empty, string.Empty);
			break;
		case eSkillEffectType.FORMATION_REVERSE:
			result = Util.NSL("포지션변경", string.Empty, string.Empty);
			break;
		case eSkillEffectType.HIDE:
			result = Util.NSL("은신", string.Empty, string.Empty);
			break;
		case eSkillEffectType.IMMUNE:
			result = Util.NSL("면역", string.Empty, string.Empty);
			break;
		case eSkillEffectType.BADSKILL_COPY:
			result = Util.NSL("상태이상복사", string.Empty, string.Empty);
			break;
		case eSkillEffectType.DEFENCE_SMASH:
			result = Util.NSL("방어분쇄공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF:
			result = Util.NSL("방어분쇄공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.BUFF_STEAL:
			result = Util.NSL("방어분쇄공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY:
			result = Util.NSL("방어분쇄공격", string.Empty, string.Empty);
			break;
		case eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF:
			result = Util.NSL("방어분쇄공격", string.Empty, string.Empty);
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Only index 0 short-circuits; negative indexes are still looked up, and a missing row falls
	/// back to "Icon_Item000".
	/// </summary>
	public static string GetItemIconFileName(int iItemIndex)
	{
		string result;
		if (iItemIndex == 0)
		{
			result = "Icon_Item000";
		}
		else
		{
			P3TIItem p3TIItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, iItemIndex, 0);
			if (p3TIItem == null)
			{
				result = "Icon_Item000";
			}
			else
			{
				result = P3String.GetItemIconFileName(p3TIItem);
			}
		}
		return result;
	}

	/// <summary>
	/// An item whose index is 0 is treated as empty. A non-zero item with a null tiItem still
	/// reaches the private overload, which returns the same placeholder.
	/// </summary>
	public static string GetItemIconFileName(P3Item item)
	{
		string itemIconFileName;
		if (item == null || item.iIndex == 0)
		{
			itemIconFileName = "Icon_Item000";
		}
		else
		{
			itemIconFileName = P3String.GetItemIconFileName(item.tiItem);
		}
		return itemIconFileName;
	}

	/// <summary>
	/// Summon-stone type items share a three-tier icon picked by grade: 5 or more gives "03", 3 or
	/// 4 gives "02", and 0 to 2 gives "01"; a grade-4 soul stone gives "Icon_ItemSummonSoul02".
	/// Every other item type uses its own table index, so index 7 gives "Icon_Item007".
	/// </summary>
	private static string GetItemIconFileName(P3TIItem tiItem)
	{
		string result;
		if (tiItem == null)
		{
			result = "Icon_Item000";
		}
		else
		{
			// item_type is cast directly here, while GetItemOptString runs it through Util.Decrypt
			// first.
			switch ((eItemType)(int)tiItem.item_type)
			{
			case eItemType.SummonStone:
			// HeroChoice items share the hero summon-stone icons.
			case eItemType.HeroChoice:
				if (tiItem.grade >= 5u)
				{
					result = "Icon_ItemSummonHero03";
				}
				else if (tiItem.grade >= 3u && tiItem.grade <= 4u)
				{
					result = "Icon_ItemSummonHero02";
				}
				else
				{
					result = "Icon_ItemSummonHero01";
				}
				break;
			case eItemType.SoulSummonStone:
				if (tiItem.grade >= 5u)
				{
					result = "Icon_ItemSummonSoul03";
				}
				else if (tiItem.grade >= 3u && tiItem.grade <= 4u)
				{
					result = "Icon_ItemSummonSoul02";
				}
				else
				{
					result = "Icon_ItemSummonSoul01";
				}
				break;
			case eItemType.EtherSummonStone:
				if (tiItem.grade >= 5u)
				{
					result = "Icon_ItemSummonEther03";
				}
				else if (tiItem.grade >= 3u && tiItem.grade <= 4u)
				{
					result = "Icon_ItemSummonEther02";
				}
				else
				{
					result = "Icon_ItemSummonEther01";
				}
				break;
			case eItemType.ItemSummonStone:
				if (tiItem.grade >= 5u)
				{
					result = "Icon_ItemSummonEquip03";
				}
				else if (tiItem.grade >= 3u && tiItem.grade <= 4u)
				{
					result = "Icon_ItemSummonEquip02";
				}
				else
				{
					result = "Icon_ItemSummonEquip01";
				}
				break;
			default:
				result = string.Format("Icon_Item{0:D03}", tiItem.index);
				break;
			}
		}
		return result;
	}

	public static string GetItemGradeIconFileName(int iItemGrade)
	{
		return string.Format("Icon_ItemGrade{0:D02}", iItemGrade);
	}

	/// <summary>
	/// The character index is folded into the range 1 to 9 for non-negative indexes: index 20 gives
	/// 20 % 9 = 2, plus 1, so "Icon_Item003".
	/// </summary>
	public static string GetArtifactIconFileName(P3TICharacter tiCharacter)
	{
		return string.Format("Icon_Item{0:D03}", tiCharacter.index % 9 + 1);
	}

	/// <summary>
	/// Checks run in order, so the system flag wins over any index. Then -1 shows the lock icon and
	/// 0 the empty face. A real index is looked up, and hero_type 2 and 3 each get one shared fixed
	/// face. Anything else pads the job index, e.g. 5 gives "Icon_Face005", while 1234 keeps all
	/// four digits.
	/// </summary>
	public static string GetFaceIconFileName(int iJobIndex, bool isSystemIcon = false)
	{
		string result;
		if (isSystemIcon)
		{
			result = "Icon_Face_System02";
		}
		else if (iJobIndex == -1)
		{
			result = "Icon_FaceLock";
		}
		else if (iJobIndex == 0)
		{
			result = "Icon_Face000";
		}
		else
		{
			P3TICharacter p3TICharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, iJobIndex, 0);
			if (p3TICharacter == null)
			{
				result = "Icon_Face000";
			}
			else if (p3TICharacter.hero_type == 2)
			{
				result = "Icon_Face248";
			}
			else if (p3TICharacter.hero_type == 3)
			{
				result = "Icon_Face278";
			}
			else
			{
				result = string.Format("Icon_Face{0:D03}", iJobIndex);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns just the padded number with no prefix, e.g. 5 gives "005"; callers supply the rest
	/// of the sprite name.
	/// </summary>
	public static string GetMonsterFaceIconFileName(int iMonsterIndex)
	{
		return string.Format("{0:D03}", iMonsterIndex);
	}

	/// <summary>
	/// Class types 1 to 4 map to short keys; anything else gives an empty string.
	/// </summary>
	public static string GetClassTypeName(int class_type)
	{
		string result;
		switch (class_type)
		{
		case 1:
			result = "att";
			break;
		case 2:
			result = "def";
			break;
		case 3:
			result = "heal";
			break;
		case 4:
			result = "util";
			break;
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// Same 1 to 4 range as GetClassTypeName, but returns small propensity icon names, matching
	/// what GetHeroPropensityIconFileName produces with isSmallIcon set.
	/// </summary>
	public static string GetClassTypeNameOther(int class_type)
	{
		string result;
		switch (class_type)
		{
		case 1:
			result = "Icon_HeroPropensity_s_01";
			break;
		case 2:
			result = "Icon_HeroPropensity_s_02";
			break;
		case 3:
			result = "Icon_HeroPropensity_s_03";
			break;
		case 4:
			result = "Icon_HeroPropensity_s_04";
			break;
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// Unlisted stat types return the literal "Unknown" without going through Util.NSL.
	/// </summary>
	public static string GetCombatStatTypeName(eCombatStatType combatStatType)
	{
		string result;
		switch (combatStatType)
		{
		case eCombatStatType.HP:
			result = Util.NSL("체력", string.Empty, string.Empty);
			break;
		case eCombatStatType.Attack:
			result = Util.NSL("공격력", string.Empty, string.Empty);
			break;
		case eCombatStatType.Defense:
			result = Util.NSL("방어력", string.Empty, string.Empty);
			break;
		case eCombatStatType.AttackSpeed:
			result = Util.NSL("공격속도", string.Empty, string.Empty);
			break;
		case eCombatStatType.Critical:
			result = Util.NSL("크리티컬", string.Empty, string.Empty);
			break;
		case eCombatStatType.Evade:
			result = Util.NSL("회피s", string.Empty, string.Empty);
			break;
		default:
			result = "Unknown";
			break;
		}
		return result;
	}

	/// <summary>
	/// The prefix goes in front of the whole name, and bBig2 takes priority over bBig: Attack with
	/// bBig set gives "BigIcon_Stat_ATT". An unlisted stat returns an empty string even when a
	/// prefix was chosen.
	/// </summary>
	public static string GetCombatStatIconFileName(eCombatStatType combatStatType, bool bBig = false, bool bBig2 = false)
	{
		string text = string.Empty;
		if (bBig2)
		{
			text = "Big2";
		}
		else if (bBig)
		{
			text = "Big";
		}
		string result;
		switch (combatStatType)
		{
		case eCombatStatType.HP:
			result = text + "Icon_Stat_HP";
			break;
		case eCombatStatType.Attack:
			result = text + "Icon_Stat_ATT";
			break;
		case eCombatStatType.Defense:
			result = text + "Icon_Stat_DEF";
			break;
		case eCombatStatType.AttackSpeed:
			result = text + "Icon_Stat_ATTSPD";
			break;
		case eCombatStatType.Critical:
			result = text + "Icon_Stat_CRI";
			break;
		case eCombatStatType.Evade:
			result = text + "Icon_Stat_EVADE";
			break;
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// Reads the total-stat array by the enum's numeric value, so a value outside the array's
	/// length throws IndexOutOfRangeException; a null character gives an empty string.
	/// </summary>
	public static string GetCharacterCombatStatString(P3Character character, eCombatStatType combatStatType)
	{
		string result;
		if (character == null)
		{
			result = string.Empty;
		}
		else
		{
			result = character.arrTotalCombatStats[(int)combatStatType].ToString();
		}
		return result;
	}

	/// <summary>
	/// The difference is this character's current total minus the other's. If there is no other
	/// character, the whole stat counts as the difference, so any positive stat shows as a gain.
	/// Example: 120 against 100 gives "120\n[FF3600](+20)[-]", while 90 against 100 gives
	/// "90\n[FF0000](-10)[-]". In the second case the minus sign comes from the number itself.
	/// Equal values show the plain number.
	/// </summary>
	public static string GetCharacterCombatStatCompareString(P3Character character, P3Character compareCharacter, eCombatStatType combatStatType)
	{
		string result;
		if (character == null)
		{
			result = string.Empty;
		}
		else
		{
			int num = 0;
			if (compareCharacter != null)
			{
				num = character.GetCurrentTotalCombatStat(combatStatType) - compareCharacter.GetCurrentTotalCombatStat(combatStatType);
			}
			else
			{
				num = character.GetCurrentTotalCombatStat(combatStatType);
			}
			if (num > 0)
			{
				result = string.Format("{0}\n[FF3600](+{1})[-]", character.GetCurrentTotalCombatStat(combatStatType), num);
			}
			else if (num < 0)
			{
				result = string.Format("{0}\n[FF0000]({1})[-]", character.GetCurrentTotalCombatStat(combatStatType), num);
			}
			else
			{
				result = character.GetCurrentTotalCombatStat(combatStatType).ToString();
			}
		}
		return result;
	}

	/// <summary>
	/// Previews the gain from one more enchant level. At level 5 or higher only the current view
	/// stat is shown. Below that, the gain is the base stat from arrCombatStats times the level
	/// step times the rate from Util.GetHeroStatIncreaseRateByEnchant.
	/// </summary>
	public static string GetCharacterCombatStatStringForEnchantLevelUp(P3Character character, eCombatStatType combatStatType, bool bChangeOnly = false)
	{
		string result;
		if (character == null)
		{
			result = string.Empty;
		}
		else if (character.iEnchantLevel >= 5)
		{
			result = character.GetCombatStatForView(combatStatType).ToString();
		}
		else
		{
			int num = 0;
			int num2 = (int)character.iEnchantLevel;
			// The next level is capped at 5. For any level below 5 the step num3 - num2 is
			// therefore 1.
			int num3 = num2 + 1;
			if (num3 > 5)
			{
				num3 = 5;
			}
			// The float product is truncated toward zero by the int cast. Example: base 200 with
			// rate 0.1 gives 20, shown as "X([FF3600]+20[-])" where X is the view stat. A product
			// under 1 becomes 0 and shows the plain stat.
			num = (int)((float)((int)character.arrCombatStats[(int)combatStatType] * (num3 - num2)) * Util.GetHeroStatIncreaseRateByEnchant(combatStatType));
			if (num > 0)
			{
				// With bChangeOnly only the signed change is returned, e.g. "+20", leaving out the
				// current value.
				if (bChangeOnly)
				{
					result = string.Format("+{0}", num);
					return result;
				}
				result = string.Format("{0}([FF3600]+{1}[-])", character.GetCombatStatForView(combatStatType), num);
			}
			else if (num < 0)
			{
				if (bChangeOnly)
				{
					result = string.Format("{0}", num);
					return result;
				}
				result = string.Format("{0}([FF0000]{1}[-])", character.GetCombatStatForView(combatStatType), num);
			}
			else
			{
				result = character.GetCombatStatForView(combatStatType).ToString();
			}
		}
		return result;
	}

	/// <summary>
	/// The bonus is measured against the item's table base stat, so it shows how far the current
	/// stat has moved from that base. Current 130 over base 100 gives
	/// "[404040]130[-][543FEF](+30)[-]". A null item gives an empty string, but a non-null item
	/// with a null tiItem throws.
	/// </summary>
	public static string GetItemCombatStatString(P3Item item, eCombatStatType combatStatType)
	{
		string result;
		if (item == null)
		{
			result = string.Empty;
		}
		else
		{
			int num = 0;
			// Indexes the table's stat array by the enum's numeric value, with the same length
			// requirement as arrTotalCombatStats.
			num = item.GetCombatStat(combatStatType) - (int)item.tiItem.aCombatStats[(int)combatStatType];
			if (num > 0)
			{
				result = string.Format("[404040]{0}[-][543FEF](+{1})[-]", item.GetCombatStat(combatStatType), num);
			}
			else if (num < 0)
			{
				result = string.Format("[404040]{0}[-][FF0000]({1})[-]", item.GetCombatStat(combatStatType), num);
			}
			else
			{
				result = string.Format("[404040]{0}[-]", item.GetCombatStat(combatStatType));
			}
		}
		return result;
	}

	/// <summary>
	/// Same colour scheme as GetItemCombatStatString, but compares against another item's current
	/// stat. With no compareItem the whole stat is counted as the gain.
	/// </summary>
	public static string GetItemCombatStatCompareString(P3Item item, P3Item compareItem, eCombatStatType combatStatType)
	{
		string result;
		if (item == null)
		{
			result = string.Empty;
		}
		else
		{
			int num = 0;
			if (compareItem != null)
			{
				num = item.GetCombatStat(combatStatType) - compareItem.GetCombatStat(combatStatType);
			}
			else
			{
				num = item.GetCombatStat(combatStatType);
			}
			if (num > 0)
			{
				result = string.Format("[404040]{0}[-][543FEF](+{1})[-]", item.GetCombatStat(combatStatType), num);
			}
			else if (num < 0)
			{
				result = string.Format("[404040]{0}[-][FF0000]({1})[-]", item.GetCombatStat(combatStatType), num);
			}
			else
			{
				result = string.Format("[404040]{0}[-]", item.GetCombatStat(combatStatType));
			}
		}
		return result;
	}

	/// <summary>
	/// Previews an enchant bonus for two cases only: Attack on item_type 2 and Defense on item_type
	/// 3. Each uses a percentage constant from P3Constant applied to the table base stat. Example:
	/// base 100 with a rate of 10 gives 100 * 0.10 = 10, shown as "+10" after the current stat.
	/// Every other stat and type gives 0 and shows the plain value.
	/// </summary>
	public static string GetItemCombatStatForEnchant(P3Item item, eCombatStatType combatStatType)
	{
		string result;
		if (item == null)
		{
			result = string.Empty;
		}
		else
		{
			int num = 0;
			// item_type is compared as the raw stored value here, without the Util.Decrypt step
			// used in GetItemOptString.
			if (combatStatType == eCombatStatType.Attack && item.tiItem.item_type == 2u)
			{
				num = (int)((float)item.tiItem.aCombatStats[(int)combatStatType] * ((float)P3Constant.ITEM_ENCHANT__ATT_INCREASE_RATE_FOR_RING / 100f));
			}
			else if (combatStatType == eCombatStatType.Defense && item.tiItem.item_type == 3u)
			{
				num = (int)((float)item.tiItem.aCombatStats[(int)combatStatType] * ((float)P3Constant.ITEM_ENCHANT__DEF_INCREASE_RATE_FOR_EARRING / 100f));
			}
			else
			{
				num = 0;
			}
			if (num > 0)
			{
				result = string.Format("[404040]{0}[-][543FEF](+{1})[-]", item.GetCombatStat(combatStatType), num);
			}
			else if (num < 0)
			{
				result = string.Format("[404040]{0}[-][FF0000]({1})[-]", item.GetCombatStat(combatStatType), num);
			}
			else
			{
				result = string.Format("[404040]{0}[-]", item.GetCombatStat(combatStatType));
			}
		}
		return result;
	}

	/// <summary>
	/// Unlisted option types return the literal "Unknown" without going through Util.NSL.
	/// </summary>
	public static string GetItemOptTypeName(eItemOptType itemOptType)
	{
		string result;
		switch (itemOptType)
		{
		case eItemOptType.Gold:
			result = Util.NSL("골드획득", string.Empty, string.Empty);
			break;
		case eItemOptType.Exp:
			result = Util.NSL("경험치획득", string.Empty, string.Empty);
			break;
		case eItemOptType.Critical:
			result = Util.NSL("크리티컬", string.Empty, string.Empty);
			break;
		case eItemOptType.Evade:
			result = Util.NSL("회피s", string.Empty, string.Empty);
			break;
		default:
			result = "Unknown";
			break;
		}
		return result;
	}

	/// <summary>
	/// Level 0 gives an empty string so an unset level leaves the label blank; negative levels are
	/// still formatted.
	/// </summary>
	public static string GetLevelString(int iLevel)
	{
		string result;
		if (iLevel == 0)
		{
			result = string.Empty;
		}
		else
		{
			result = string.Format("Lv {0}", iLevel);
		}
		return result;
	}

	/// <summary>
	/// Adds " +n" only for positive enchant levels: level 30 with enchant 2 gives "Lv 30 +2".
	/// </summary>
	public static string GetLevelString(int iLevel, int iEnchantLevel)
	{
		string result;
		if (iLevel == 0)
		{
			result = string.Empty;
		}
		else if (iEnchantLevel > 0)
		{
			result = string.Format("Lv {0} +{1}", iLevel, iEnchantLevel);
		}
		else
		{
			result = string.Format("Lv {0}", iLevel);
		}
		return result;
	}

	/// <summary>
	/// Grade 0 gives an empty string; grade 3 gives "x3".
	/// </summary>
	public static string GetGradeString(int iGrade)
	{
		string result;
		if (iGrade == 0)
		{
			result = string.Empty;
		}
		else
		{
			result = string.Format("x{0}", iGrade);
		}
		return result;
	}

	/// <summary>
	/// Grade 0 gives an empty string; other grades get a star prefix, e.g. "★4".
	/// </summary>
	public static string GetArtifactGradeString(int iGrade)
	{
		string result;
		if (iGrade == 0)
		{
			result = string.Empty;
		}
		else
		{
			result = string.Format("★{0}", iGrade);
		}
		return result;
	}

	/// <summary>
	/// Fixed message returned as is, without going through Util.NSL like most labels here.
	/// </summary>
	public static string GetNotEnoughJewel()
	{
		return "보석이 부족합니다.";
	}

	/// <summary>
	/// Fixed message returned as is, without going through Util.NSL.
	/// </summary>
	public static string GetGradeStringContinue()
	{
		return "보석 15개를 사용하여 리더를 부활 하시겠습니까?";
	}

	public static string GetStringForCannotBattle()
	{
		return "행동불능 상태 입니다. (물약을 이용해 회복이 가능합니다.)";
	}

	public static string GetStringFloor()
	{
		return "층";
	}

	public static string GetSuper()
	{
		return "슈퍼";
	}

	/// <summary>
	/// The meaning of index depends on the list being sorted: the three hero lists share one
	/// six-entry set of labels, and the other lists have their own. Friend indexes are read as
	/// eFriendSortType values. Any pairing with no label falls out of its inner switch and returns
	/// "?".
	/// </summary>
	public static string GetSortTypeNameString(eSortObjType sortObjType, int index)
	{
		switch (sortObjType)
		{
		case eSortObjType.Hero:
		case eSortObjType.Assist:
		case eSortObjType.HeroEvolution:
			switch (index)
			{
			case 1:
				return Util.NSL("등급", string.Empty, string.Empty);
			case 2:
				return Util.NSL("속성s", string.Empty, string.Empty);
			case 3:
				return Util.NSL("레벨", string.Empty, string.Empty);
			case 4:
				return Util.NSL("공격력", string.Empty, string.Empty);
			case 5:
				return Util.NSL("방어력", string.Empty, string.Empty);
			case 6:
				return Util.NSL("체력", string.Empty, string.Empty);
			}
			break;
		case eSortObjType.HeroCollection:
			switch (index)
			{
			case 1:
				return Util.NSL("등급", string.Empty, string.Empty);
			case 2:
				return Util.NSL("공격력", string.Empty, string.Empty);
			case 3:
				return Util.NSL("방어력", string.Empty, string.Empty);
			case 4:
				return Util.NSL("체력", string.Empty, string.Empty);
			}
			break;
		case eSortObjType.Item:
			switch (index)
			{
			case 1:
				return Util.NSL("장비s", string.Empty, string.Empty);
			case 2:
				return Util.NSL("물약", string.Empty, string.Empty);
			case 3:
				return Util.NSL("근원", string.Empty, string.Empty);
			case 4:
				return Util.NSL("개수", string.Empty, string.Empty);
			case 5:
				return Util.NSL("판매가", string.Empty, string.Empty);
			}
			break;
		case eSortObjType.EquipItem:
			switch (index)
			{
			case 1:
				return Util.NSL("등급", string.Empty, string.Empty);
			case 2:
				return Util.NSL("공격력", string.Empty, string.Empty);
			case 3:
				return Util.NSL("방어력", string.Empty, string.Empty);
			case 4:
				return Util.NSL("체력", string.Empty, string.Empty);
			case 5:
				return Util.NSL("소유중", string.Empty, string.Empty);
			}
			break;
		case eSortObjType.Friend:
			switch ((eFriendSortType)index)
			{
			case eFriendSortType.Level:
				return Util.NSL("레벨", string.Empty, string.Empty);
			case eFriendSortType.DPSendable:
				return Util.NSL("선물", string.Empty, string.Empty);
			case eFriendSortType.LastLogin:
				return Util.NSL("접속", string.Empty, string.Empty);
			}
			break;
		case eSortObjType.Quest:
			switch (index)
			{
			case 1:
				return Util.NSL("진행중", string.Empty, string.Empty);
			case 2:
				return Util.NSL("보상", string.Empty, string.Empty);
			case 3:
				return Util.NSL("완료", string.Empty, string.Empty);
			}
			break;
		case eSortObjType.SuperBoss:
			switch (index)
			{
			case 1:
				return Util.NSL("레벨", string.Empty, string.Empty);
			case 2:
				return Util.NSL("HP", string.Empty, string.Empty);
			}
			break;
		}
		return "?";
	}

	/// <summary>
	/// Elite, Event, Normal and unknown tower types all share the first floor background; only PVP
	/// and SuperBoss get their own.
	/// </summary>
	public static string GetTowerFloorTypeIconName(eTowerType towerType)
	{
		switch (towerType)
		{
		case eTowerType.Elite:
			return "BG_Floor01";
		case eTowerType.Event:
			return "BG_Floor01";
		case eTowerType.PVP:
			return "BG_Floor02";
		case eTowerType.SuperBoss:
			return "BG_Floor03";
		case eTowerType.Normal:
			return "BG_Floor01";
		default:
			return "BG_Floor01";
		}
	}

	/// <summary>
	/// Unknown tower types fall back to the Normal tower's title icon.
	/// </summary>
	public static string GetTowerIconName(eTowerType towerType)
	{
		switch (towerType)
		{
		case eTowerType.Elite:
			return "UI_TitleIcon_EliteTower";
		case eTowerType.Event:
			return "UI_TitleIcon_EventTower";
		case eTowerType.PVP:
			return "UI_TitleIcon_PvPTower";
		case eTowerType.SuperBoss:
			return "UI_TitleIcon_SuperBossTower";
		case eTowerType.Normal:
			return "UI_TitleIcon_PrincessTower";
		default:
			return "UI_TitleIcon_PrincessTower";
		}
	}

	/// <summary>
	/// Unknown tower types fall back to the Normal tower's name.
	/// </summary>
	public static string GetTowerName(eTowerType towerType)
	{
		switch (towerType)
		{
		case eTowerType.Elite:
			return Util.NSL("정예의 탑", string.Empty, string.Empty);
		case eTowerType.Event:
			return Util.NSL("이벤트의 탑", string.Empty, string.Empty);
		case eTowerType.PVP:
			return Util.NSL("경쟁의 탑", string.Empty, string.Empty);
		case eTowerType.SuperBoss:
			return Util.NSL("토끼단", string.Empty, string.Empty);
		case eTowerType.Normal:
			return Util.NSL("공주의 탑", string.Empty, string.Empty);
		default:
			return Util.NSL("공주의 탑", string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Areas 1 to 5 have names; any other index gets the placeholder area label, which also goes
	/// through Util.NSL.
	/// </summary>
	public static string GetNormalTowerAreaName(int iAreaIndex)
	{
		switch (iAreaIndex)
		{
		case 1:
			return Util.NSL("마르쿠트 지역", string.Empty, string.Empty);
		case 2:
			return Util.NSL("예소드 지역", string.Empty, string.Empty);
		case 3:
			return Util.NSL("호드 지역", string.Empty, string.Empty);
		case 4:
			return Util.NSL("네차크 지역", string.Empty, string.Empty);
		case 5:
			return Util.NSL("티파레트 지역", string.Empty, string.Empty);
		default:
			return Util.NSL("??? 지역", string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Reads the slot for the current SystemSettingMgr.language. An empty slot, or one holding the
	/// marker "z", falls back to slot 2. A chapter never registered gives "Unknown Chapter" plus
	/// its index, e.g. "Unknown Chapter7". A language value above 10 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string GetChapterNameString(int iChapterIndex)
	{
		string result;
		if (P3String._dicChapterNames.ContainsKey(iChapterIndex))
		{
			string text = P3String._dicChapterNames[iChapterIndex][(int)SystemSettingMgr.language];
			if (string.IsNullOrEmpty(text))
			{
				result = P3String._dicChapterNames[iChapterIndex][2];
			}
			else if (text.Equals("z"))
			{
				result = P3String._dicChapterNames[iChapterIndex][2];
			}
			else
			{
				result = text;
			}
		}
		else
		{
			result = "Unknown Chapter" + iChapterIndex;
		}
		return result;
	}

	/// <summary>
	/// Creates the 11-slot array the first time a chapter is seen, then overwrites one slot, so
	/// repeated calls for the same chapter and language keep only the last name. An iLanguageIndex
	/// outside 0 to 10 throws IndexOutOfRangeException.
	/// </summary>
	public static void SetChapterNameString(int iChapterIndex, int iLanguageIndex, string strChapterName)
	{
		if (!P3String._dicChapterNames.ContainsKey(iChapterIndex))
		{
			P3String._dicChapterNames.Add(iChapterIndex, new string[11]);
		}
		P3String._dicChapterNames[iChapterIndex][iLanguageIndex] = strChapterName;
	}

	/// <summary>
	/// Maps the numeric dralelor.eCheat values 1 to 7 to labels; case order does not matter to a
	/// switch, so 6 being listed before 4 changes nothing.
	/// </summary>
	public static string GetCheatTypeNameString(dralelor.eCheat cheatType)
	{
		string result;
		switch (cheatType)
		{
		case (dralelor.eCheat)1:
			result = Util.NSL("골드", string.Empty, string.Empty);
			break;
		case (dralelor.eCheat)2:
			result = Util.NSL("보석", string.Empty, string.Empty);
			break;
		case (dralelor.eCheat)3:
			result = Util.NSL("BP", string.Empty, string.Empty);
			break;
		case (dralelor.eCheat)6:
			result = Util.NSL("DP", string.Empty, string.Empty);
			break;
		case (dralelor.eCheat)4:
			result = Util.NSL("모든 원소", string.Empty, string.Empty);
			break;
		case (dralelor.eCheat)5:
			result = Util.NSL("모든 재료", string.Empty, string.Empty);
			break;
		case (dralelor.eCheat)7:
			result = Util.NSL("모든 영웅강화석", string.Empty, string.Empty);
			break;
		default:
			result = Util.NSL("?", string.Empty, string.Empty);
			break;
		}
		return result;
	}

	/// <summary>
	/// Entries 4 and 5 contain a {0} placeholder, so callers must pass them through string.Format;
	/// unknown indexes give "?".
	/// </summary>
	public static string GetSayBalloonString(int index)
	{
		string result;
		switch (index)
		{
		case 1:
			result = Util.NSL("내 주변을 터치해서 이동하거나 드래그로도 이동할 수 있어", string.Empty, string.Empty);
			break;
		case 2:
			result = Util.NSL("드래그 했을 때는 끝에 몬스터 소굴이 있어야 해", string.Empty, string.Empty);
			break;
		case 3:
			result = Util.NSL("보물 상자라니 운이 좋은 걸", string.Empty, string.Empty);
			break;
		case 4:
			result = Util.NSL("오옷 {0}", string.Empty, string.Empty);
			break;
		case 5:
			result = Util.NSL("좋아! {0} 에너지다", string.Empty, string.Empty);
			break;
		case 6:
			result = Util.NSL("OK 적에게 돌진!", string.Empty, string.Empty);
			break;
		case 7:
			result = Util.NSL("OK 보스에게 돌진!", string.Empty, string.Empty);
			break;
		case 8:
			result = Util.NSL("체력이 소모 될 꺼야..", string.Empty, string.Empty);
			break;
		case 9:
			result = Util.NSL("힘들어;; 몬스터를 퇴치해서 어서 체력을 보급을 해야해", string.Empty, string.Empty);
			break;
		case 10:
			result = Util.NSL("으윽.. 너무 많이 이동했나..", string.Empty, string.Empty);
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns one of two fixed strings based only on the sign of the index; no table is consulted.
	/// </summary>
	public static string GetPartyNameByIndex(int iPartyNameIndex)
	{
		string result;
		if (iPartyNameIndex <= 0)
		{
			result = "Null";
		}
		else
		{
			result = "No Data";
		}
		return result;
	}

	/// <summary>
	/// Quest type value 3 gives "UI_QuestType03".
	/// </summary>
	public static string GetQuestTypeIconFileName(eQuestType questType)
	{
		return string.Format("UI_QuestType{0:D02}", (int)questType);
	}

	public static string GetAchievementIconFileName()
	{
		return "UI_Achievement00";
	}

	/// <summary>
	/// Unlisted quest types give "?".
	/// </summary>
	public static string GetQuestTypeName(eQuestType questType)
	{
		string result;
		switch (questType)
		{
		case eQuestType.Prolog:
			result = Util.NSL("프롤로그 퀘스트", string.Empty, string.Empty);
			break;
		case eQuestType.Scenario:
			result = Util.NSL("시나리오 퀘스트", string.Empty, string.Empty);
			break;
		case eQuestType.Sub:
			result = Util.NSL("서브 퀘스트", string.Empty, string.Empty);
			break;
		case eQuestType.Day:
			result = Util.NSL("일일 퀘스트", string.Empty, string.Empty);
			break;
		case eQuestType.Week:
			result = Util.NSL("주간 퀘스트", string.Empty, string.Empty);
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Box types 1 to 3 have fixed sprites. Item indexes 44 to 49 and 61 to 64 are converted to a
	/// material type, then to that material's sprite name with "a" appended. Every other value uses
	/// "box-1".
	/// </summary>
	public static string GetBoxIconSpriteName(int iBoxType)
	{
		string result;
		switch (iBoxType)
		{
		case 1:
			result = "box-1";
			break;
		case 2:
			result = "box-2";
			break;
		case 3:
			result = "box-3";
			break;
		default:
		{
			switch (iBoxType)
			{
			case 44:
			case 45:
			case 46:
			case 47:
			case 48:
			case 49:
			case 61:
			case 62:
			case 63:
			case 64:
			{
				eMaterialType itemIndex = (eMaterialType)Util.GetMaterialTypeByItemIndex(iBoxType);
				result = string.Format("{0}a", Util.GetMaterialTypeBySpriteName(itemIndex));
				break;
			}
			default:
				result = "box-1";
				break;
			}
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Starts from "??", which is what any type outside 1 to 3 and the listed material item indexes
	/// returns. Material boxes take their name from Util.GetMeterialString.
	/// </summary>
	public static string GetBoxNameString(int iBoxType)
	{
		string result = "??";
		switch (iBoxType)
		{
		case 1:
			return Util.NSL("나무상자", string.Empty, string.Empty);
		case 2:
			return Util.NSL("은상자", string.Empty, string.Empty);
		case 3:
			return Util.NSL("금상자", string.Empty, string.Empty);
		default:
		{
			switch (iBoxType)
			{
			case 44:
			case 45:
			case 46:
			case 47:
			case 48:
			case 49:
			case 61:
			case 62:
			case 63:
			case 64:
			{
				eMaterialType itemIndex = (eMaterialType)Util.GetMaterialTypeByItemIndex(iBoxType);
				result = Util.GetMeterialString(itemIndex);
				break;
			}
			}
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Value 2 and value 1 get labels, and 0 goes through Util.NSL with an empty string. Any other
	/// status leaves the initial empty string.
	/// </summary>
	public static string GetWinsState(dralelor.ePvPContinueStatus state)
	{
		string text = string.Empty;
		switch (state)
		{
		case (dralelor.ePvPContinueStatus)2:
			text = Util.NSL("연패", string.Empty, string.Empty);
			break;
		case (dralelor.ePvPContinueStatus)0:
			text = Util.NSL(string.Empty, string.Empty, string.Empty);
			break;
		case (dralelor.ePvPContinueStatus)1:
			text = Util.NSL("연승", string.Empty, string.Empty);
			break;
		}
		return text;
	}

	/// <summary>
	/// League value 3 gives "Frame_PVPLeague_03"; there is no range check.
	/// </summary>
	public static string GetPVPLeagueBG(dralelor.ePvPLeague leagueType)
	{
		return string.Format("Frame_PVPLeague_{0:D02}", (int)leagueType);
	}

	/// <summary>
	/// The small flag adds "_s" before the padded number, e.g. "Icon_PVPLeague_s03".
	/// </summary>
	public static string GetPVPLeagueIcon(dralelor.ePvPLeague leagueType, bool isSmall = false)
	{
		string result;
		if (isSmall)
		{
			result = string.Format("Icon_PVPLeague_s{0:D02}", (int)leagueType);
		}
		else
		{
			result = string.Format("Icon_PVPLeague{0:D02}", (int)leagueType);
		}
		return result;
	}

	/// <summary>
	/// Builds the league label, a separating space, then a Roman numeral for grades 1 to 9. League
	/// 4 with grade 2 gives that league's label followed by " Ⅱ". An unknown league with grade 3
	/// gives just "Ⅲ". A known league with a grade outside 1 to 9 keeps a trailing space.
	/// </summary>
	public static string GetPVPLeagueName(dralelor.ePvPLeague leagueType, int iPVPGrade)
	{
		string text = string.Empty;
		switch (leagueType)
		{
		case (dralelor.ePvPLeague)1:
			text = Util.NSL("챌린저", string.Empty, string.Empty);
			break;
		case (dralelor.ePvPLeague)2:
			text = Util.NSL("다이아몬드", string.Empty, string.Empty);
			break;
		case (dralelor.ePvPLeague)3:
			text = Util.NSL("플래티넘", string.Empty, string.Empty);
			break;
		case (dralelor.ePvPLeague)4:
			text = Util.NSL("골드", string.Empty, string.Empty);
			break;
		case (dralelor.ePvPLeague)5:
			text = Util.NSL("실버", string.Empty, string.Empty);
			break;
		case (dralelor.ePvPLeague)6:
			text = Util.NSL("브론즈", string.Empty, string.Empty);
			break;
		}
		// The space is added only when a league label exists, so an unknown league does not start
		// with a blank.
		if (!text.Equals(string.Empty))
		{
			text += " ";
		}
		switch (iPVPGrade)
		{
		case 1:
			text += "Ⅰ";
			break;
		case 2:
			text += "Ⅱ";
			break;
		case 3:
			text += "Ⅲ";
			break;
		case 4:
			text += "Ⅳ";
			break;
		case 5:
			text += "Ⅴ";
			break;
		case 6:
			text += "Ⅵ";
			break;
		case 7:
			text += "Ⅶ";
			break;
		case 8:
			text += "Ⅷ";
			break;
		case 9:
			text += "Ⅸ";
			break;
		}
		return text;
	}

	/// <summary>
	/// Grade 5 gives "BG_HeroFaceF05".
	/// </summary>
	public static string GetHeroIconFrameSpriteName(int iGrade)
	{
		return string.Format("BG_HeroFaceF{0:D02}", iGrade);
	}

	/// <summary>
	/// Both sizes pad the index to two digits; the small variant inserts "_s_".
	/// </summary>
	public static string GetHeroPropensityIconFileName(int iPropensityIndex, bool isSmallIcon = false)
	{
		string result;
		if (isSmallIcon)
		{
			result = string.Format("Icon_HeroPropensity_s_{0:D02}", iPropensityIndex);
		}
		else
		{
			result = string.Format("Icon_HeroPropensity{0:D02}", iPropensityIndex);
		}
		return result;
	}

	/// <summary>
	/// Indexes 1 to 4 have labels; anything else gives an empty string.
	/// </summary>
	public static string GetHeroPropensityNameString(int iPropensityIndex)
	{
		string result;
		switch (iPropensityIndex)
		{
		case 1:
			result = Util.NSL("공격", string.Empty, string.Empty);
			break;
		case 2:
			result = Util.NSL("방어", string.Empty, string.Empty);
			break;
		case 3:
			result = Util.NSL("회복", string.Empty, string.Empty);
			break;
		case 4:
			result = Util.NSL("만능", string.Empty, string.Empty);
			break;
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// Measures elapsed time from dt to the server's current time and shows at most two units. A
	/// span of 1 day 3 hours 20 minutes formats the day and hour pattern with 1 and 3. A span of 2
	/// hours 0 minutes shows hours only. Anything under a minute, including a dt in the future that
	/// gives a negative span, falls through to the fixed one-minute label.
	/// </summary>
	public static string GetLastPlayTimeString(global::System.DateTime dt)
	{
		global::System.DateTime dateTimeNowByServer = Util.GetDateTimeNowByServer();
		global::System.TimeSpan timeSpan = dateTimeNowByServer - dt;
		string text = string.Empty;
		int days = timeSpan.Days;
		// Removing the whole days first leaves the hour part of the span, and the next line does
		// the same for hours to isolate minutes.
		int hours = timeSpan.Subtract(new global::System.TimeSpan(days, 0, 0, 0)).Hours;
		int minutes = timeSpan.Subtract(new global::System.TimeSpan(days, hours, 0, 0)).Minutes;
		if (days > 0)
		{
			if (hours > 0)
			{
				text = string.Format(Util.NSL("{0}일 {1}시간", string.Empty, string.Empty), days, hours);
			}
			else
			{
				text = string.Format(Util.NSL("{0}일", string.Empty, string.Empty), days);
			}
		}
		else if (hours > 0)
		{
			if (minutes > 0)
			{
				text = string.Format(Util.NSL("{0}시간 {1}분", string.Empty, string.Empty), hours, minutes);
			}
			else
			{
				text = string.Format(Util.NSL("{0}시간", string.Empty, string.Empty), hours);
			}
		}
		else if (minutes > 0)
		{
			text = string.Format(Util.NSL("{0}분", string.Empty, string.Empty), minutes);
		}
		else
		{
			text = Util.NSL("1분", string.Empty, string.Empty);
		}
		return text;
	}

	/// <summary>
	/// The floor number mod 3 picks one of three labels: remainder 1, 2 or 0. Floor 7 gives
	/// remainder 1, and floor 9 gives 0. A negative floor gives a negative remainder, which matches
	/// no label, so the number itself is returned as text.
	/// </summary>
	public static string GetWeekFloorNameString(int iWeekFloor)
	{
		int num = iWeekFloor % 3;
		switch (num)
		{
		case 1:
			return Util.NSL("하", string.Empty, string.Empty);
		case 2:
			return Util.NSL("중", string.Empty, string.Empty);
		default:
			if (num == 0)
			{
				return Util.NSL("상", string.Empty, string.Empty);
			}
			return iWeekFloor.ToString();
		}
	}

	/// <summary>
	/// Each paired slot type shares one label with its partner; unlisted slots give "?".
	/// </summary>
	public static string GetEquipSlotName(eEquipSlotType equipSlotType)
	{
		string result;
		switch (equipSlotType)
		{
		case eEquipSlotType.Relic:
			result = Util.NSL("유물", string.Empty, string.Empty);
			break;
		case eEquipSlotType.Earring:
		case eEquipSlotType.Earring2:
			result = Util.NSL("귀걸이", string.Empty, string.Empty);
			break;
		case eEquipSlotType.Ring:
		case eEquipSlotType.Ring2:
			result = Util.NSL("반지", string.Empty, string.Empty);
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Bonus grade indexes 1 to 3 map to "Min", "Mid" and "Max"; others give "?".
	/// </summary>
	public static string GetItemBonusCombatStatGradeName(int iBonusCombatStatGradeIndex)
	{
		string result;
		switch (iBonusCombatStatGradeIndex)
		{
		case 1:
			result = "Min";
			break;
		case 2:
			result = "Mid";
			break;
		case 3:
			result = "Max";
			break;
		default:
			result = "?";
			break;
		}
		return result;
	}

	/// <summary>
	/// Three known enchant effect types each get a label; any other value gives "?".
	/// </summary>
	public static string GetSkillEnchantEffectTypeName(eSkillEnchantEffectType skillEnchantEffectType)
	{
		string result;
		if (skillEnchantEffectType != eSkillEnchantEffectType.CooltimeDecrease)
		{
			if (skillEnchantEffectType != eSkillEnchantEffectType.TurnIncrease)
			{
				if (skillEnchantEffectType != eSkillEnchantEffectType.RateIncrease)
				{
					result = "?";
				}
				else
				{
					result = Util.NSL("스킬 배수 증가", string.Empty, string.Empty);
				}
			}
			else
			{
				result = Util.NSL("스킬 유지턴 증가", string.Empty, string.Empty);
			}
		}
		else
		{
			result = Util.NSL("쿨타임 감소", string.Empty, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Scans LanguageBan rows 1 to GetCount in order, so the table is expected to use consecutive
	/// indexes starting at 1. A row applies when its text_type is 0, when the caller passed _None,
	/// or when the types match. The first applicable ban text found as a substring is returned
	/// through strBan, and the method returns true at once. The match uses String.Contains, which
	/// is ordinal and case-sensitive; if nothing matches, strBan is empty and the result is false.
	/// </summary>
	public static bool IsContainBanLanguage(string strValue, out string strBan, eBanTextType banTextType = eBanTextType._None)
	{
		int num = (int)banTextType;
		int count = P3TableMgr.Instance.GetCount(eTableType.LanguageBan);
		for (int i = 1; i <= count; i++)
		{
			P3TILanguageBan p3TILanguageBan = (P3TILanguageBan)P3TableMgr.Instance.GetData(eTableType.LanguageBan, i, 0);
			if (p3TILanguageBan.text_type == 0 || banTextType == eBanTextType._None || p3TILanguageBan.text_type == num)
			{
				if (strValue.Contains(p3TILanguageBan.text))
				{
					strBan = p3TILanguageBan.text;
					return true;
				}
			}
		}
		strBan = string.Empty;
		return false;
	}

	/// <summary>
	/// Picks a victory animation by bands of the random value: 1–10, 11–20, 21–25, 26–35, 36–40 and
	/// 41–50 map to idle_01 to idle_06, and everything above 50 gives "win".
	/// </summary>
	public static string GetRandomWinAniName()
	{
		int random = Util.GetRandom(1, 100);
		string result;
		if (random > 0 && random <= 10)
		{
			result = "idle_01";
		}
		else if (random > 10 && random <= 20)
		{
			result = "idle_02";
		}
		else if (random > 20 && random <= 25)
		{
			result = "idle_03";
		}
		else if (random > 25 && random <= 35)
		{
			result = "idle_04";
		}
		else if (random > 35 && random <= 40)
		{
			result = "idle_05";
		}
		else if (random > 40 && random <= 50)
		{
			result = "idle_06";
		}
		else
		{
			result = "win";
		}
		return result;
	}

	/// <summary>
	/// Compares the text against each enum name from ko up to, but not including, value 11, and
	/// keeps the last match. The comparison is exact and case-sensitive, and a code with no
	/// matching name gives _None.
	/// </summary>
	public static eP3Language GetCountryCode(string country)
	{
		eP3Language result = eP3Language._None;
		for (eP3Language eP3Language = eP3Language.ko; (int)eP3Language < 11; eP3Language++)
		{
			if (country.Equals(eP3Language.ToString()))
			{
				result = eP3Language;
			}
		}
		return result;
	}

	/// <summary>
	/// Reads text of the form base[code]value[code]value. Splitting on both bracket characters
	/// gives at most 23 pieces. "Base[ko]X" becomes ["Base", "ko", "X"]: "Base" is stored in the
	/// _None slot and "X" in the ko slot. The slot for the current SystemSettingMgr.language is
	/// returned if set, otherwise slot 0.
	/// </summary>
	public static string GetLanguageText(string text)
	{
		char[] separator = new char[]
		{
			'[',
			']'
		};
		string[] array = text.Split(separator, 23);
		string result = string.Empty;
		string[] array2 = new string[11];
		int num = 1;
		eP3Language lan = eP3Language._None;
		array2[(int)lan] = array[0];
		// Walks the pieces two at a time as code and value pairs. A trailing code with no value is
		// skipped.
		while (num < array.Length && array[num] != null)
		{
			if (num + 1 < array.Length && array[num + 1] != null)
			{
				// An unrecognised code maps to _None, so its value overwrites the base text stored
				// from array[0].
				lan = P3String.GetCountryCode(array[num]);
				array2[(int)lan] = array[num + 1];
			}
			num += 2;
		}
		if (array2[(int)SystemSettingMgr.language] != null)
		{
			result = array2[(int)SystemSettingMgr.language];
		}
		else
		{
			result = array2[0];
		}
		return result;
	}
}
