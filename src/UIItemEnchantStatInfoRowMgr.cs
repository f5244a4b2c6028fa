/*
 * Shows one enchant-level row with a name label and an optional stat icon and bonus. Init fills
 * the row for a non-zero level, shows or hides the stat part through UpdateStat, and can spawn a
 * pop effect. Level 0 or Clear blanks the name and hides the stat.
 */
using UnityEngine;

public class UIItemEnchantStatInfoRowMgr : MonoBehaviour {

	public UILabel labelName;
	public GameObject goStat;
	public UISprite spriteStatIcon;
	public UILabel labelStat;
	
	public void Clear()
	{
		this.Reset();
	}
	void Reset()
	{
		this.labelName.text = string.Empty;
		
		if(this.goStat.activeSelf)
		{
			this.goStat.SetActive(false);
		}
	}
	
	public void Init(int iEnchantLevel, eCombatStatType combatStatType, int iCombatStatValue, bool bShowNewEffect = false)
	{
		// Level 0 blanks the row, and the stat arguments are ignored.
		if(iEnchantLevel == 0)
		{
			this.Reset();
			return;
		}
		
		this.labelName.text = string.Format(Util.NSL("강화 {0}"), iEnchantLevel);

		this.UpdateStat(combatStatType, iCombatStatValue);
		
		if(bShowNewEffect)
		{
			var inst = MemoryPool.instance.AddObject("fx_new/ui_stat_pop", this.transform);
			// The effect takes the stat widget's local x and y, and its own z reduced by 200.
			inst.transform.localPosition = new Vector3(this.goStat.transform.localPosition.x, this.goStat.transform.localPosition.y, inst.transform.localPosition.z - 200);
		}
	}
	public void UpdateStat(eCombatStatType combatStatType, int iCombatStatValue)
	{
		// eCombatStatType.None hides the stat part. Any other type shows its icon and the value
		// with a "+" prefix, so 15 shows as "+15".
		if(combatStatType == eCombatStatType.None)
		{
            if (this.goStat.activeSelf)
            {
                this.goStat.SetActive(false);
            }
        }
		else
		{
			if(!this.goStat.activeSelf)
            {
                this.goStat.SetActive(true);
            }
			
	        this.spriteStatIcon.spriteName = P3String.GetCombatStatIconFileName(combatStatType, false, false);
	        this.labelStat.text = string.Format("+{0}", iCombatStatValue);
		}
	}
}
