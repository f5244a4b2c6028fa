/*
 * Shows the result of an item summon: an item icon spins in after summon particles, followed by a
 * system-message panel with the item's name, comment and a confirm button. Awake fills the icon
 * and the message panel from the prefab pool or a prefab when they are not assigned, and hides the
 * icon's background and grade sprites. Init stores the item, resets, fills the content and starts
 * the reveal coroutine. Both the panel's green button and the registered back message lead to
 * OnClicked_ItemConfirm. It works only after the reveal, shrinks the panel and deactivates the
 * object.
 */
using UnityEngine;
using System.Collections;

public class MainSceneItemSummonMgr : MonoBehaviour
{
	public GameObject goItemPosition;
	public UIItemIconMgr scriptItemIconMgr;

	public ParticleSystem psSummon;
	public ParticleSystem psSummon2;

	public GameObject goSMRefRoot;
	public UISprite[] aSpriteGrade = new UISprite[7];
	public GameObject goGradeRoot;

	public SystemMsgRef smref;

	P3Item _summonedItem;
	bool _bSummonAniFinished;

	void Awake()
	{
		Reset();

		// Creates the icon under goItemPosition only when none was assigned in the scene.
		if (scriptItemIconMgr == null)
		{
			GameObject goTemp = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goItemPosition.transform);
			scriptItemIconMgr = goTemp.GetComponent<UIItemIconMgr>();
		}
		scriptItemIconMgr.spriteBG.enabled = false;
		scriptItemIconMgr.spriteItemGrade.enabled = false;

		// The message panel is created under goSMRefRoot, which is the object scaled in and out.
		if (smref == null)
		{
			GameObject goTemp2 = Util.AddPrefabsObject("System/prefSystemMessage", goSMRefRoot.transform);
			smref = goTemp2.GetComponent<SystemMsgRef>();
		}
	}

	void Reset()
	{
		if (psSummon.gameObject.activeSelf == true)
			psSummon.gameObject.SetActive(false);
		if (psSummon2.gameObject.activeSelf == true)
			psSummon2.gameObject.SetActive(false);
		_bSummonAniFinished = false;
	}

	public void Init(P3Item summonedItem)
	{
		_summonedItem = summonedItem;
		Reset();
		UpdateContents();
		StartCoroutine("Co_ItemSummonStart");
	}

	void UpdateContents()
	{
		scriptItemIconMgr.Init(eEquipSlotType._None, _summonedItem, null);
		scriptItemIconMgr.spriteBG.enabled = false;
		scriptItemIconMgr.transform.localPosition = Vector3.zero;
		scriptItemIconMgr.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		scriptItemIconMgr.spriteItemGrade.enabled = false;
		int iGrade = (int)_summonedItem.tiItem.grade;
		// The bound comes from the array length, so the default seven entries give stars 1 to 6;
		// the row offset is the same -22 per extra star.
		for (int i = 1; i < aSpriteGrade.Length; ++i)
			aSpriteGrade[i].gameObject.SetActive(i <= iGrade ? true : false);
		goGradeRoot.transform.localPosition = new Vector3(0f - 22f * (iGrade - 1), goGradeRoot.transform.localPosition.y, 0f);
		goSMRefRoot.transform.localScale = Vector3.zero;
		
		string strEquipmentWord = Util.NSL("장비");
		string strLimitTimeWarning = string.Empty;
		
		P3Item iRef = _summonedItem;
		eShopMode shopMode = eShopMode._None;
		GameObject goRefObject = gameObject;
		// Green maps to this object's confirm handler, and red is null so that button has no
		// callback.
		string callbackGreen = "OnClicked_ItemConfirm";
		string callbackRed = null;
		
		((UILabel)smref.labelTitle).GetComponent<UILabel>().text = string.Format("{0} {1}", Util.GetItemFullName(iRef), strEquipmentWord);
		((UILabel)smref.labelMessage_Full).gameObject.SetActive(false);
		((UILabel)smref.labelMessage_Right).GetComponent<UILabel>().text = string.Format("{0}\n\n{1}", 
			Util.GetItemComment(iRef), strLimitTimeWarning);
		
		// Appends newlines until the label is at least 196 high, giving the message area a fixed
		// minimum height whatever the comment length.
		while (((UILabel)smref.labelMessage_Right).height < 196)
			smref.labelMessage_Right.text += "\n";
		
		smref.groupItem.SetActive(true);
		smref.groupItem.GetComponent<SystemMsgItemMgr>().Init(shopMode, iRef);
		smref.groupItemStack.SetActive(false);
		smref.groupButtons.SetActive(true);
		smref.groupButtons.GetComponent<SystemMsgButtonMgr>().Init(goRefObject, callbackGreen, callbackRed, iRef);
		smref.goNofi.SetActive(false);
	}

	/// <summary>
	/// Timeline: 0.1s wait, then the particles; 3.8s later the icon spins 2160 degrees over 1.5s
	/// while a 0 to 1 value goes to UpdateHeroAlpha; 0.1s on, the second particles and the 0.25s
	/// panel scale-in; then the finished flag.
	/// </summary>
	IEnumerator Co_ItemSummonStart()
	{
		yield return new WaitForSeconds(0.1f);
		if (psSummon.gameObject.activeSelf == false)
			psSummon.gameObject.SetActive(true);

		psSummon.Simulate(0.0f, true);
		psSummon.Play(true);
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(2.8f);
		
		float fTime = 1.5f;
		
		scriptItemIconMgr.transform.localScale = Vector3.one;
		LeanTween.rotateAround(scriptItemIconMgr.gameObject,
		                       Vector3.up, 720.0f * fTime * 2.0f, fTime)
			.setEase(LeanTweenType.easeOutExpo);
		
		iTween.ValueTo(scriptItemIconMgr.gameObject, iTween.Hash("from", 0, "to", 1, "time", fTime * 0.8f,
		                                         "onupdatetarget", gameObject, "onupdate", "UpdateHeroAlpha"));
		yield return new WaitForSeconds(0.1f);
		if (psSummon2.gameObject.activeSelf == false)
			psSummon2.gameObject.SetActive(true);
		iTween.ScaleTo(goSMRefRoot, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true,
		                                        "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.25f);
		
		_bSummonAniFinished = true;
		
		UIMainSceneBackMessageRegister.Set(gameObject, "OnClicked_ItemConfirm");
	}

	/// <summary>
	/// Ignored until the reveal coroutine has set the flag.
	/// </summary>
	void OnClicked_ItemConfirm()
	{
		if (_bSummonAniFinished == false)
			return;
		smref.transform.localScale = Vector3.one;
		iTween.ScaleTo(goSMRefRoot, 
		               iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack,
		"oncomplete", "ItemConfirmComplete", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Only the item reference is dropped; the icon and panel stay in place for the next Init.
	/// </summary>
	void ItemConfirmComplete()
	{
		_summonedItem = null;
		gameObject.SetActive(false);
	}
}
