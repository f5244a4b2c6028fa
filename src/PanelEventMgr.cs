/*
 * Builds a swipeable row of event banners from a ResEventList and keeps a title label matched to
 * whichever banner is centered. Init clones the template banner once per event, gives each its
 * entry, lays out the grid and centers on the first banner. After that the grid's UICenterOnChild
 * calls OnChangeArea on every recenter. The prev and next handlers nudge the scroll view toward a
 * neighbouring banner, and GetEventSN reads serials back from the list Init stored.
 */
using UnityEngine;
using dralelor;

public class PanelEventMgr : MonoBehaviour {
		
	public GameObject 	goEventRoot;
	public UIScrollView	scriptScrollView;
	public UIGrid 		scriptGridEvent;
	public GameObject 	goEventObj001;
	public GameObject 	goEventInfo;
	public UILabel		lableEventName;
	ResEventList		_EventList = null;
	
	public GameObject 	goButtonNext;
	public GameObject	goButtonPrev;
	
	/// <summary>
	/// Four slots to start with; Init grows them to a longer event list.
	/// </summary>
	GameObject[] 		_aGoEventObj = new GameObject[4] {null, null, null, null};
	
	void Awake(){
		goButtonNext.SetActive(false);
		goButtonPrev.SetActive(false);
		scriptScrollView.enabled = false;

		// Hooked up here so every later recenter, including the CenterOn at the end of Init,
		// updates the title label.
		scriptGridEvent.gameObject.GetComponent<UICenterOnChild>().onCenter = OnChangeArea;
	}
	public long GetEventSN(int eventIndex)
    {
        // Init must have stored a list first. The method returns 0 for an empty list or a null
        // entry, and the index itself is not range-checked.
        if (_EventList.event_list.Count > 0 && _EventList.event_list[eventIndex] != null)
        {
            return _EventList.event_list[eventIndex].sn;
        }
		return 0;
	}
	public void Init(ResEventList res)
	{
		goEventRoot.SetActive(true);
		_EventList = res;
		
		if(_EventList != null && _EventList.event_list != null)
		{
			// The slot array only grows. For example, 6 events against 4 slots resizes it to 6,
			// while a shorter list leaves the slots past its count as they are.
			if(_aGoEventObj.Length < _EventList.event_list.Count)
				System.Array.Resize(ref _aGoEventObj, _EventList.event_list.Count);
			for(int i=0; i < _EventList.event_list.Count; i++)
			{
				if(_aGoEventObj[i] != null)
				{
					Destroy(_aGoEventObj[i]);
				}
				GameObject goNewObj = Util.AddPrefabsObject(goEventObj001, goEventObj001.transform.parent);
				goNewObj.name = string.Format("Event{0:D03}", i);
				_aGoEventObj[i] = goNewObj;
				_aGoEventObj[i].SetActive(true);
				_aGoEventObj[i].GetComponent<UIEventBannerInfo>().Init(_EventList.event_list[(int)i]);
			}
			
			if(_EventList.event_list.Count > 0)
			{
				goEventInfo.SetActive(true);
				// Prev and next only appear when there is somewhere to move, which means two or
				// more events.
				goButtonNext.SetActive(_EventList.event_list.Count > 1);
				goButtonPrev.SetActive(_EventList.event_list.Count > 1);
				scriptGridEvent.Reposition();
				scriptGridEvent.gameObject.GetComponent<UICenterOnChild>().CenterOn(_aGoEventObj[0].transform);
			}
		}
		else
		{
			goEventInfo.SetActive(false);
		}
	}
		
	void OnChangeArea(GameObject newCenterObject)
	{
		if(newCenterObject != null)
		{
			UIEventBannerInfo scriptEventInfo = newCenterObject.GetComponent<UIEventBannerInfo>();
			lableEventName.text = scriptEventInfo.GetTitleName();
		}
	}
		

	public void OnClicked_PrevArea()
	{
		if(scriptScrollView != null)
		{
			scriptScrollView.DisableSpring();
			// The shift is 0.8 of a cell, not a whole cell, and is followed by the drag-finished
			// callback as if the user had dragged. A positive x moves the content right, toward
			// the previous banner.
			scriptScrollView.MoveRelative(new Vector3(scriptGridEvent.cellWidth * 0.8f, 0.0f, 0.0f));
			scriptScrollView.onDragFinished();
		}
	}
	public void OnClicked_NextArea()
	{
		if(scriptScrollView != null)
		{
			scriptScrollView.DisableSpring();
			scriptScrollView.MoveRelative(new Vector3(scriptGridEvent.cellWidth * -0.8f, 0.0f, 0.0f));
			scriptScrollView.onDragFinished();
		}
	}
}
