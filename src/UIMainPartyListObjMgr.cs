/*
 * Fills one party panel of the main UI: a party number label, a name label, summed HP, attack and
 * defense labels, and a hero card plus a room-hero widget for each member slot from 1 to
 * P3Define.iPartyMemberMax. Init stores the party index and P3PartyMgr, UpdateContents configures
 * each slot according to whichever global scene or panel manager is present, and
 * UpdatePartyButtons shows or hides the previous and next arrows. Init_PVPEnemy fills the same
 * widgets from the PvP manager's opponent list instead of a party. Formation percentages read from
 * the constant table in Awake scale the displayed attack and defense.
 */
using UnityEngine;

public class UIMainPartyListObjMgr : MonoBehaviour
{
	/// <summary>
	/// Handler names passed to hero card Init for click events; UpdateContents picks one or the
	/// other, or none, depending on the mode.
	/// </summary>
	private const string procName_HeroClicked = "OnClicked_HeroFromPartyList";
	private const string procName_HeroIconClicked = "OnClicked_HeroIconFromPartyList";
	
	/// <summary>
	/// Shown as "P" when 0, otherwise as its number; UpdatePartyButtons compares it against a range
	/// ending at 5.
	/// </summary>
	public int iPartyIndex = 0;
	
	public UILabel labelPartyIndex;
	
	public UILabel labelPartyName;
	public UILabel labelPartyNameShadow;
	
	public UILabel labelPartyHP;
	public UILabel labelPartyHPShadow;
	
	public UILabel labelPartyATT;
	public UILabel labelPartyATTShadow;
	
	public UILabel labelPartyDEF;
	public UILabel labelPartyDEFShadow;
	
	/// <summary>
	/// Both arrays are sized max+1 so slots can be indexed 1..max; every loop here skips index 0.
	/// </summary>
	public UIHeroCard01Mgr[] aScriptUIHeroCardMgrs = new UIHeroCard01Mgr[P3Define.iPartyMemberMax+1];
	public UIMainRoomHeroMgr[] aScriptUIMainRoomHeroMgrs = new UIMainRoomHeroMgr[P3Define.iPartyMemberMax+1];
	
	public GameObject goButtonNextParty;
	public GameObject goButtonPrevParty;
	
	private P3PartyMgr _partyMgr = null;
	
	private bool _bOnlyShowMiniHeroInfo = false;
	
	/// <summary>
	/// Stored as fractions, since Awake divides the table's value by 100.
	/// </summary>
	private float formation_front_damage_dec = 0.0f;
	private float formation_rear_damage_add = 0.0f;
	
	private void Awake()
	{
		// Awake runs before Init, so these factors are ready when UpdateCurrentPartyInfo uses
		// them; a table value of 10 becomes 0.1.
		P3TIConstant data = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, (int)eConstantType.FORMATION_FRONT_DAMAGE_DEC);
		formation_front_damage_dec = data.value;
        formation_front_damage_dec /= 100.0f;
		
