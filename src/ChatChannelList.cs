/*
 * Shows a scrollable list of channel names in a grid. ShowChannelList activates the object,
 * optionally stores a new list, then calls InitItem. InitItem reuses existing grid children and
 * creates more from the item template when the list is longer, writing one name per label.
 * OnChannel then tints the label that matches a channel and resets the other labels to white.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatChannelList : MonoBehaviour {

	public GameObject item;
	public List<string> channels;
	public UIGrid grid;
	public UIScrollBar scroll;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Keeps the caller's list object rather than a copy, so later changes the caller makes to that
	/// list appear on the next InitItem.
	/// </summary>
	void UpdateChannelList(ref List<string> channel_list)
	{
		channels = channel_list;
	}

	// 선택된 채널과 일치되는 아이템의 라벨 색상 변경
	public void OnChannel (string channel) {

		List<Transform> ary = grid.GetChildList();
		for( int ii = 0 ; ii < ary.Count; ++ii )
		{
			if( ary[ii] != null && ary[ii].gameObject.activeSelf == true )
			{
				UILabel text = ary[ii].GetComponentInChildren<UILabel>();		
				
				// The match is on exact label text, so only a label whose text equals the channel
				// string is highlighted.
				if(text.text == channel )
				{
					text.color = new Color32( 255 , 128, 128 , 255 );
				}
				else
				{
					text.color = Color.white;
				}
			}
		}
	}

	// 캐시된 오브젝트를 갯수만큼 활성화
	void InitItem()
	{
		List<Transform> ary = grid.GetChildList();
		GameObject obj = null;
		for( int ii = 0 ; ii < ary.Count; ++ii )
		{
			obj = ary[ii].gameObject;
			obj.SetActive(false);
		}

		// With three existing children and five channels, indices 0 to 2 reuse children and 3 to 4
		// are instantiated. Children beyond the list count stay hidden by the first loop.
		for( int ii = 0 ; ii < channels.Count; ++ii )
		{
			if( ary.Count <= ii )
			{
				obj = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;		
				obj.transform.localScale = Vector3.one;
			}
			else
			{
				obj = ary[ii].gameObject;
				obj.SetActive(true);
			}

			UILabel text = obj.GetComponentInChildren<UILabel>();
			if( text != null)
				text.text = channels[ii];
			Debug.Log("InitItem");
		}
		grid.Reposition();

		scroll.value = 0;
	}
		
	void Scroll()
	{		
		scroll.value = 0;
	}

	public void ShowChannelList(bool is_val, List<string> channel_list = null)
	{
		// Passing a null list keeps the previously stored channels and rebuilds the items from
		// them.
		if(is_val == true)
		{
			gameObject.SetActive(is_val);

			if(channel_list != null)
				UpdateChannelList(ref channel_list);
			InitItem();						
		}
		else
			gameObject.SetActive(is_val);
	}
}
