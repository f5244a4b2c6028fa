/*
 * Shows one effect icon with its remaining turn count, and hides both when the type is _None or
 * the count is 0. The switch turns the effect type into a number that becomes the sprite name's
 * suffix; types it doesn't list keep the value 1. The list managers call Init for each slot
 * whenever effects change.
 */
using UnityEngine;

// 타겟 위에 올라가는 스킬효과 아이콘 관리.
public class UIBattleSkillEffectIconMgr : MonoBehaviour 
{	
	public UISprite  spriteSkillEffectIcon;
	public UILabel labelSkillEffectTurnCount;

	/// <summary>
	/// Toggles both sprite and label; a later Init with a real effect turns them on again.
	/// </summary>
	public void SetActiveUI( bool enabled )
	{
		spriteSkillEffectIcon.enabled = enabled;
		labelSkillEffectTurnCount.enabled = enabled;
	}

	/// <summary>
	/// Clears only the turn text and leaves visibility to SetActiveUI or Init.
	/// </summary>
	public void Reset()
	{
		labelSkillEffectTurnCount.text = string.Empty;
    }

	public void Init(eSkillEffectType skillEffectType, int iSkillEffectTurnCount)
	{
		if( spriteSkillEffectIcon == null )
        {
            // 실수로 게임 오브젝트 비활성화 시킨 경우가 있었음.
            Debug.Log( gameObject.name );
            Debug.Log( "spriteSkillEffectIcon null" );
        }

		// A turn count of 0 hides the icon even for a real effect type.
		if (skillEffectType == eSkillEffectType._None || iSkillEffectTurnCount == 0)
		{
			spriteSkillEffectIcon.enabled = false;
			labelSkillEffectTurnCount.enabled = false;
		}
		else
		{
			spriteSkillEffectIcon.enabled = true;
			labelSkillEffectTurnCount.enabled = true;

			int iTemp = 1;
			switch(skillEffectType)
			{
			case eSkillEffectType.DAMAGE:
				iTemp = 3;
				break;
			case eSkillEffectType.HP_RECOVER:
				iTemp = 4;
				break;
			case eSkillEffectType.ATT_UP:
				iTemp = 5;
				break;
			case eSkillEffectType.DEF_UP:
				iTemp = 7;
				break;
			case eSkillEffectType.CRI_UP:
				iTemp = 9;
				break;
			case eSkillEffectType.ACC_UP:
				iTemp = 11;
				break;
			case eSkillEffectType.EVADE_UP:
				iTemp = 13;
				break;
			case eSkillEffectType.ATT_SPEED_UP:
				iTemp = 15;
				break;
			case eSkillEffectType.ATT_DOWN:
				iTemp = 6;
				break;
			case eSkillEffectType.DEF_DOWN:
				iTemp = 8;;
				break;
			case eSkillEffectType.CRI_DOWN:
				iTemp = 10;
				break;
			case eSkillEffectType.ACC_DOWN:
				iTemp = 12;
				break;
			case eSkillEffectType.EVADE_DOWN:
				iTemp = 14;
				break;
			case eSkillEffectType.ATT_SPEED_DOWN:
				iTemp = 16;
				break;
			case eSkillEffectType.INVINCIBLE:
				iTemp = 17;
				break;
			case eSkillEffectType.VAMPIRE:
				iTemp = 18;
				break;
			case eSkillEffectType.SHIELD:
				iTemp = 19;
				break;
			case eSkillEffectType.DAMAGE_REFLECT:
				iTemp = 20;
				break;
			case eSkillEffectType.SLEEP:
				iTemp = 21;
				break;
			case eSkillEffectType.STURN:
				iTemp = 22;
				break;
			case eSkillEffectType.FREEZE:
				iTemp = 23;
				break;
			case eSkillEffectType.SILENCE:
				iTemp = 24;
				break;
			case eSkillEffectType.BLIND:
				iTemp = 25;
				break;				
			case eSkillEffectType.AGGRO:
				iTemp = 27;
				break;
			case eSkillEffectType.CLEANS:
				iTemp = 28;
				break;
			case eSkillEffectType.NULLIFY:
				iTemp = 29;
				break;
			case eSkillEffectType.VAMPIRE_INSTANCE:
				iTemp = 30;
				break;
			case eSkillEffectType.COOLTIME_FAST:
				iTemp = 31;
				break;
			case eSkillEffectType.COOLTIME_SLOW:
				iTemp = 32;
				break;
			case eSkillEffectType.ONE_TARGET:
				iTemp = 33;
				break;
			case eSkillEffectType.FORMATION_REVERSE:
				iTemp = 34;
				break;
			case eSkillEffectType.HIDE:
				iTemp = 35;
				break;
			case eSkillEffectType.IMMUNE:
				iTemp = 36;
				break;
			case eSkillEffectType.BADSKILL_COPY:
				iTemp = 37;
				break;
			default:
				break;
			}

			// D03 pads to three digits, so DAMAGE (3) gives Icon_MiniSkillEffectType_003 and
			// BADSKILL_COPY (37) gives Icon_MiniSkillEffectType_037.
			spriteSkillEffectIcon.spriteName = string.Format("Icon_MiniSkillEffectType_{0:D03}", iTemp);

			labelSkillEffectTurnCount.text = iSkillEffectTurnCount.ToString();
		}
	}
}
