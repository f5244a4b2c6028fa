/*
 * Keeps an array of button groups and shows only the one whose index equals the current main mode.
 * Instance looks up the scene object lazily and caches it. Awake zeroes the x and y position and
 * selects the Room mode. SetCustomButton reuses slot 0 as a configurable button, and OnClicked_FPS
 * cycles the target frame rate.
 */
using UnityEngine;

public class UITempButtonMgr : MonoBehaviour 
{
	private static UITempButtonMgr instance = null;

	public static UITempButtonMgr Instance
	{
		get
		{
			if (instance == null)
			{
				// The search runs on first access, or again once the cached object is destroyed,
				// since Unity's == treats destroyed objects as null.
				instance = FindObjectOfType(typeof(UITempButtonMgr)) as UITempButtonMgr;
				
				if (instance == null)
				{
					// When the object is not found, Instance returns null, so callers must check
					// the result.
					Debug.Log(@"@@@ need RoomCharacterMenuMgr in Scene");
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// The size matches the loop bound in Init; a shorter array assigned in the inspector is
	/// skipped there rather than indexed.
	/// </summary>
	public GameObject[] aButtonGroup = new GameObject[41];
	
	private int			iFPSIndex = 0;

	void Awake()
	{
		this.transform.localPosition = new Vector3(0f, 0f, this.transform.localPosition.z);
		
		this.Init(eMainMode.Room);
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	public void Init(eMainMode mainMode)
	{
		// Only the group at index (int)mainMode is activated and every other non-null group is
		// deactivated; the activeSelf checks skip redundant SetActive calls.
		for (int i = 0; i < 41; i++)
		{
			if(i >= aButtonGroup.Length)
				continue;
			
			if(i == (int)mainMode)
			{
				if(aButtonGroup[i] != null)
				{
					if(!aButtonGroup[i].activeSelf)
						aButtonGroup[i].SetActive(true);
				}
			}
			else
			{
				if(aButtonGroup[i] != null)
				{
					if(aButtonGroup[i].activeSelf)
						aButtonGroup[i].SetActive(false);
				}

			}
			
		}
		
		
	}



	public void SetCustomButton(string text, GameObject targetObject, string targetFunc)
	{
		// Slot 0 is also toggled by Init, so a later Init call can hide or show this custom
		// button.
		GameObject go = aButtonGroup[0];
		
		if(targetObject == null)
		{
			if(go.activeSelf)
				go.SetActive(false);
			
			return ;
		}
		
		if(!go.activeSelf)
			go.SetActive(true);
		
		// This expects the group to have a UILabel and a UIButtonMessage child.
		go.GetComponentInChildren<UILabel>().text = text;
		go.GetComponentInChildren<UIButtonMessage>().target = targetObject;
		go.GetComponentInChildren<UIButtonMessage>().functionName = targetFunc;
		
	}
	
	
	void OnClicked_FPS(GameObject sender)
	{
		UILabel label = sender.GetComponentInChildren<UILabel>();
		
		// Applies the rate for the current index, then advances. Successive clicks give 60, then
		// 30, then -1 (the platform default), then wrap back to 60. The label shows the rate just
		// set.
		switch(iFPSIndex)
		{
			case 0:
				Application.targetFrameRate = 60;
				break;
			case 1:
				Application.targetFrameRate = 30;
				break;
			case 2:
				Application.targetFrameRate = -1;
				break;
		}		
		
		this.iFPSIndex += 1;
		if(this.iFPSIndex > 2)
			this.iFPSIndex = 0;

		
		if(label != null)
			label.text = string.Format("FPS:{0}", Application.targetFrameRate);
	}
	

}
