using UnityEngine;
using dralelor;

/// <summary>
/// The quick-battle (simulation) result of the tower: a cleared floor shows the reward screen, a
/// failed one the defeat screen; closing either hides the panel.
/// </summary>
public class UIBattleSimulationMgr : MonoBehaviour
{
	public UIBattleSimulationResultMgr scriptUIBattleSimulationResultMgr;

	public void Init(ResSimulation res)
	{
		GainItems gainItems = new GainItems();

		if (res.is_succ)
		{
			scriptUIBattleSimulationResultMgr.InitForReward((eTowerType)res.type, res.floor, gainItems, gameObject, "OnClicked_RewardClose");
		}
		else
		{
			scriptUIBattleSimulationResultMgr.InitForDefeat((eTowerType)res.type, res.floor, gainItems, gameObject, "OnClicked_RewardClose");
		}
	}

	void OnClicked_RewardClose()
	{
		gameObject.SetActive(false);
	}
}
