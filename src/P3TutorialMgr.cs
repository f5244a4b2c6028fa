/*
 * Tracks tutorial progress and navigation-hint counters in static state that the static
 * constructor loads on first use. Without a server, the ordered tutorial level and the 64-bit mask
 * of one-off tutorials come from PlayerPrefs. With a server, both arrive through the NProc_
 * setters and are never written locally. The giveup and navigation counts always use PlayerPrefs.
 * Each check returns true while a step is still pending, meaning the level lies below the given
 * type or the given bit is unset.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using dralelor;

public static class P3TutorialMgr
{
	#region // Tutorial Defines......

	static public bool DEFINE_USE_TUTORIAL = true;

	// 튜토리얼 구간의 끝 (GetTutotialTypeFlag 와 비교)
	public static class TutorialType
	{
		// 기본 튜토리얼(1단계) 종료: 이후 온라인 기능(채팅 등) 사용
		public const eTutorialType END_RAID_GL = eTutorialType.Phase1Complete;
	}
	#endregion

	#region // Navi Count Defines......

	public const int NAVI_COUNT__DEFAULT_VALUE = 50;
	/// <summary>
	/// ProcCount_BattleEnd subtracts B for a simulated battle and A otherwise.
	/// </summary>
	public const int NAVI_COUNT__DECREASE_VALUE_A = 10;
	public const int NAVI_COUNT__DECREASE_VALUE_B = 2;
	#endregion

	#region // Member Variables......

	static int _iTutorialTypeFlag = 0;
	static long _iTutorialBoolTypeBitFlag = 0;

	public static bool isShowPackageByGiveup = false;
	static int _iGiveupCountOnToday = 0;
	public static int iLastBattleResult = -1; // -1은 default 값으로, 승리 0, 패배 1
	public static int iNaviCountFor_BattleCount = 0;	// 전투추가시 나타나는 네비게이션, 전투를 한번이라도 끝낸 이후로부터 계속 보임
	public static int iNaviCountFor_HeroSlot = 0;
	public static int iNaviCountFor_ItemSlot = 0;

	public static List<P3Item> listNewItem = new List<P3Item>();

	#endregion

	#region // Initialize Methods......

	static P3TutorialMgr()
	{
		Load();
	}
	#endregion //

	#region // PlayerPrefs

	public static void Load()
	{
		if (P3GlobalDatas.bUseServer == false)
		{
			Load_TutorialTypeFlag();
			Load_BoolType();
		}
		Load_Count();
	}

	static void Load_TutorialTypeFlag()
	{
		_iTutorialTypeFlag = PlayerPrefs.GetInt("TutorialTypeFlag", 0);
	}

	static void Save_TutorialTypeFlag()
	{
		if (P3GlobalDatas.bUseServer == false)
		{
			PlayerPrefs.SetInt("TutorialTypeFlag", _iTutorialTypeFlag);
			PlayerPrefs.Save();
		}
	}

	static void Load_BoolType()
	{
		// A missing key yields an empty string, TryParse fails and the mask becomes 0.
		long.TryParse(PlayerPrefs.GetString("TutorialBoolType"), out _iTutorialBoolTypeBitFlag);
	}

	static void Save_BoolType()
	{
		if (P3GlobalDatas.bUseServer == false)
		{
			PlayerPrefs.SetString("TutorialBoolType", _iTutorialBoolTypeBitFlag.ToString());
			PlayerPrefs.Save();
		}
	}
	#endregion

	#region // 서버 연결 메서드......

	public static void NProc_SetTutorialTypeFlag(eTutorialType tutorialType)
	{
		P3TutorialMgr._iTutorialTypeFlag = (int)tutorialType;
	}

	/// <summary>
	/// Replacing the mask from the server also empties listNewItem.
	/// </summary>
	public static void NProc_SetTutorialBoolFlag(long iFlag)
	{
		_iTutorialBoolTypeBitFlag = iFlag;

		listNewItem.Clear();
	}
	#endregion

	#region // Setter & Getter ...... 튜토리얼 타입 Flag

	public static bool TryOpenTutorial(eTutorialType tutorialType)
	{
		// SetTutorialTypeFlag only raises the level, so a reached tutorial stays closed unless the
		// server setter or a clear lowers it.
		if (_iTutorialTypeFlag < (int)tutorialType)
		{
			return true;
		}
		return false;
	}

	public static void SetTutorialTypeFlag(eTutorialType tutorialType)
	{
		if (_iTutorialTypeFlag < (int)tutorialType)
		{
			_iTutorialTypeFlag = (int)tutorialType;
			Save_TutorialTypeFlag();
		}
	}

	public static eTutorialType GetTutotialTypeFlag()
	{
		return (eTutorialType)_iTutorialTypeFlag;
	}
	#endregion

	#region // Setter & Getter ...... 튜토리얼 Bool 타입 Flag

	public static bool TryOpenTutorialBool(eTutorialBoolType tutorialBoolType)
	{
		ulong filter = (ulong)tutorialBoolType;
		if ((_iTutorialBoolTypeBitFlag & (long)filter) == 0)
		{
			return true;
		}
		return false;
	}

	public static bool GetTutorialBoolFlag(eTutorialBoolType tutorialBoolType)
	{
		ulong filter = (ulong)tutorialBoolType;
		if ((_iTutorialBoolTypeBitFlag & (long)filter) > 0)
		{
			return true;
		}
		return false;
	}

	public static long GetTutorialBoolFlag()
	{
		return _iTutorialBoolTypeBitFlag;
	}

	/// <summary>
	/// Each enum value is used as a bit mask: true ORs it in and false clears it. Every change is
	/// saved unless running with a server.
	/// </summary>
	public static void SetTutorialBoolFlag(eTutorialBoolType tutorialBoolType, bool bValue)
	{
		ulong filter = (ulong)tutorialBoolType;
		if (bValue)
		{
			_iTutorialBoolTypeBitFlag = _iTutorialBoolTypeBitFlag | (long)filter;
		}
		else
		{
			_iTutorialBoolTypeBitFlag = _iTutorialBoolTypeBitFlag & (long.MaxValue ^ (long)filter);
		}
		Save_BoolType();
	}
	#endregion

	#region // 튜토리얼 클리어 및 저장......

	public static void ClearAndSave()
	{
		// Unlike Clear, this writes the zeroed values: the type and bool values only without a
		// server, the counts always.
		_iTutorialTypeFlag = 0;
		_iTutorialBoolTypeBitFlag = 0;

		Clear_Count();

		Save_TutorialTypeFlag();
		Save_BoolType();
		Save_Count();
	}

	/// <summary>
	/// Resets memory only, including isShowPackageByGiveup; nothing reaches PlayerPrefs until the
	/// next save.
	/// </summary>
	public static void Clear()
	{
		_iTutorialTypeFlag = 0;
		_iTutorialBoolTypeBitFlag = 0;
		isShowPackageByGiveup = false;

		Clear_Count();
	}

	sealed class Destructor
	{
		~Destructor()
		{
			P3TutorialMgr.Save_TutorialTypeFlag();
			P3TutorialMgr.Save_BoolType();
			P3TutorialMgr.Save_Count();
		}
	}

	#endregion

	#region // 유저레벨업시 처리......

	public static void ResetTutorialValueWhenUserLevelUp()
	{
		// Clearing these bits lets both tutorials open again after each level-up.
		SetTutorialBoolFlag(eTutorialBoolType.UserSkill, false);
		SetTutorialBoolFlag(eTutorialBoolType.HeroExpCompose, false);

		iNaviCountFor_BattleCount = 0;
	}
	#endregion

	#region // Navi Count......

	static void Load_Count()
	{
		_iGiveupCountOnToday = PlayerPrefs.GetInt("iGiveupCountOnToday", 0);
		iNaviCountFor_BattleCount = PlayerPrefs.GetInt("iNaviCountFor_BattleCount", 0);
		iNaviCountFor_HeroSlot = PlayerPrefs.GetInt("iNaviCountFor_HeroSlot", 0);
		iNaviCountFor_ItemSlot = PlayerPrefs.GetInt("iNaviCountFor_ItemSlot", 0);
	}

	public static void Save_Count()
	{
		PlayerPrefs.SetInt("iGiveupCountOnToday", _iGiveupCountOnToday);
		PlayerPrefs.SetInt("iNaviCountFor_BattleCount", iNaviCountFor_BattleCount);
		PlayerPrefs.SetInt("iNaviCountFor_HeroSlot", iNaviCountFor_HeroSlot);
		PlayerPrefs.SetInt("iNaviCountFor_ItemSlot", iNaviCountFor_ItemSlot);
		PlayerPrefs.Save();
	}

	static void Clear_Count()
	{
		_iGiveupCountOnToday = 0;
		iNaviCountFor_BattleCount = 0;
		iNaviCountFor_HeroSlot = 0;
		iNaviCountFor_ItemSlot = 0;
	}

	public static int GetGiveupCountOnToday()
	{
		return _iGiveupCountOnToday;
	}

	public static void IncreaseGiveupCountOnToday()
	{
		_iGiveupCountOnToday++;
		Save_Count();
	}

	public static void ResetGiveupCountOnToday()
	{
		_iGiveupCountOnToday = 0;
		Save_Count();
	}

	/// <summary>
	/// Called after a battle. The hero and item slot navigation counts shrink only while those
	/// slots are full and the count is still positive. Each battle takes 2 for a simulation and 10
	/// otherwise, so a count of 50 reaches 0 after five normal battles.
	/// </summary>
	public static void ProcCount_BattleEnd(bool isSimulation, List<dralelor.Item> rewardItems)
	{
		// Navigation 카운트 값이 0보다 크면 전투 시 차감

		if ((P3GameMgr.Instance.dicCharacters.Count >= P3GameMgr.Instance.iCurrentCharacterSlotCount) && (iNaviCountFor_HeroSlot > 0))
		{
			iNaviCountFor_HeroSlot -= isSimulation ? NAVI_COUNT__DECREASE_VALUE_B : NAVI_COUNT__DECREASE_VALUE_A;
		}

		if ((P3GameMgr.Instance.invenMgr.listItemSlots.Count >= P3GameMgr.Instance.invenMgr.iMaxItemSlotCount) && (iNaviCountFor_ItemSlot > 0))
		{
			iNaviCountFor_ItemSlot -= isSimulation ? NAVI_COUNT__DECREASE_VALUE_B : NAVI_COUNT__DECREASE_VALUE_A;
		}
		
		iNaviCountFor_BattleCount++;

		// Rebuilds the list of newly rewarded items from inventory by serial number, skipping any
		// reward not found there.
		listNewItem.Clear();
		foreach (dralelor.Item srpcItem in rewardItems)
		{
			P3Item item = P3GameMgr.Instance.invenMgr.GetItem(srpcItem.sn);
			if (item == null)
			{
				continue;
			}
			listNewItem.Add(item);
		}
	}
	#endregion //
}
