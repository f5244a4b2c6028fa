/*
 * Drives one party slot's hero display in the room, PVP and reward screens. Init or InitForReward
 * takes a character, then gets its bone-animation object from P3AniObjectMgr or asks that manager
 * to load it. AddAniObject is given this GameObject and the name of the method to run when loading
 * finishes (InitB, InitC or OnLoadHeroComplete), so those methods check the slot's state again
 * before acting. Once the object is ready, they fill the name, level, element and grade widgets
 * and start an idle or result clip. The animation object is borrowed: AniObjectToMgr hands it back
 * on every Reset and on disable. Toggling formation writes the party's Formation entry, can send
 * it to the server, and tweens the hero between the front and back points while clicks are
 * blocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMainRoomHeroMgr : MonoBehaviour
{
	public int				iPartyMemberSlotIndex;
	public GameObject		goHeroPosition;
	public UISprite			spriteShadow;
	public GameObject 		goHeroInfoRoot;			// HeroPosition에 의해 영향을 받으면 안되기 때문에 따로 Root를 만들어 거기에 아래 오브젝트들을 넣어 놓음.
	public UISprite			spriteElement;
	public UISprite			spritePropensity;
	public UILabel			labelLv;
	public UILabel			labelName;
	public GameObject 		goGradeRoot;			// 해당 영웅의 현재 등급을 표시하기 위한 아이콘들의 Root. UIMainGradeObjs.prefab
	/// <summary>
	/// Seven entries are allocated, but UpdateGradeInfo only uses indices 1 to 6.
	/// </summary>
	public GameObject[]		aGoGrades = new GameObject[7];
	public GameObject		goFormationButton;
	public UISprite			spriteFormation;
	public UILabel			labelFormation;
	public ParticleSystem 	psSlotSelect;
	public UISprite			spriteLoading;
	public UIMainPartyListObjMgr aScriptUIMainPartyListObjMgr;
	
	/// <summary>
	/// Both scales flip X, so the hero faces the same mirrored way at the front and back points.
	/// </summary>
	private Vector3				_vecHeroPositionBackScale = new Vector3(-1.0f, 1.0f, 1.0f);
	private Vector3				_vecHeroPositionFrontScale = new Vector3(-1.0f, 1.0f, 1.0f);

	/// <summary>
	/// Null means an empty slot, and most update methods return early on it.
	/// </summary>
	P3Character		_character;
	SmoothMoves.BoneAnimation _baHero;
	BoxCollider		_boxCollider;
	/// <summary>
	/// Stops CheckAndLoadHero from queuing a second load for the same slot; Reset and
	/// AniObjectToMgr clear it.
	/// </summary>
	bool			_bStartBAHeroLoading = false;
	P3PartyMgr		_partyMgr;
	bool			_bShowHeroInfo = false;
	bool			_bFormation = false;
	/// <summary>
	/// True while the formation tween runs; OnClick, OnClicked_FromPartyList and
	/// OnClicked_Formation all ignore input until UpdateFormationEnd clears it.
	/// </summary>
	bool			_bMoving = false;
	bool			_bIgnoreClick = false;
	bool			_bPvpResult = false;
	bool			_bBattleSimulationResult = false;
	bool			_bBattleSimulatoinResultWin = false;

	Vector3 		_vecHeroPositionBack;
	Vector3 		_vecHeroPositionFront;

	void Awake ()
	{
		_boxCollider = (BoxCollider)collider;
		
		// Depth grows by 2 per slot from slot 1, so slot 1 keeps its z and slot 4 gets z + 6.
		_vecHeroPositionFront = new Vector3(goHeroPosition.transform.localPosition.x, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z + (2.0f * (iPartyMemberSlotIndex - 1)));
		// The back point is the front point raised 30 and pushed 10 deeper, e.g. front (0, 0, 6)
		// gives back (0, 30, 16).
		_vecHeroPositionBack = new Vector3(_vecHeroPositionFront.x, _vecHeroPositionFront.y + 30.0f, _vecHeroPositionFront.z + 10.0f);

		Reset();
	}

	public SmoothMoves.BoneAnimation GetBAHero()
	{
		return _baHero;
	}

	/// <summary>
	/// Unlike Reset, this drops the references without handing _baHero back to P3AniObjectMgr.
	/// </summary>
	public void ClearCharacterData()
	{
		_character = null;
		_baHero = null;
		_boxCollider = null;
	}

	/// <summary>
	/// Returns the animation object to the manager so the slot holds none while it is hidden.
	/// </summary>
	void OnDisable()
	{
		AniObjectToMgr();
	}

	public void SetPvpResult()
	{
		_bPvpResult = true;
	}

	public void SetIgnoreClick()
	{
		_bIgnoreClick = true;
	}

	/// <summary>
	/// In friend mode the click always opens friend hero detail. Otherwise the same main-scene
	/// message is sent either way, but the slot index is published only when the slot is empty or
	/// was set up to show hero info; in other cases only the character is set.
	/// </summary>
	void OnClick()
	{
		if (_bMoving)
			return;

		if(_bIgnoreClick)
			return;
			
		if (P3GlobalDatas.isFriendMode)
		{
			P3GlobalDatas.currSelectedCharacter = _character;
			P3GlobalDatas.currSelectedPartyMemberSlotIndex = iPartyMemberSlotIndex;
			
			if (P3GlobalDatas.scriptPanelFriendRoomMgr != null)
			{
				P3GlobalDatas.scriptPanelFriendRoomMgr.SendMessage("OnClicked_FriendHeroDetail", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			if (P3GlobalDatas.scriptMainSceneMgr != null && (_character == null || (_character != null && _bShowHeroInfo)))
			{
				P3GlobalDatas.currSelectedCharacter = _character;
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = iPartyMemberSlotIndex;
				P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_HeroIconFromPartyList", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				P3GlobalDatas.currSelectedCharacter = _character;
				
				if (P3GlobalDatas.scriptMainSceneMgr != null)
				{
					P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_HeroIconFromPartyList", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		P3SoundPlayer.Touch01();
	}

	void OnClicked_FromPartyList()
	{
		if (_bMoving)
			return;

		if(_bIgnoreClick)
			return;

		OnClick();
	}

	/// <summary>
	/// Maps the random value to a one-shot clip, plays it, then queues idle_01 so it starts only
	/// after that clip completes.
	/// </summary>
	void PlayRandomAnimation()
	{
		if (_baHero == null)
			return;

		int iRandom;
		iRandom = Util.GetRandom(2, 7);

		string strHeroAni = string.Empty;
		switch (iRandom)
		{
			case 2:
				strHeroAni = "idle_02";
				break;
			
			case 3:
				strHeroAni = "idle_03";
				break;

			case 4:
				strHeroAni = "idle_04";
				break;
				
			case 5:
				strHeroAni = "idle_05";
				break;
				
			case 6:
				strHeroAni = "idle_06";
				break;
				
			case 7:
				strHeroAni = "talk";
				break;
		}

		_baHero.Play(strHeroAni, PlayMode.StopAll);
		_baHero.PlayQueued("idle_01", QueueMode.CompleteOthers, PlayMode.StopAll);
	}

	/// <summary>
	/// Leaves _partyMgr and the label texts as they are; ResetObejct also clears the texts and
	/// hides the grade and element icons.
	/// </summary>
	void Reset()
	{
		if (goHeroInfoRoot.activeSelf)
		{
			goHeroInfoRoot.SetActive(false);
		}

		AniObjectToMgr();

		_character = null;
		
		_bStartBAHeroLoading = false;

		UpdateLoadingSprite(false);

		if (goFormationButton && goFormationButton.activeSelf)
		{
			goFormationButton.SetActive(false);
		}
	}

	public void ResetObejct()
	{
		Reset();

		if (labelName != null)
		{
			labelName.text = string.Empty;
		}

		if (labelLv != null)
		{
			labelLv.text = string.Empty;
		}

		spriteElement.enabled = false;
		
		if (goGradeRoot != null && goGradeRoot.activeSelf)
		{
			goGradeRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Only with the current-party-only loading option on. It requests a load once for a slot that
	/// has a character but no animation yet; OnLoadHeroComplete runs when loading finishes.
	/// </summary>
	public void CheckAndLoadHero()
	{
		if (P3Defines.System.USE_CURRENT_PARTY_ONLY_WHEN_HERO_LOADING == false)
			return;

		if (_partyMgr == null)
			return;

		if (_character == null)
			return;
			
		if (_baHero != null)
			return;
		
		if (_bStartBAHeroLoading)
			return;

		_bStartBAHeroLoading = true;
		
		P3AniObjectMgr.Instance.AddAniObject(_character, gameObject, "OnLoadHeroComplete", true, true);
		
		Debug.Log(string.Format("RoomHeroMgr.CheckAndLoadHero() Party:{0}, Slot:{1}, Name:{2}", _partyMgr.iPartyIndex, iPartyMemberSlotIndex, P3String.GetCharacterName(_character)));
	}
	
	/// <summary>
	/// The slot may have been emptied or already filled while loading, hence the checks. Setup then
	/// runs only in FriendRoom, in Room for a party other than 0, or in PVP for party 0.
	/// </summary>
	void OnLoadHeroComplete()
	{
		if (_partyMgr == null)
			return;

		if (_character == null)
			return;
			
		if (_baHero != null)
			return;

		if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.FriendRoom
			|| (_partyMgr.iPartyIndex != 0 && P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Room)
			|| (_partyMgr.iPartyIndex == 0 && P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.PVP))
		{
			InitB();
			ShowFXTeleportIn();
		}

		Debug.Log(string.Format("RoomHeroMgr.OnLoadHeroComplete() Party:{0}, Slot:{1}, Name:{2}", _partyMgr.iPartyIndex, iPartyMemberSlotIndex, P3String.GetCharacterName(_character)));
	}

	/// <summary>
	/// A repeat call with the same character only refreshes, without teleport FX. A null character
	/// plays teleport-out if the slot was filled, resets, keeps the party and shows the empty-slot
	/// effect. A new character resets, then loads with teleport-in.
	/// </summary>
	public void Init(P3PartyMgr partyMgr, int iPartySlotIndex, P3Character character, bool bShowHeroInfo = false)
	{
		iPartyMemberSlotIndex = iPartySlotIndex;

		if ((_character == character) && character != null)
		{
			ShowHeroAndInitB(false);
			return;
		}
		
		if (character == null)
		{
			if(_character != null)
				ShowFXTeleportOut();
			
			Reset();

			_partyMgr = partyMgr;

			UpdatePartySlotSelectEffects();

			UpdateLoadingSprite(false);
			
			return;
		}

		Reset();
		
		_character = character;
		_partyMgr = partyMgr;
		_bShowHeroInfo = bShowHeroInfo;

		if (goHeroInfoRoot.activeSelf == false)
		{
			goHeroInfoRoot.SetActive(true);
		}
		
		ShowHeroAndInitB(true);
	}

	/// <summary>
	/// The reward path sets neither iPartyMemberSlotIndex nor _bShowHeroInfo. It runs InitC at once
	/// if the manager already holds this character's object; otherwise it runs InitC when loading
	/// finishes.
	/// </summary>
	public void InitForReward(P3PartyMgr partyMgr, int iPartySlotIndex, P3Character character, bool bBattleSimulationResult = false, bool bBattleSimulatoinResultWin = false)
	{
		if (character == null)
		{
			if(_character != null)
				ShowFXTeleportOut();
			
			Reset();

			UpdatePartySlotSelectEffects();
			
			return;
		}

		Reset();
		
		_character = character;
		_partyMgr = partyMgr;
		_bBattleSimulationResult = bBattleSimulationResult;
		_bBattleSimulatoinResultWin = bBattleSimulatoinResultWin;

		if (goHeroInfoRoot.activeSelf == false)
		{
			goHeroInfoRoot.SetActive(true);
		}
		
		if(P3AniObjectMgr.Instance.ContainByTypeIndex(_character))
		{
			InitC();
		}
		else
		{
			P3AniObjectMgr.Instance.AddAniObject(_character, gameObject, "InitC", false, false);
		}
	}


	/// <summary>
	/// The hero is placed under goHeroPosition only when the manager already holds its object;
	/// otherwise the loading sprite stays up until a later call finds it.
	/// </summary>
	void Init_HeroBoneAnimation()
	{
		if (_baHero == null)
		{
			if (P3AniObjectMgr.Instance.ContainByTypeIndex(_character))
			{
				_baHero = ((GameObject)Util.AddCharacterObject(_character, goHeroPosition.transform)).GetComponent<SmoothMoves.BoneAnimation>();
				// Resetting the child scale leaves facing to goHeroPosition's mirrored scale
				// alone.
				_baHero.transform.localScale = Vector3.one;
				
				if (P3GlobalDatas.scriptPanelMainRoomMgr == null)
				{
					_baHero.gameObject.layer = 21;
				}

				UpdateLoadingSprite(false);
			}
			else
			{
				UpdateLoadingSprite(true);
			}
		}
		else
		{
			UpdateLoadingSprite(false);
		}
	}

	/// <summary>
	/// Label rule: Room, FriendRoom or a PVP battle scene shows level and enchant; any other case
	/// shows the full name. UpdateFormation(true) snaps to the saved formation point without a
	/// tween.
	/// </summary>
	void InitB()
	{
		Init_HeroBoneAnimation();
		
		UpdatePartySlotSelectEffects();
		
		UpdateHeroGrade();

		if (P3GlobalDatas.scriptMainSceneMgr != null)
		{
			if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Room
				|| P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.FriendRoom
				)
			{
				UpdateHeroLevelAndEnchantLevel();
			}
			else
			{
				if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
				{
					UpdateHeroLevelAndEnchantLevel();
				}
				else
				{
					UpdateHeroInfo();
				}
			}
		}
		else
		{
			if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
			{
				UpdateHeroLevelAndEnchantLevel();
			}
			else
			{
				UpdateHeroInfo();
			}
		}
		
		UpdateFormation(true);

		// Click-disabled slots are result displays: a PvP result plays the end-of-battle clip,
		// anything else plays battle idle, and normal slots play idle_01.
		if (_baHero != null)
		{
			if (_bIgnoreClick)
			{
				if (_bPvpResult)
				{
					StartCoroutine("StartBattleEndAnimation");
				}
				else
				{
					StartCoroutine("StartBattleIdleAnimation");
				}
			}
			else
			{
				StartCoroutine("StartIdleAnimation");
			}
		}
	}
	
	/// <summary>
	/// The reward screen's setup, with name and plain level. A battle simulation shows win or lose;
	/// otherwise the per-hero result clip plays.
	/// </summary>
	void InitC()
	{
		Init_HeroBoneAnimation();
		
		UpdatePartySlotSelectEffects();
		
		UpdateHeroGrade();

		UpdateHeroInfo2();
		
		if (_baHero != null)
		{
			if (_bBattleSimulationResult)
			{
				StartCoroutine("StartBattleSimulationResultAnimation");
			}
			else
			{
				StartCoroutine("StartBattleEndAnimation");
			}
		}
	}
	
	public void StartBattleIdleAnimationForPvP()
	{
		StartCoroutine("StartBattleIdleAnimation");
	}

	public void PlayHeroAni(string strAniName)
	{
		if (_baHero == null)
			return;

		_baHero[strAniName].wrapMode = WrapMode.Loop;
		_baHero.Play(strAniName, PlayMode.StopAll);
	}
	
	/// <summary>
	/// The flag is cleared after playing, so a later InitC without simulation data falls back to
	/// StartBattleEndAnimation.
	/// </summary>
	IEnumerator StartBattleSimulationResultAnimation()
	{
		yield return new WaitForEndOfFrame();
		
		if (_baHero)
		{
			if(_bBattleSimulatoinResultWin)
			{
				_baHero["win"].wrapMode = WrapMode.Loop;
				_baHero.Play("win", PlayMode.StopAll);
			}
			else
			{
				_baHero.Play("lose", PlayMode.StopAll);
			}
		}
		
		_bBattleSimulationResult = false;
	}

	/// <summary>
	/// Shows win or lose from the last PVP result, then after 5 seconds switches to battle_idle_01
	/// and clears _bPvpResult.
	/// </summary>
	IEnumerator StartBattleResultAnimation()
	{
		yield return new WaitForEndOfFrame();
		
		if (_baHero)
		{
			if(P3GameMgr.Instance.pvpMgr.isWinAtLastPVP)
			{
				_baHero["win"].wrapMode = WrapMode.Loop;
				_baHero.Play("win", PlayMode.StopAll);
			}
			else
			{
				_baHero.Play("lose", PlayMode.StopAll);
			}
		}

		yield return new WaitForSeconds(5);
		_baHero.Play("battle_idle_01", PlayMode.StopAll);

		_bPvpResult = false;
	}

	IEnumerator StartBattleIdleAnimation()
	{
		yield return new WaitForEndOfFrame();
		
		if (_baHero)
		{
			_baHero.Play("battle_idle_01", PlayMode.StopAll);
		}
	}
	
	IEnumerator StartIdleAnimation()
	{
		yield return new WaitForEndOfFrame();
		
		if (_baHero)
		{
			_baHero.Play("idle_01");
		}
	}

	/// <summary>
	/// Loops a win-style clip whose name comes from P3String.GetRandomWinAniName.
	/// </summary>
	IEnumerator StartRandomAnimation()
	{
		yield return new WaitForEndOfFrame();

		int random_value = Util.GetRandom(1, 100);
		string ani_name = P3String.GetRandomWinAniName();
		_baHero[ani_name].wrapMode = WrapMode.Loop;
		_baHero.Play(ani_name);
	}
	
	/// <summary>
	/// Priority: death gives idle_05, no skill used gives idle_06, full HP gives idle_04, otherwise
	/// win. A hero who survived at full HP without using a skill gets idle_06, because the skill
	/// check comes first. The battle manager's copy found by iSN is preferred; the slot's own
	/// character is the fallback.
	/// </summary>
	IEnumerator StartBattleEndAnimation()
	{
		yield return new WaitForEndOfFrame();
		
		string ani_name = "win";
		
		P3Character btChar = NewBattleManager.Instance.GetCharacter(_character.iSN);
		if(btChar != null)
		{
			if (btChar.Result_BattleDeath == true)
			{
				ani_name = "idle_05";
			}
			else if (btChar.Result_UsedSkill == false)
			{
				ani_name = "idle_06";
			}
			else if (btChar.Result_HPFull == true)
			{
				ani_name = "idle_04";
			}
			else
			{
				ani_name = "win";
			}			
		}
		else
		{
			if (_character.Result_BattleDeath == true)
			{
				ani_name = "idle_05";
			}
			else if (_character.Result_UsedSkill == false)
			{
				ani_name = "idle_06";
			}
			else if (_character.Result_HPFull == true)
			{
				ani_name = "idle_04";
			}
			else
			{
				ani_name = "win";
			}
		}

		Debug.Log(ani_name);
		_baHero[ani_name].wrapMode = WrapMode.Loop;
		_baHero.Play(ani_name);

		_bPvpResult = false;
	}

	/// <summary>
	/// With the current-party-only option on, loading is queued only for a slot with no party, the
	/// selected friend's current party, or a non-zero party that is the current one. Other slots
	/// run InitB at once, which shows the loading sprite and waits for CheckAndLoadHero.
	/// </summary>
	void ShowHeroAndInitB(bool bShowFXTeleportIn)
	{
		if (_character == null)
			return;

		if (_baHero != null || P3AniObjectMgr.Instance.ContainByTypeIndex(_character))
		{
			InitB();
			
			if(bShowFXTeleportIn)
			{
				ShowFXTeleportIn();
			}
		}
		else
		{
			if (P3Defines.System.USE_CURRENT_PARTY_ONLY_WHEN_HERO_LOADING)
			{
				if (_partyMgr == null
					|| (P3GlobalDatas.isFriendMode && P3GlobalDatas.currSelectedFriend.partyListMgr.iCurrentPartyIndex == _partyMgr.iPartyIndex)
					|| (_partyMgr.iPartyIndex != 0 && P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex == _partyMgr.iPartyIndex)
					)
				{
					P3AniObjectMgr.Instance.AddAniObject(_character, gameObject, "InitB", false, false);
				}
				else
				{
					InitB();
				}
			}
			else
			{
				P3AniObjectMgr.Instance.AddAniObject(_character, gameObject, "InitB", false, false);
			}
		}
	}

	/// <summary>
	/// The element type is stored encrypted and decrypted here. The card-style icon plus propensity
	/// is used when both sprites exist, and the plain element icon when only spriteElement does.
	/// </summary>
	public void UpdateHeroGrade()
	{
		if (_character == null)
			return;

		if (spriteElement != null && spritePropensity != null)
		{
			spriteElement.enabled = true;
			
			spriteElement.spriteName = P3String.GetCardElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type), true);
			
			if (spritePropensity != null)
			{
				spritePropensity.spriteName = P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type, true);
			}
		}
		else if (spriteElement != null)
		{
			spriteElement.enabled = true;
			spriteElement.spriteName = P3String.GetElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type));
		}
		
		UpdateGradeInfo((int)_character.tiCharacter.grade);
	}
		
	public void UpdateGradeInfoForPvP(int iGrade)
	{
	}

	public GameObject GetBoneAnimationGameObject()
	{
		if (_baHero != null)
			return _baHero.gameObject;
		
		return null;
	}
	
	/// <summary>
	/// The object is handed back only while both managers still exist. Afterwards a slot that still
	/// has a character shows the loading sprite until it reloads.
	/// </summary>
	public void AniObjectToMgr()
	{
		if (_baHero != null && P3AniObjectMgr.Exists && SmoothMoves.AnimationManager.Exists)
		{
			P3AniObjectMgr.Instance.SetAniObject(_character, _baHero.gameObject);
			_baHero = null;
			_bStartBAHeroLoading = false;
		}

		if (_character != null)
			UpdateLoadingSprite(true);
		else
			UpdateLoadingSprite(false);
	}
	
	public P3Character GetCharacter()
	{
		return _character;
	}
	
	/// <summary>
	/// The effect is placed as a sibling of this slot, 134 up and 30 lower in z than the slot
	/// itself.
	/// </summary>
	public void ShowFXTeleportOut()
	{
		if (P3GlobalDatas.scriptPanelMainRoomMgr == null)
			return;

		GameObject		go;
		
		go = Util.AddPrefabsObject(P3GlobalDatas.scriptPanelMainRoomMgr.fxTeleportOut, gameObject.transform.parent);
		go.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 134.0f, gameObject.transform.localPosition.z - 30.0f);
		go.transform.localRotation = gameObject.transform.localRotation;
		go.AddComponent<CFX_AutoDestructShuriken>();
		go.SetActive(true);
	}
	
	public void ShowFXTeleportIn()
	{
		if (P3GlobalDatas.scriptPanelMainRoomMgr == null)
			return;
		
		GameObject go;
		
		go = Util.AddPrefabsObject(P3GlobalDatas.scriptPanelMainRoomMgr.fxTeleportIn, gameObject.transform.parent);
		go.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 134.0f, gameObject.transform.localPosition.z - 30.0f);
		go.transform.localRotation = gameObject.transform.localRotation;
		go.AddComponent<CFX_AutoDestructShuriken>();
		go.SetActive(true);
	}

	/// <summary>
	/// An empty slot outside friend mode shows the select particle and hides the shadow; a filled
	/// slot, or any slot in friend mode, does the reverse.
	/// </summary>
	public void UpdatePartySlotSelectEffects()
	{
		if (_character == null && P3GlobalDatas.isFriendMode == false)
		{
			if (psSlotSelect && psSlotSelect.gameObject.activeSelf == false)
			{
				psSlotSelect.gameObject.SetActive(true);
				psSlotSelect.Play();
			}
			
			if (spriteShadow.gameObject.activeSelf == true)
			{
				spriteShadow.gameObject.SetActive(false);
			}
		}
		else
		{
			if (psSlotSelect && psSlotSelect.gameObject.activeSelf == true)
			{
				psSlotSelect.gameObject.SetActive(false);
			}
			
			if (spriteShadow.gameObject.activeSelf == false)
			{
				spriteShadow.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Only changes the active state when it differs, so calling it again costs nothing.
	/// </summary>
	void UpdateLoadingSprite(bool bEnable)
	{
		if (spriteLoading == null)
			return;
		
		if (bEnable)
		{
			if (!spriteLoading.gameObject.activeSelf)
			{
				spriteLoading.gameObject.SetActive(true);
			}	
		}
		else
		{
			if (spriteLoading.gameObject.activeSelf)
			{
				spriteLoading.gameObject.SetActive(false);
			}
		}			
	}

	public void UpdateHeroInfo()
	{
		if (_character == null)
			return;
			
		labelName.text = P3String.GetCharacterFullName2(_character);
	}

	public void UpdateHeroInfo2()
	{
		if (_character == null)
			return;

		labelName.text = P3String.GetCharacterName(_character);
		
		if (labelLv != null)
		{
			labelLv.text = string.Format("Lv {0}", _character.iLevel);
		}
	}
	
	/// <summary>
	/// The enchant suffix is coloured with NGUI markup except in PVP battle scenes, e.g. level 30
	/// with +2 gives "Lv 30 +2" in PVP.
	/// </summary>
	public void UpdateHeroLevelAndEnchantLevel()
	{
		if (_character == null)
			return;
		
		//****강화 수치를 영웅명 오른쪽에 표시하지 않는다.
		labelName.text = P3String.GetCharacterNameOnly(_character);

		if (labelLv != null)
		{
			if (_character.iEnchantLevel > 0)
			{
				if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
				{
					labelLv.text = string.Format("Lv {0} +{1}", _character.iLevel, _character.iEnchantLevel);
				}
				else
				{
					labelLv.text = string.Format("Lv {0} [c][35bcff]+{1}[-][/c]", _character.iLevel, _character.iEnchantLevel);
				}
			}
			else
			{
				labelLv.text = string.Format("Lv {0}", _character.iLevel);
			}
			
			// Width is an int, so a label 81 wide moves the element icon to x = -40.
			if (spriteElement != null)
				spriteElement.transform.localPosition = new Vector3(labelLv.width / 2 * -1, spriteElement.transform.localPosition.y, spriteElement.transform.localPosition.z);

			// The level label takes the element icon's y and z so both sit on the same row; this
			// line reads spriteElement even when the line above skipped it for null.
			labelLv.transform.localPosition = new Vector3(labelLv.width / 2 * -1, spriteElement.transform.localPosition.y, spriteElement.transform.localPosition.z);
		}		
	}
	
	/// <summary>
	/// Uses the character's table grade, not iGrade. Grade 3 turns on entries 1 to 3, turns off 4
	/// to 6, and moves the root to x = 10 * (1 - 3) = -20.
	/// </summary>
	public void UpdateGradeInfo(int iGrade)
	{
		if (goGradeRoot != null && _character != null && _character.tiCharacter != null)
		{
			if (!goGradeRoot.activeSelf)
			{
				goGradeRoot.SetActive(true);
			}

			for (int i = 1; i <= 6; i++)
			{
				if (i <= _character.tiCharacter.grade)
				{
					aGoGrades[i].SetActive(true);
				}
				else
				{
					aGoGrades[i].SetActive(false);
				}
			}
			
			goGradeRoot.transform.localPosition = new Vector3(10 * (1 - _character.tiCharacter.grade), goGradeRoot.transform.localPosition.y, goGradeRoot.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Friend mode cannot change formation. The request sends all four member SNs and flags, with
	/// true as 1 and false as 2, then tweens the hero and refreshes the party summary.
	/// </summary>
	void OnClicked_Formation()
	{
		if (_bMoving)
			return;

		if (P3GlobalDatas.isFriendMode)
			return;


		_bFormation = !_bFormation;
		// Formation and aMemberSNs are read with slot indices 1 to 4, so iPartyMemberSlotIndex is
		// expected to be in that range.
		_partyMgr.Formation[iPartyMemberSlotIndex] = _bFormation;
		
		if (P3GlobalDatas.bUseServer)
		{
			P3NetworkMgr.Instance.controller.ReqSetParty(_partyMgr.iPartyIndex, _partyMgr.aMemberSNs[1], _partyMgr.aMemberSNs[2], _partyMgr.aMemberSNs[3], _partyMgr.aMemberSNs[4], _partyMgr.Formation[1] == true ? 1 : 2, _partyMgr.Formation[2] == true ? 1 : 2, _partyMgr.Formation[3] == true ? 1 : 2, _partyMgr.Formation[4] == true ? 1 : 2);
			Debug.Log(string.Format("NSend : ReqSetParty : {0} : Formation {1},{2},{3},{4}", _partyMgr.iPartyIndex, _partyMgr.Formation[1], _partyMgr.Formation[2], _partyMgr.Formation[3], _partyMgr.Formation[4]));		
		}
		
		UpdateFormation();
		UpdateFormationStat();
	}
	
	void UpdateFormationStat()
	{
		aScriptUIMainPartyListObjMgr.UpdateCurrentPartyInfo();
	}
	
	/// <summary>
	/// Counts only filled slots (SN not 0) whose formation equals value, e.g. two front and one
	/// back hero gives GetFormationCount(true) = 2.
	/// </summary>
	int GetFormationCount(bool value)
	{
		int count = 0;
		
		for (int i = 1 ; i <= 4 ; i++)
		{
			if (_partyMgr.aMemberSNs[i] != 0 && _partyMgr.Formation[i] == value)
			{
				count++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// True shows BG_Formation02 and the front point; false shows BG_Formation01 and the back
	/// point. Without bImmediately, goHeroPosition moves for 0.5 s, ignoring time scale, while
	/// move_01 plays. Its scale is not changed in that path.
	/// </summary>
	void UpdateFormation(bool bImmediately = false)
	{
		if (spriteFormation == null || labelFormation == null)
			return;
		
		if (goFormationButton && goFormationButton.activeSelf == false)
		{
			goFormationButton.SetActive(true);
		}
		
		// Reads the flag back from the party so the display matches what is stored, not only the
		// local toggle.
		_bFormation = _partyMgr.Formation[iPartyMemberSlotIndex];

		spriteFormation.spriteName = _bFormation == true ? "BG_Formation02" : "BG_Formation01";
		labelFormation.text = _bFormation == true ? Util.NSL("방어s", string.Empty) : Util.NSL("공격s", string.Empty);
		
		if (bImmediately)
		{
			_bMoving = false;
			
			if (_bFormation)
			{
				goHeroPosition.transform.localPosition = _vecHeroPositionFront;
				goHeroPosition.transform.localScale = _vecHeroPositionFrontScale;
			}
			else
			{
				goHeroPosition.transform.localPosition = _vecHeroPositionBack;
				goHeroPosition.transform.localScale = _vecHeroPositionBackScale;
			}
		}
		else
		{
			_bMoving = true;
			
			if (_bFormation)
			{
				iTween.MoveTo(goHeroPosition, iTween.Hash("position", _vecHeroPositionFront, "time", 0.5f, "islocal", true, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "UpdateFormationEnd", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(goHeroPosition, iTween.Hash("position", _vecHeroPositionBack, "time", 0.5f, "islocal", true, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "UpdateFormationEnd", "oncompletetarget", this.gameObject));
			}

			if (_baHero != null)
			{
				_baHero.Play("move_01");
			}
		}

		// Lets a running party-formation tutorial go to its next step after each formation update.
		if (PanelTutorialMgr.isRunning == true && PanelTutorialMgr.currTutorialType == eTutorialType.PartyFormation)
		{	
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}		
	}
	
	/// <summary>
	/// Called when the tween finishes; unblocks clicks and returns the hero to idle_01.
	/// </summary>
	void UpdateFormationEnd()
	{
		_bMoving = false;
		
		if (_baHero)
		{
			_baHero.Play("idle_01");
		}
	}	
}
