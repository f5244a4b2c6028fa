using UnityEngine;

/// <summary>
/// The battle's call-a-friend button: shown while a friend can be called (Enable), hidden once
/// called or not callable (Unable); a click calls the friend in (NewBattleManager.UseFriend).
/// </summary>
public class UIAssistMgr : MonoBehaviour
{
	bool is_enable = false;

	public bool IsEnable
	{
		get { return is_enable; }
	}

	public void Enable()
	{
		is_enable = true;
		gameObject.SetActive(true);
	}

	public void Unable()
	{
		is_enable = false;
	}

	// The help button's target function (PanelUIBattleBottomMgr.ShowHelpButton).
	public void ClickHelpButton()
	{
		if (is_enable)
			NewBattleManager.Instance.UseFriend();
	}
}