		data = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, (int)eConstantType.FORMATION_REAR_DAMAGE_ADD);
		formation_rear_damage_add = data.value;
        formation_rear_damage_add /= 100.0f;
		
		// Starts at 1 to match the slot numbering and attaches a DragEventSender to each assigned
		// card that does not have one yet.
		for (int i = 1; i < aScriptUIHeroCardMgrs.Length; i++)
		{
			if (aScriptUIHeroCardMgrs[i] != null)
			{
				if (aScriptUIHeroCardMgrs[i].gameObject.GetComponent< DragEventSender >() == null)
				{
					aScriptUIHeroCardMgrs[i].gameObject.AddComponent< DragEventSender >();
				}
			}
		}
	}
	
	private void Start()
	{		
	}
	
	public void CheckAndLoadHero()
	{
		// Does nothing unless the system flag is set, or before Init has supplied a party manager.
		if (P3Defines.System.USE_CURRENT_PARTY_ONLY_WHEN_HERO_LOADING == false)
			return;
		
		if (_partyMgr == null)
			return;

		for (int i = 1; i <= (P3Define.iPartyMemberMax); i++)
		{
			if (aScriptUIMainRoomHeroMgrs[i] == null)
				continue;
			
			aScriptUIMainRoomHeroMgrs[i].CheckAndLoadHero();
		}
	}

	public void Init(int iPartyIndex, P3PartyMgr partyMgr, bool bOnlyShowMiniHeroInfo = false)
	{
		// The fields are set first because UpdateContents and UpdatePartyButtons both read them.
		this.iPartyIndex = iPartyIndex;
		_partyMgr = partyMgr;
		_bOnlyShowMiniHeroInfo = bOnlyShowMiniHeroInfo;
		
		UpdateContents();
		UpdatePartyButtons();
	}
	
	private void UpdatePartyButtons()
	{
		// Both buttons must be assigned. Friend mode lowers the first valid index to 0. Index at
		// or below the start hides prev and shows next, index 5 or more shows prev and hides next,
		// anything between shows both; e.g. index 1 hides prev normally but shows both in friend
		// mode.
		if (goButtonNextParty != null && goButtonPrevParty != null)
		{
			int startParty = 1;
			
			if (P3GlobalDatas.isFriendMode == true)
				startParty = 0; // 0번이 포함됨. 그래서 next 하면 0, 1, 2, 범위 수 만큼 나옴.
			
			if (iPartyIndex <= startParty)
			{
				if (goButtonPrevParty.activeSelf == true)
					goButtonPrevParty.SetActive(false);
				
				if (goButtonNextParty.activeSelf == false)
					goButtonNextParty.SetActive(true);
			}
			else if (iPartyIndex >= 5)
			{
				if (goButtonPrevParty.activeSelf == false)
					goButtonPrevParty.SetActive(true);
				
				if (goButtonNextParty.activeSelf == true)
					goButtonNextParty.SetActive(false);	
			}
			else
			{
				if (goButtonPrevParty.activeSelf == false)
					goButtonPrevParty.SetActive(true);
				
				if (goButtonNextParty.activeSelf == false)
					goButtonNextParty.SetActive(true);	
			}
		}
	}

	public void Init_PVPEnemy()
	{
		// Leaves _partyMgr untouched; slots and stat labels come only from the PvP manager.
		this._bOnlyShowMiniHeroInfo = false;
		
		this.UpdateContents_PVPEnemy();
		this.UpdateCurrentEnemyPartyInfo();
	}


	private void UpdateContents_PVPEnemy()
	{
		// Slot i shows opponent i-1; with 3 opponents, slots 1-3 are filled and every later slot
		// is reset.
		int iPVPEnemyCount = P3GameMgr.Instance.pvpMgr.listP3CharVsHeros.Count ;
		for (int i = 1; i <= (P3Define.iPartyMemberMax); i++)
		{
			if (iPVPEnemyCount >= i)
			{
				P3Character tempChar = P3GameMgr.Instance.pvpMgr.listP3CharVsHeros[i-1];
				
				// Click input is turned off before Init, and null is passed where a party manager
				// would go.
				aScriptUIMainRoomHeroMgrs[i].SetIgnoreClick();
	            aScriptUIMainRoomHeroMgrs[i].Init(null, i, tempChar , true );

			}
			else
				aScriptUIMainRoomHeroMgrs[i].ResetObejct();
		}
	}



	public void Refresh()
	{
		// After redrawing, the global party UI is asked to refresh its slot selection effects.
		this.UpdateContents();
		
		P3GlobalDatas.scriptUIPartyMgr.UpdatePartySlotSelectEffects();
	}
	
	private void UpdateContents()
	{
		// Branches are checked in order: friend mode, main scene, PvP result, castle result,
		// fallback; only the first match configures the slot.
		this.UpdateCurrentPartyInfo();
		
		for (int i = 1; i <= (P3Define.iPartyMemberMax); i++)
		{
			// Only Show Hero Info!
			if (P3GlobalDatas.isFriendMode == true)
			{
				// Mini-info mode gives the card no click handler and does not touch the room-hero
				// widget.
				if (_bOnlyShowMiniHeroInfo == true)
				{
					if (this.aScriptUIHeroCardMgrs[i])
					{
						this.aScriptUIHeroCardMgrs[i].Init( this._partyMgr.aMembers[i]
				                                   , false
				                                   , null
				                                   , null
				                                   , false
				                                   , false
				                                   , true
				                                   , false);
					}
				}
				else
				{
					if (this.aScriptUIHeroCardMgrs[i])
					{
						this.aScriptUIHeroCardMgrs[i].Init( this._partyMgr.aMembers[i]
				                                   , false
				                                   , null
				                                   , procName_HeroClicked
				                                   , false
				                                   , false
				                                   , true
				                                   , false);
					}
					
					// Set Main Party Info
					if (this.aScriptUIMainRoomHeroMgrs[i])
					{
						// Formats the party-name and stat labels via UpdateCurrentPartyInfo before
						// the slot loop below runs.
						this.aScriptUIMainRoomHeroMgrs[i].Init( this._partyMgr
				                                          , i
				                                     	  , this._partyMgr.aMembers[i]
				                                     	  , false);
					}
				}
			}
			else if (P3GlobalDatas.scriptMainSceneMgr != null)
			{
				if (this.aScriptUIHeroCardMgrs[i])
				{
					this.aScriptUIHeroCardMgrs[i].Init( this._partyMgr.aMembers[i]
			                                   , false
			                                   , P3GlobalDatas.scriptMainSceneMgr.gameObject
			                                   , procName_HeroIconClicked
			                                   , false
			                                   , false
			                                   , true
			                                   , false);
				}
					
				//PvP에서 포메이션 추가된 부분때문에 수정합니다 ㅅㄱ 
				if(P3GlobalDatas.scriptPanelPVPMgr != null)
				{
					// The last argument is true only while a PvP panel exists.
					this.aScriptUIMainRoomHeroMgrs[i].Init( this._partyMgr
			                                     , i
			                                     , this._partyMgr.aMembers[i]
			                                     , true);
				}
				else
				{
					this.aScriptUIMainRoomHeroMgrs[i].Init( this._partyMgr
			                                     , i
			                                     , this._partyMgr.aMembers[i]
			                                     , false);
				}
			}
			else if (P3GlobalDatas.scriptPanelPVPResultMgr != null)
			{
				this.aScriptUIMainRoomHeroMgrs[i].SetIgnoreClick();

				//== PVP 결과 바로 뿌려주도록 수정!!
				int iVsHeroCount = P3GameMgr.Instance.pvpMgr.listP3CharMyHeros.Count ;
				if (iVsHeroCount >= i)
				{
					P3Character tempChar = P3GameMgr.Instance.pvpMgr.listP3CharMyHeros[i-1];
					this.aScriptUIMainRoomHeroMgrs[i].Init(null, i, tempChar , true );
				}
			}
			else if (P3GlobalDatas.scriptPanelCastleResultMgr != null)
			{
				this.aScriptUIMainRoomHeroMgrs[i].SetIgnoreClick();
				
				// Uses the party's members directly, with clicks disabled.
				P3Character tempChar = this._partyMgr.aMembers[i];
				this.aScriptUIMainRoomHeroMgrs[i].Init(null, i, tempChar , true );
				
			}			
			else
			{
				if (this.aScriptUIHeroCardMgrs[i])
				{
					this.aScriptUIHeroCardMgrs[i].Init( this._partyMgr.aMembers[i]
			                                   , false
			                                   , null
			                                   , null
			                                   , false
			                                   , false
			                                   , true
			                                   , false);
				}
					
			}

			// Whatever branch ran, each assigned card learns its party index and slot number.
			if (this.aScriptUIHeroCardMgrs[i])
			{
				this.aScriptUIHeroCardMgrs[i].iPartyIndex = this.iPartyIndex;
			}
			
			if (this.aScriptUIHeroCardMgrs[i])
			{
				this.aScriptUIHeroCardMgrs[i].iPartyMemberSlotIndex = i;
			}
		}
	}
	
	public void UpdateCurrentEnemyPartyInfo()
	{
		if (labelPartyName)
		{
			// Uses the opponent's nickname from the last PvP, and the shadow label copies the main
			// label's text.
			labelPartyName.text = P3GameMgr.Instance.pvpMgr.strVSNickNameAtLastPVP;
		}
		
		if (labelPartyNameShadow)
		{
			labelPartyNameShadow.text = labelPartyName.text;
		}
		
		int iHP = 0;
		int iATT = 0;
		int iDEF = 0;
		
		string tempstr = string.Empty;
				
		// Sums every opponent's total stats with no formation scaling and builds a debug line of
		// their enchant levels.
		for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listP3CharVsHeros.Count; i++)
		{
			P3Character currentChar = P3GameMgr.Instance.pvpMgr.listP3CharVsHeros[i];
			tempstr += string.Format("{0}: enchant +{1}", i, currentChar.iEnchantLevel );
			iHP = iHP + currentChar.GetCurrentTotalCombatStat( eCombatStatType.HP );
			iATT = iATT + currentChar.GetCurrentTotalCombatStat( eCombatStatType.Attack );
			iDEF = iDEF + currentChar.GetCurrentTotalCombatStat( eCombatStatType.Defense );
		}

		Debug.Log( tempstr );		

		this.labelPartyHP.text = iHP.ToString();
		this.labelPartyHPShadow.text = iHP.ToString();
		
		this.labelPartyATT.text = iATT.ToString();
		this.labelPartyATTShadow.text = iATT.ToString();
		
		this.labelPartyDEF.text = iDEF.ToString();
		this.labelPartyDEFShadow.text = iDEF.ToString();
	}
	
	private void UpdateFormationStat()
	{
		// Only logs the two counts; nothing on screen changes.
		int iFrontFormation	= this.GetFormationCount(true);
		int iBackFormation  = this.GetFormationCount(false);
		
		Debug.Log( string.Format("&&&&&&&&&&&&&&&&&&&&&&& {0}, {1}", iFrontFormation, iBackFormation));
	}
	
	/// <summary>
	/// Counts occupied slots (serial number not 0) whose Formation flag equals the argument;
	/// callers treat true as the front count.
	/// </summary>
	private int GetFormationCount(bool value)
	{
		int count = 0;
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			if (this._partyMgr.aMemberSNs[i] == 0)
			    continue;
			
			if (_partyMgr.Formation[i] == value)
				count++;
		}
		return count;
	}
	
	public void UpdateCurrentPartyInfo()
	{
		if (labelPartyIndex)
		{
			// Party 0 is labelled "P" instead of a number.
			if (iPartyIndex == 0)
			{
				labelPartyIndex.text = "P";
			}
			else
			{
				labelPartyIndex.text = iPartyIndex.ToString();
			}	
		}
		
		if (labelPartyName)
		{
			// The name comes from partyListMgr.currentPartyMgr, not from _partyMgr, while the
			// stats below come from _partyMgr.
			labelPartyName.text = P3GameMgr.Instance.partyListMgr.currentPartyMgr.strName;
		}
		
		if (labelPartyNameShadow)
		{
			labelPartyNameShadow.text = labelPartyName.text;
		}
		
        int formation_front = this.GetFormationCount(true);
        int formation_rear = this.GetFormationCount(false);
        // Each member in the rear raises attack and each member in the front raises defense; with
        // a rear factor of 0.05 and 2 rear members, the attack multiplier is 1.1, so 1000 attack
        // shows as 1100.
        float formation_rear_damage_add_current = 1.0f + (formation_rear * this.formation_rear_damage_add);
        float formation_front_damage_dec_current = 1.0f + (formation_front * this.formation_front_damage_dec);
		
		string tempstr = string.Empty;

		// Init Combat Stat
		int iHP = 0;
		int iATT = 0;
		int iDEF = 0;
        for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
        {
			if (_partyMgr.aMembers[i] != null)
			{
				P3Character currentChar = this._partyMgr.aMembers[i];
				tempstr += string.Format("Party {0}: enchant +{1}"
				                         , i
				                         , currentChar.iEnchantLevel );
				
				// HP is summed unscaled; attack and defense are cut to int before scaling and the
				// product is truncated again, so 999 × 1.1 adds 1098.
				iHP += (int)currentChar.arrTotalCombatStats[(int)eCombatStatType.HP];
				iATT += (int)((int)currentChar.arrTotalCombatStats[(int)eCombatStatType.Attack] * formation_rear_damage_add_current);
				iDEF += (int)((int)currentChar.arrTotalCombatStats[(int)eCombatStatType.Defense] * formation_front_damage_dec_current);
			}
        }
		
		Debug.Log( tempstr );
	
		// The main stat labels must be assigned; the shadow labels below are optional.
		this.labelPartyHP.text = iHP.ToString();
		this.labelPartyATT.text = iATT.ToString();
		this.labelPartyDEF.text = iDEF.ToString();
		
		if (labelPartyHPShadow)
		{
			this.labelPartyHPShadow.text = iHP.ToString();
		}
		
		if (labelPartyATTShadow)
		{
			this.labelPartyATTShadow.text = iATT.ToString();
		}
		
		if (labelPartyDEFShadow)
		{
			this.labelPartyDEFShadow.text = iDEF.ToString();
		}
	}

	public void UpdatePvpPartyName()
	{
		if (labelPartyName)
		{
			// Shows the account's own nickname in place of the party name.
			labelPartyName.text = (string)P3GameMgr.Instance.account.userNickName;
		}
		
		if (labelPartyNameShadow)
		{
			labelPartyNameShadow.text = labelPartyName.text;
		}
		
	}
	
	public void PartyMemberAniObjectToMgr()
	{
		// This and the following loops forward one call to each room-hero widget from slot 1 to
		// max and expect every one of those slots to be assigned.
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			aScriptUIMainRoomHeroMgrs[i].AniObjectToMgr();
		}
    }
	
	public void SetPVPResultAnimation()
	{
		// Sets the PvP result state on each room-hero widget.
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			aScriptUIMainRoomHeroMgrs[i].SetPvpResult();
		}
	}
	
	public void PlayPvPBattleIdleAnimation()
	{
		// Starts the PvP battle idle animation on each room-hero widget.
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			aScriptUIMainRoomHeroMgrs[i].StartBattleIdleAnimationForPvP();
		}
	}
	
	public void ClearCharacterDatas()
	{
		// Clears the character data held by each room-hero widget.
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			aScriptUIMainRoomHeroMgrs[i].ClearCharacterData();
		}
	}
}
