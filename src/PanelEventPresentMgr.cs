/*
 * Drives the event NPC gift panel: the NPC's normal portrait and message, then a reaction portrait
 * and message, then a reward box. OnEnable claims the global panel slot and restarts the
 * normal-image coroutine. OnClicked_NpcPresent sends the reward request, the reward details come
 * in through SetRewardResult, and StartCoutineReactionLoadImage plays the reaction. When the
 * reaction text ends, Finished_ReactionText opens the shop message box with the stored reward, and
 * closing that box restores the normal portrait.
 */
using UnityEngine;
using System.Collections;
using dralelor;

public class PanelEventPresentMgr : MonoBehaviour {
	public UIEnterExitMgr	scriptEnterExitMgr;
	public GameObject aHelper;

	public UITexture 		spriteNpcNormal;
	public UITexture 		spriteNpcReaction;

	public GameObject 		goTextBox;
	
	public UILabel	labelName;
	public UILabel	labelText;

	public MyTypewriterEffect typewriterEffect;

	public UILabel			lableNpcPresent;
	
	GameObject	_targetObject;
	string 		_targetFunc;
	
	BoxCollider _boxCollider;
	
	public UIShopMessageMgr scriptShopMessageMgr;
	
	/// <summary>
	/// Reward details are held between SetRewardResult and the message box. They must be set before
	/// the reaction text finishes, or the box is shown with these defaults.
	/// </summary>
	ePostAddType rewardType = 0;
	int rewardIndex = 0;
	int rewardCount = 0;
	bool IsSendToPost = false;

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	
	void OnEnable()
	{
		if(P3GlobalDatas.scriptPanelEventPresentMgr != this)
		{
			P3GlobalDatas.scriptPanelEventPresentMgr = this;
		}
		
		StopCoroutine("CoEventPresentLoadImage");
		StartCoroutine("CoEventPresentLoadImage");
	}
	void OnDisable()
	{
		// The global slot is cleared only if it still points here, so a different panel that
		// registered since keeps its entry.
		if(P3GlobalDatas.scriptPanelEventPresentMgr == this)
		{
			P3GlobalDatas.scriptPanelEventPresentMgr = null;
		}
	}

	void Awake()
	{
		_boxCollider = (BoxCollider)collider;
		
		labelName.text = Util.NSL("도우미 민트", string.Empty	);
	}
	
	public void StartCoutineReactionLoadImage()
	{
		StartCoroutine("CoEventPresentReactionLoadImage");
	}
	IEnumerator CoEventPresentReactionLoadImage()
	{
		yield return new WaitForEndOfFrame();

		WWW wwwTexture = null;
		EventDungeonNpcInfo NpcInfo = P3GameMgr.Instance.eventDungeonMgr.GetEventNpcInfo();

		if(NpcInfo != null )
		{
			if(spriteNpcReaction != null)
			{
				string strImageName = Util.GetFileNameFromWebPath(NpcInfo.reaction_image);
				
				// Downloads only when the file name differs and is non-empty, then names the
				// texture so the same image is not fetched a second time.
				if(spriteNpcReaction.mainTexture.name != strImageName && strImageName.Length > 0)
				{
					wwwTexture = new WWW(NpcInfo.reaction_image);
					yield return wwwTexture;

					spriteNpcReaction.mainTexture = wwwTexture.texture;
					spriteNpcReaction.mainTexture.name = strImageName;
				}
			}
			
			spriteNpcNormal.enabled = false;
			spriteNpcReaction.enabled = true;
			
			// Passing this object and a method name makes the typewriter call
			// Finished_ReactionText at the end of the text, which is what opens the reward box.
			typewriterEffect.SetText(NpcInfo.message, this.gameObject, "Finished_ReactionText", 10.0f);
			typewriterEffect.typeSoundOn = true;
		}
	}
	
	public void Finished_ReactionText()
	{
		ShowMessageBox_EventPresent();
	}
	
	IEnumerator CoEventPresentLoadImage()
	{
		// The serial reset and the switch to the normal portrait happen before the frame wait, so
		// a re-enabled panel does not start on the reaction image.
		P3GameMgr.Instance.eventDungeonMgr.curEventNpcSN = 0;
		
		spriteNpcNormal.enabled = true;
		spriteNpcReaction.enabled = false;

		yield return new WaitForEndOfFrame();

		WWW wwwTexture = null;
		EventDungeonNpcInfo NpcInfo = P3GameMgr.Instance.eventDungeonMgr.GetEventNpcInfoForNpcPresent();
				
		if(NpcInfo != null )
		{
			if(spriteNpcNormal != null)
			{
				string strImageName = Util.GetFileNameFromWebPath(NpcInfo.npc_image);
				
				if(spriteNpcNormal.mainTexture.name != strImageName && strImageName.Length > 0)
				{
					wwwTexture = new WWW(NpcInfo.npc_image);
					yield return wwwTexture;

					spriteNpcNormal.mainTexture = wwwTexture.texture;
					spriteNpcNormal.mainTexture.name = strImageName;
				}
			}

			typewriterEffect.SetText(NpcInfo.message, 10.0f);
			typewriterEffect.typeSoundOn = true;
		}
	}
	
	public void OnClicked_Close()
	{
		scriptShopMessageMgr.DisableBuyOkCancelButton();
		ShopMessageClose();
		
		spriteNpcNormal.enabled = true;
		spriteNpcReaction.enabled = false;
		
		// Clears the NPC serial to 0, the same reset done when the panel is enabled.
		P3GameMgr.Instance.eventDungeonMgr.curEventNpcSN = 0;
	}
	
	public void ShopMessageClose()
	{
		scriptShopMessageMgr.Close();
	}

	public void SetRewardResult(ePostAddType _rewardType, int _rewardIndex, int _rewardCount, bool _IsSendToPost)
	{
		rewardType = _rewardType;
		rewardIndex = _rewardIndex;
		rewardCount = _rewardCount;
		IsSendToPost = _IsSendToPost;
	}
	
	void ShowMessageBox_EventPresent()
	{
		scriptShopMessageMgr.ShowForEventPresent(rewardType, rewardIndex, rewardCount, new EventDelegate(this, "OnClicked_Close"), IsSendToPost);
	}

	public void OnClicked_NpcPresent()
	{
		// Requests the NPC reward with a serial of 0; the shop panel sends the same request with
		// the serial of a chosen item.
		P3NetworkMgr.Instance.controller.ReqEventDungeonNpcReward(0);
	}

	public void MessageFinish()
	{
		// A tap during typing finishes the text at once; a tap after the text has ended does
		// nothing here.
		if(!typewriterEffect.isTextEnd)
		{
			typewriterEffect.SetTextEnd();
		}
	}

	public void Init()
	{
		this.scriptEnterExitMgr.ClearMoveObjects();
		
		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{
			// The second argument is false only when returning from this same mode.
			scriptEnterExitMgr.OnEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.EventNpcPresent) ? false : true, null, null);
		}
	}
	
	public void Close()
	{
		if(this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(false);
		}
	}
	
	public void OverSystemMsg()
	{
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -1050.0f);
	}
	
	void FinishDialogue()
	{
		if(_targetObject != null)
		{
			_targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
		}

		_targetObject 	= null;
	}
}
