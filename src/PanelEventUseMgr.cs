/*
 * Keeps up to four event banners cloned from goEventObj001. Init rebuilds them from a server event
 * list. UpdateEventBannerInfo later shows and refreshes only the banner whose sn matches the
 * noticed event and hides the rest.
 */
using System;
using UnityEngine;

public class PanelEventUseMgr : MonoBehaviour
{
	private GameObject[] _aGoEventObj = new GameObject[4];

	public GameObject goEventRoot;

	public GameObject goEventObj001;

	public void Init(dralelor.ResEventList res)
	{
		// A null response or event list leaves every banner and the root untouched.
		if (res != null && res.event_list != null)
		{
			goEventRoot.SetActive(true);
			for (int i = 0; i < 4; i++)
			{
				if (i < res.event_list.Count)
				{
					// A new clone is made for every listed event each time Init runs, and it
					// replaces the slot's old clone, which is destroyed. Only the banner of the
					// currently noticed event stays active.
					if (_aGoEventObj[i] != null)
					{
						Destroy(_aGoEventObj[i]);
					}
					GameObject gameObject = Util.AddPrefabsObject(goEventObj001, goEventObj001.transform.parent);
					gameObject.name = $"Event{i:D03}";
					_aGoEventObj[i] = gameObject;
					_aGoEventObj[i].GetComponent<UIEventUseBannerInfo>().Init(res.event_list[i]);
					if (res.event_list[i].sn == (long)P3GlobalDatas._currNoticeEvent)
					{
						_aGoEventObj[i].SetActive(true);
					}
					else
					{
						_aGoEventObj[i].SetActive(false);
					}
				}
				else if (_aGoEventObj[i] != null)
				{
					_aGoEventObj[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Slot i is paired with eventInfo[i] by position, so banners line up only if the manager's
	/// list keeps the order given to Init. Slots beyond the list, or slots never cloned, are hidden
	/// or skipped.
	/// </summary>
	public void UpdateEventBannerInfo()
	{
		global::System.Collections.Generic.List<dralelor.EventInfo> eventInfo = P3GameMgr.Instance.eventDungeonMgr.GetEventInfo();
		for (int i = 0; i < 4; i++)
		{
			if (i < eventInfo.Count)
			{
				if (_aGoEventObj[i] != null)
				{
					if (eventInfo[i].sn == (long)P3GlobalDatas._currNoticeEvent)
					{
						_aGoEventObj[i].SetActive(true);
						_aGoEventObj[i].GetComponent<UIEventUseBannerInfo>().UpdateBannerInfo();
					}
					else
					{
						_aGoEventObj[i].SetActive(false);
					}
				}
			}
			else if (_aGoEventObj[i] != null)
			{
				_aGoEventObj[i].SetActive(false);
			}
		}
	}
}
