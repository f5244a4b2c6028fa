/*
 * Inspector references to the player and monster buff roots and to per-slot skill-effect icon
 * managers, with arrays sized by BattleDefine's character and monster maximums; it has no methods.
 */
using UnityEngine;

public class UIBattleBuffObjs : MonoBehaviour
{
	#region DECLARE_VARIABLE	
	public GameObject					goRootPlayerBuffObj;
	public GameObject					goRootMonsterBuffObj;
	
	public UIBattleSkillEffectIconListMgr[]	PlayerSkillEffectIconListMgr = new UIBattleSkillEffectIconListMgr[BattleDefine.cMaxNumCharacters];
		
	public UIBattleSkillEffectIconListMgr[]	MonsterSkillEffectIconListMgr = new UIBattleSkillEffectIconListMgr[BattleDefine.cMaxNumMonsters];		
	#endregion
	
	
	#region DECLARE_METHOD	
	#endregion
}
