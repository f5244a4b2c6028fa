/*
 * Plays the scripted conversation for one quest. Init collects that quest's rows from the
 * QuestDialogue table, creates one hidden character per distinct hero, and shows the first row.
 * Every later row is shown from OnClick, where a first click finishes the typing text and the next
 * click advances. A row with talkbox position 0 is shown in a system message window, while
 * positions 1 to 4 place the speaking hero in that slot with the others dimmed. When no rows
 * remain, or on skip, FinishDialogue destroys the created objects and sends the quest to the
 * caller's named method.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

/// <summary>
/// 퀘스트 다이얼로그.
/// </summary>
public class SystemQuestDialogueMgr : MonoBehaviour {

	#region Define

		private const int QUEST_DIALOGUE_HERO_MAX_COUNT = 4;
	
	#endregion // Define

	#region Inspector

		public GameObject goHidePosition;
		/// <summary>
		/// Indexed by talkbox position 1 to 4; index 0 is unused because position 0 means a system
		/// message.
		/// </summary>
		public GameObject[] aGoHeroPositions = new GameObject[QUEST_DIALOGUE_HERO_MAX_COUNT+1];
		public GameObject goSpriteArrow;
		public GameObject goTextBox;
		public UILabel labelName;
		public UILabel labelText;
		public MyTypewriterEffect typewriterEffect;
		public GameObject goSpriteStar;
		public UITexture textureBG;
		public GameObject goSystemMessageWindow;

	#endregion // Inspector

	#region Fields

		private P3Quest _quest;

		private GameObject _targetObject;
		private string _targetFunc;

		private List<P3TIQuestDialogue> _listQuestDialogue = new List<P3TIQuestDialogue>();
		/// <summary>
		/// One character per hero ID, created once in Init and reused in whichever slot that hero
		/// speaks from.
		/// </summary>
		private Dictionary<int, BoneAnimation> _dicBAs = new Dictionary<int, BoneAnimation>();
		private BoneAnimation[] _aBAHeros = new BoneAnimation[QUEST_DIALOGUE_HERO_MAX_COUNT+1];
		/// <summary>
		/// Hero ID currently shown in each slot, 0 when the slot is empty; kept in step with
		/// _aBAHeros.
		/// </summary>
		private int[] _aHeroIndexs = new int[QUEST_DIALOGUE_HERO_MAX_COUNT+1];
		/// <summary>
		/// Index 0 is played on every shown hero, and then the speaker gets the animation chosen by
		/// the row's hero_ani_index.
		/// </summary>
		private string[] aHeroAniNames = {"empty", "idle_01", "talk"};
		private int _iCurrBGIndex = 0;

	#endregion // Fields
	
	void Awake() {
		goTextBox.SetActive(false);
	}
	
	void Update() {
		// The star appears once the typewriter reports that the text has fully shown.
		if(goSpriteStar.activeSelf == false && typewriterEffect.isTextEnd == true) {
			if(goSpriteStar.activeSelf == false)
				goSpriteStar.SetActive(true);
		}
	}
	
	void OnDestroy()
	{
		textureBG = null;
	}
	
	void OnClick()
	{
		// A click while text is still typing only completes it; the next click advances.
		if(typewriterEffect.isTextEnd == false) {
			typewriterEffect.SetTextEnd();
			return;
		}
		
		if(_listQuestDialogue.Count > 0) {
			ShowNextDialogue();
		} else {
			FinishDialogue();
		}
	}
	
	void OnClicked_Skip() {
		FinishDialogue();
	}
	
	/// <summary>
	/// Empties the row queue and destroys the characters and the message window made for this
	/// dialogue.
	/// </summary>
	void Clear() {
		_listQuestDialogue.Clear();
		if(_dicBAs.Count > 0) {
			foreach(BoneAnimation ba in _dicBAs.Values) {
				Destroy(ba.gameObject);
			}
			_dicBAs.Clear();
		}
		if(goSystemMessageWindow != null) {
			Destroy(goSystemMessageWindow);
			goSystemMessageWindow = null;
		}
	}

	public void Init(P3Quest quest, GameObject targetObject, string targetFuncOk) {
		_quest = quest;
		_targetObject = targetObject;
		_targetFunc = targetFuncOk;
		
		Clear();

		// Table rows are read from index 1 to count inclusive.
		int count = P3TableMgr.Instance.GetCount(eTableType.QuestDialogue);
		for(int i=1; i<=count; i++) {
			P3TIQuestDialogue questDialogue = (P3TIQuestDialogue) P3TableMgr.Instance.GetData(eTableType.QuestDialogue, i);
			if(_quest.iQuestID == (int)questDialogue.id) {
				_listQuestDialogue.Add(questDialogue);
				if(questDialogue.hero_id > 0) {
					if(_dicBAs.ContainsKey(questDialogue.hero_id) == false) {
						P3Character hero = new P3Character();
						hero.SetNewInfo(questDialogue.hero_id, false);

						// Parented to goHidePosition until a row places it in a slot.
						GameObject goHeroCharacter = Util.AddCharacterObject(hero, goHidePosition.transform, false);
						BoneAnimation bcComp = goHeroCharacter.GetComponent<BoneAnimation>();
						bcComp.updateColors = true;
						_dicBAs.Add(questDialogue.hero_id, bcComp);
					}
				}
			} else {
				// Rows for one quest are taken to be contiguous, so the scan stops at the first
				// non-matching row after a match.
				if(_listQuestDialogue.Count > 0)
					break;
			}
		}
		
		// A quest with no rows finishes at once, so the caller still gets its callback.
		if(_listQuestDialogue.Count > 0) {
			ShowNextDialogue();
			PanelBorderMgr.Instance.BlockInput(false);
		} else {
			FinishDialogue();
		}
	}
	
	private void ChangeBG() {
	}

	private void ShowNextDialogue() {
		// Rows are consumed from the front, in table order.
		P3TIQuestDialogue questDialogue = _listQuestDialogue[0];
		_listQuestDialogue.RemoveAt(0);

		// A hero row that follows a system message hides the window but keeps it for reuse.
		if(goSystemMessageWindow != null && goSystemMessageWindow.activeSelf && questDialogue.talkbox_position != 0) {
			goSystemMessageWindow.SetActive(false);
		}
		
		if(goSpriteArrow.activeSelf == true) {
			goSpriteArrow.SetActive(false);
		}
		if(goSpriteStar.activeSelf == true) {
			goSpriteStar.SetActive(false);
		}
		if(questDialogue.talkbox_position != 0 && goTextBox.activeSelf == false) {
			goTextBox.SetActive(true);
		}

		if(questDialogue.bg_id != _iCurrBGIndex) {
			_iCurrBGIndex = questDialogue.bg_id;
			ChangeBG();
		}
		
		if(questDialogue.talkbox_position == 0) {
			if(goSystemMessageWindow == null) {
				GameObject _prefabgoSystemMessageWindow = Resources.Load("System/prefSystemMessage") as GameObject;
				goSystemMessageWindow = Util.AddPrefabsObject(_prefabgoSystemMessageWindow, gameObject.transform, _prefabgoSystemMessageWindow.transform.localPosition, _prefabgoSystemMessageWindow.transform.localScale);
				_prefabgoSystemMessageWindow = null;
			} else if(goSystemMessageWindow.activeSelf == false) {
				goSystemMessageWindow.SetActive(true);
			}
			
			SystemMsgRef smref = goSystemMessageWindow.GetComponent<SystemMsgRef>();
			smref.labelTitle.GetComponent<UILabel>().text = string.Empty;		// 타이틀도 삭제.
			smref.labelMessage_Right.gameObject.SetActive(false);
			smref.labelMessage_Full.text = questDialogue.talk.Replace("{0}", P3GameMgr.Instance.account.userNickName);
			smref.groupItem.SetActive(false);
			smref.groupItemStack.SetActive(false);
			smref.groupButtons.SetActive(false);
			smref.goNofi.SetActive(true);
			
			labelName.text = string.Empty;
			labelText.text = string.Empty;
			// Marks the text as ended so the next click advances instead of trying to finish
			// typing.
			typewriterEffect.isTextEnd = true;
		} else {
			int heroID = questDialogue.hero_id;
			int talkBoxPosition = questDialogue.talkbox_position;
			// A slot holding a different hero sends that hero back to the hide position. A row
			// with hero_id 0 therefore empties its slot.
			if(_aHeroIndexs[talkBoxPosition] > 0 && _aHeroIndexs[talkBoxPosition] != heroID) {
				_aBAHeros[talkBoxPosition].gameObject.transform.parent = goHidePosition.transform;
				_aBAHeros[talkBoxPosition].gameObject.transform.localPosition = Vector3.zero;
				_aBAHeros[talkBoxPosition] = null;
				_aHeroIndexs[talkBoxPosition] = 0;
			}
			
			if(_aHeroIndexs[talkBoxPosition] == 0 && heroID > 0) {
				// heroID is in _dicBAs here because Init preloaded every positive hero_id among
				// this quest's rows.
				_aBAHeros[talkBoxPosition] = (BoneAnimation) _dicBAs[heroID];
				_aBAHeros[talkBoxPosition].transform.parent = aGoHeroPositions[talkBoxPosition].transform;
				_aBAHeros[talkBoxPosition].transform.localPosition = Vector3.zero;
				_aBAHeros[talkBoxPosition].transform.localScale = Vector3.one;
				_aHeroIndexs[talkBoxPosition] = heroID;
			}
			
			for(int i=1; i<=QUEST_DIALOGUE_HERO_MAX_COUNT; i++) {
				if(_aBAHeros[i] != null) {
					// The speaker is drawn in white, moved forward to z -5 and scaled to 1.2; the
					// others are grayed and reset.
					if(i == talkBoxPosition) {
						_aBAHeros[i].SetMeshColor(Color.white);
						_aBAHeros[i].transform.localPosition = new Vector3(0, 0, -5);
						_aBAHeros[i].transform.localScale = new Vector3(1.2f, 1.2f, 1f);
					} else {
						_aBAHeros[i].SetMeshColor(Color.gray);
						_aBAHeros[i].transform.localPosition = Vector3.zero;
						_aBAHeros[i].transform.localScale = Vector3.one;
					}
					_aBAHeros[i].Play(aHeroAniNames[0]);
				}
			}
			
			if(goSpriteArrow.activeSelf == false) {
				goSpriteArrow.SetActive(true);
			}
			// The arrow follows the speaker's slot horizontally.
			goSpriteArrow.transform.localPosition = new Vector3(aGoHeroPositions[talkBoxPosition].transform.localPosition.x, goSpriteArrow.transform.localPosition.y, goSpriteArrow.transform.localPosition.z);
			
			if(_aBAHeros[talkBoxPosition] != null) {
				_aBAHeros[talkBoxPosition].Play(aHeroAniNames[questDialogue.hero_ani_index]);
			}
			// An empty line passes straight on through OnClick, so a row can only rearrange the
			// portraits.
			if(questDialogue.talk.Equals(string.Empty)) {
				OnClick();
			} else {
				P3TICharacter character = (P3TICharacter) P3TableMgr.Instance.GetData(eTableType.Character, heroID);
				labelName.text = character.NSL_name();
				// "{0}" in the talk text is replaced with the player's nickname.
				typewriterEffect.SetText(questDialogue.talk.Replace("{0}", P3GameMgr.Instance.account.userNickName), 10f);
			}
		}
	}
	
	private void FinishDialogue() {
		Clear();
		if(_targetObject != null) {
			// DontRequireReceiver means a target without that method does not raise an error.
			_targetObject.SendMessage(_targetFunc, _quest, SendMessageOptions.DontRequireReceiver);
		}
	}
}
