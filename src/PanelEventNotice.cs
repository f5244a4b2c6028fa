/*
 * Shows an event notice image together with a toggle that hides the notice for a day. Awake copies
 * the flag from P3GameMgr into the toggle, and OnClicked_Toggle writes it back there and saves it
 * to PlayerPrefs as 1 or 0. InitData only stores the notice so that CoroutineNotice can load it
 * later; Init does both steps at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dralelor;

public class PanelEventNotice : MonoBehaviour {

	public UIToggle 	toggleHide;
	public UITexture	textureNotice;
	
	EventNoticeInfo		_EventNoticeInfo = null;
	
	public GameObject goButton;
	
	public bool bImageLoaded = true;

	void Awake()
	{
		toggleHide.value = P3GameMgr.Instance.bEventNoticeOneDay;
		
		goButton.SetActive(false);
	}
	
	public void InitData(EventNoticeInfo noticeInfo) {
		_EventNoticeInfo = noticeInfo;
	}
	
	public void CoroutineNotice() {
		StartCoroutine("CoLoadNotice");
	}
	public void Init(EventNoticeInfo noticeInfo)
	{
		_EventNoticeInfo = noticeInfo;
		StartCoroutine("CoLoadNotice");
	}

	public void OnClicked_Toggle()
	{		
		if(toggleHide.value)
		{
			P3GameMgr.Instance.bEventNoticeOneDay = toggleHide.value;
			PlayerPrefs.SetInt("EventNoticeOneDay", 1);
		}
		else
		{
			P3GameMgr.Instance.bEventNoticeOneDay = toggleHide.value;
			PlayerPrefs.SetInt("EventNoticeOneDay", 0);
		}
		
		PlayerPrefs.Save();
	}
	
	IEnumerator CoLoadNotice()
	{
		yield return new WaitForEndOfFrame();

		string strImageName = string.Empty;
		WWW wwwTexture = null;

		if(textureNotice != null)
		{
			strImageName = Util.GetFileNameFromWebPath(_EventNoticeInfo.title_image);
			
			// The download is skipped when the texture already carries this file name or the URL
			// yields no name. Naming the downloaded texture afterwards is what lets a repeat call
			// for the same image skip the download.
			if(textureNotice.mainTexture.name != strImageName && strImageName.Length > 0)
			{
				wwwTexture = new WWW(_EventNoticeInfo.title_image);
				yield return wwwTexture;
				
				textureNotice.mainTexture = wwwTexture.texture;
				textureNotice.mainTexture.name = strImageName;
			}
		}
	}
}
