using UnityEngine;
using dralelor;

/// <summary>
/// One event banner of the event panel: the event's title; the panel shows it when the banner is
/// centred.
/// </summary>
public class UIEventBannerInfo : MonoBehaviour
{
	public UILabel labelTitle;

	private EventInfo _eventInfo;

	public void Init(EventInfo eventInfo)
	{
		_eventInfo = eventInfo;
		labelTitle.text = eventInfo.title;
	}

	public string GetTitleName()
	{
		return (_eventInfo != null) ? _eventInfo.title : string.Empty;
	}
}
