using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The signed-in player's account (P3GameMgr.account): ids, nickname, user level and exp, and the
/// hero shown as the player's face.
/// </summary>
public class P3Account
{
	public ObscuredString	userID				= string.Empty;		// 로그인 ID
	public ObscuredString	userNo				= string.Empty;		// 플랫폼 회원 번호
	public long				userSN				= 0;				// 서버 유저 SN
	public ObscuredString	userNickName		= string.Empty;
	public ObscuredBool		userNickNameChange	= false;			// 닉네임 변경 가능 여부(변경권 보유)
	public int				userFirstType		= 0;				// 최초 가입 경로

	public ObscuredInt		userLevel			= 1;
	public ObscuredInt		userExp				= 0;
	public ObscuredInt		iRepresentHeroIndex	= 0;				// 대표 영웅(table index)

	P3TIUserLevel _tiUserLevel = null;

	/// <summary>
	/// The UserLevel table row of the current userLevel (read again when the level changes).
	/// </summary>
	public P3TIUserLevel tiUserLevel
	{
		get
		{
			if (_tiUserLevel == null || _tiUserLevel.level != (int)userLevel)
				_tiUserLevel = (P3TIUserLevel)P3TableMgr.Instance.GetData(eTableType.UserLevel, (int)userLevel);
			return _tiUserLevel;
		}
	}

	/// <summary>
	/// Exp needed to leave the current level; 0 if the level has no table row.
	/// </summary>
	public int GetRequireExpForLevelUp()
	{
		P3TIUserLevel ti = tiUserLevel;
		if (ti == null)
			return 0;
		return ti.require_exp_for_levelup;
	}

	/// <summary>
	/// Adds exp only; the level-up itself is done by P3GlobalEventMgr.CheckUserLevelUp.
	/// </summary>
	public void AddUserExp(int iExp)
	{
		if (iExp <= 0)
			return;
		userExp = (int)userExp + iExp;
	}

	/// <summary>
	/// True when the exp reached the current level's requirement and the UserLevel table has a
	/// next level.
	/// </summary>
	public bool CanLevelUp()
	{
		int iRequire = GetRequireExpForLevelUp();
		if (iRequire <= 0 || P3TableMgr.Instance.GetData(eTableType.UserLevel, (int)userLevel + 1) == null)
			return false;
		return (int)userExp >= iRequire;
	}

	/// <summary>
	/// Local level-up (offline): spends the required exp and goes to the next level. Returns false
	/// when the exp is not enough.
	/// </summary>
	public bool LevelUp()
	{
		if (CanLevelUp() == false)
			return false;
		userExp = (int)userExp - GetRequireExpForLevelUp();
		userLevel = (int)userLevel + 1;
		return true;
	}
}
