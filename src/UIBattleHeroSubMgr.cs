/*
 * Exposes one public skill button manager field and has no behaviour.
 */
using UnityEngine;

public class UIBattleHeroSubMgr : MonoBehaviour 
{
	public UIBattleSkillButtonMgr scriptSkillButtonMgr_1;
}
