/*
 * Shows the PvP opponent's team summary: it sums attack, defense and HP over every hero in the pvp
 * manager's versus list and writes the totals and the opponent's nickname into four labels.
 */
using UnityEngine;

public class PanelUIBattlePvPMgr : MonoBehaviour
{
	public UILabel	TeamATTLabel;

	public UILabel	TeamDEFLabel;

	public UILabel	TeamHPLabel;

	public UILabel	TeamNameLabel;

	private void Start()
	{
	}

	public void UpdatePvPEnemyInfo()
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listVSHeros.Count; i++)
		{
			dralelor.PvPMatchingSimple pvPMatchingSimple = P3GameMgr.Instance.pvpMgr.listVSHeros[i];
			num += pvPMatchingSimple.att;
			num2 += pvPMatchingSimple.def;
			num3 += pvPMatchingSimple.hp;
		}
		TeamNameLabel.text = P3GameMgr.Instance.pvpMgr.strVSNickNameAtLastPVP;
		TeamATTLabel.text = num.ToString();
		TeamDEFLabel.text = num2.ToString();
		TeamHPLabel.text = num3.ToString();
	}

	private void Awake()
	{
		// Awake runs before Start, so the labels are filled before the panel first draws.
		UpdatePvPEnemyInfo();
	}
}
