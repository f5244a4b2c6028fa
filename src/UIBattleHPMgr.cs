/*
 * Holds per-slot HP gauges and buff icon lists for the player and enemy sides. It lets other code
 * show, hide or refresh one slot by index, so `slotindex` must be within the array bounds. Player
 * arrays are sized by the character maximum and enemy arrays by the monster maximum.
 */
using UnityEngine;

public class UIBattleHPMgr : MonoBehaviour
{
	#region DECLARE_VARIABLE
	
	public GameObject					goRootPlayerHP;
	public GameObject					goRootMonsterHP;	

	/// <summary>
	/// Whole gauge objects per slot; only `HideMonsterHPForGiant` toggles the enemy ones.
	/// </summary>
	public GameObject[]					PlayerGage 			= new GameObject[BattleDefine.cMaxNumCharacters];
	public GameObject[]					EnemyGage 			= new GameObject[BattleDefine.cMaxNumMonsters];
		
	public HPUIMan[]					PlayerHpGage 		= new HPUIMan[BattleDefine.cMaxNumCharacters];
	public HPUIMan[]					MonsterHpGage 		= new HPUIMan[BattleDefine.cMaxNumMonsters];
	
	public UIBattleSkillEffectIconListMgr[]	PlayerBuffIcon = new UIBattleSkillEffectIconListMgr[BattleDefine.cMaxNumCharacters];
		
	public UIBattleSkillEffectIconListMgr[]	EnemyBuffIcon = new UIBattleSkillEffectIconListMgr[BattleDefine.cMaxNumMonsters];		
	#endregion
	
	
	#region DECLARE_METHOD
	/// <summary>
	/// Drops every inspector reference and then destroys this component.
	/// </summary>
	void OnDestroy()
	{
		goRootPlayerHP = null;
		goRootMonsterHP = null;
		for( int i = 0; i < BattleDefine.cMaxNumCharacters; i++)
		{
			PlayerGage[i] = null;
			EnemyGage[i] = null;
			PlayerHpGage[i] = null;
			MonsterHpGage[i] = null;
			PlayerBuffIcon[i] = null;
			EnemyBuffIcon[i] = null;
		}
		
		Destroy( this);
	}
	
	public void PlayerBuffInconUpdate(int slotindex)
	{
		PlayerBuffIcon[slotindex].UpdateSkillEffectIcons();
	}
	
	public void EnemyBuffInconUpdate(int slotindex)
	{
		EnemyBuffIcon[slotindex].UpdateSkillEffectIcons();
	}
	
	public void HideBuffIcon( bool IsPlayer, int slotindex)
	{
		if(IsPlayer)
			PlayerBuffIcon[slotindex].SetActiveUI(false);
		else 
			EnemyBuffIcon[slotindex].SetActiveUI(false);
	}
	
	/// <summary>
	/// Hides the buff icon UI first, then turns the buff object and HP gauge on or off together;
	/// the shield gauge is always switched off, so a reused slot starts without one.
	/// </summary>
	public void SetActivePlayerGage(int slotindex, bool bActive)
	{
		PlayerBuffIcon[slotindex].SetActiveUI( false);
		PlayerBuffIcon[slotindex].gameObject.SetActive( bActive);		
		PlayerHpGage[slotindex].gameObject.SetActive( bActive);
        PlayerHpGage[slotindex].ShieldHpGageEnabled(false);
	}
	
	public void SetActiveEnemyGage(int slotindex, bool bActive)
	{
		EnemyBuffIcon[slotindex].SetActiveUI( false);
		EnemyBuffIcon[slotindex].gameObject.SetActive( bActive);		
		MonsterHpGage[slotindex].gameObject.SetActive( bActive);
        MonsterHpGage[slotindex].ShieldHpGageEnabled(false);
	}
	
	/// <summary>
	/// Clears only the enemy slot's buff icons.
	/// </summary>
	public void DeathClear(int slotindex)
	{
		EnemyBuffIcon[slotindex].DeathClear();
	}

    /// <summary>
    /// Toggles the slot's whole enemy gauge object rather than the `HPUIMan` gauge used by
    /// `SetActiveEnemyGage`.
    /// </summary>
    public void HideMonsterHPForGiant(int slotindex, bool bActive )
    {
        EnemyGage[slotindex].SetActive(bActive);
    }
	#endregion
}
