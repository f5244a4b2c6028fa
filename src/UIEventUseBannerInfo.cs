using UnityEngine;
using dralelor;

/// <summary>
/// The banner of the noticed event in the event use panel: its title and the battles it allows.
/// </summary>
public class UIEventUseBannerInfo : MonoBehaviour
{
	public UILabel labelTitle;
	public UILabel labelBattleCount;

	private EventInfo _eventInfo;

	public void Init(EventInfo eventInfo)
	{
		_eventInfo = eventInfo;
		UpdateBannerInfo();
	}

	public void UpdateBannerInfo()
	{
		labelTitle.text = _eventInfo.title;
		labelBattleCount.text = _eventInfo.custom_event_battle_count.ToString();
	}
}
