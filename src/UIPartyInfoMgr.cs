/*
 * Draws one party card. Init stores the party and redraws it. With no party manager, the card
 * switches to a summary label with the owned character count and hides faces and stats. Otherwise
 * it sets slot backgrounds, fills hero icons for member slots 1 to 4 and sums their HP, attack and
 * defence into labels.
 */
using UnityEngine;

public class UIPartyInfoMgr : MonoBehaviour
{
	public int iPartyIndex;
	
	public GameObject goBG;
	
	public UISprite[] aSpritePartyMemberSlotBGs = new UISprite[5];
	public GameObject[] aGoHeroIconRoot = new GameObject[5];
	public UIHeroIconMgr[] aScriptHeroIconMgr = new UIHeroIconMgr[5];
		
	public GameObject goHeroFaces;
	public GameObject goStat;

	public UILabel labelPartyHP;
	public UILabel labelPartyATT;
	public UILabel labelPartyDEF;
	public UILabel label;
	
	private P3PartyMgr _partyMgr;
	private bool _isFriendParty;
	
	private bool _bOnlyShowMiniHeroInfo;
	
	private	void Awake()
	{
		// Starts at 1 because only member slots 1 to 4 are filled later; any icon not assigned in
		// the inspector is created from the hero icon prefab under its root.
		for( int i=1; i<aScriptHeroIconMgr.Length; i++)
		{
			if( aScriptHeroIconMgr[i] == null)
			{
				aScriptHeroIconMgr[i] = Util.AddPrefabsObject("UI/prefHeroIcon", aGoHeroIconRoot[i].transform).GetComponent<UIHeroIconMgr>();
			}
		}
	}
		
	private	void Start()
	{
	}
	
	public void Init(bool isFriendParty, int iPartyIndex, P3PartyMgr partyMgr, bool bOnlyShowMiniHeroInfo = false)
	{
		_isFriendParty = isFriendParty;
		this.iPartyIndex = iPartyIndex;
		_partyMgr = partyMgr;
		
		_bOnlyShowMiniHeroInfo = bOnlyShowMiniHeroInfo;
		
		UpdateContents();
	}
	
	public void Refresh()
	{
		UpdateContents();
		// The registered UIPartyMgr redraws its slot particles from which member slots are empty.
		P3GlobalDatas.scriptUIPartyMgr.UpdatePartySlotSelectEffects();	// 소속 배열을 변경한 이후에는 꼭 해줘야 하므로 채크만 하는 이쪽으로..(예전에는 그냥 로비와 방에 있을때만..)
	}
	
	private void	UpdateContents()
	{
		if( _partyMgr == null)	// 전체보기 용
		{
			if( !label.enabled)
			{
				label.enabled = true;
			}
			
			if( _isFriendParty)
			{
				// Friend cards show only the friend's character count; own cards show count over
				// slot capacity.
				label.text = string.Format(Util.NSL("전체보기 ({0})", string.Empty), P3GlobalDatas.currSelectedFriend.dicCharacters.Count);
			}
			else
			{
				label.text = string.Format(Util.NSL("전체보기 ({0}/{1})", string.Empty), P3GameMgr.Instance.dicCharacters.Count, P3GameMgr.Instance.iCurrentCharacterSlotCount);
			}
	
			for( int i=0; i<aSpritePartyMemberSlotBGs.Length; i++)
			{
				aSpritePartyMemberSlotBGs[i].spriteName = "BG_PartyMemberSlot01";
			}

			if( goHeroFaces.activeSelf)
			{
				goHeroFaces.SetActive(false);
			}
			if( goStat.activeSelf)
			{
				goStat.SetActive(false);
			}
			
			return;
		}
		
		
		// Party 0 uses background 00; every other party uses 01, the same one the summary card
		// uses.
		if( iPartyIndex == 0)
		{
			for( int i=0; i<aSpritePartyMemberSlotBGs.Length; i++)
			{
				aSpritePartyMemberSlotBGs[i].spriteName = "BG_PartyMemberSlot00";
			}
		}
		else
		{
			for( int i=0; i<aSpritePartyMemberSlotBGs.Length; i++)
			{
				aSpritePartyMemberSlotBGs[i].spriteName = "BG_PartyMemberSlot01";
			}
		}
		

		if( label.enabled)
		{
			label.enabled = false;
		}
		if( !goHeroFaces.activeSelf)
		{
			goHeroFaces.SetActive(true);
		}
		if( !goStat.activeSelf)
		{
			goStat.SetActive(true);
		}
		
		int iSumHP = 0;
		int iSumATT = 0;
		int iSumDEF = 0;

		for( int i=1; i<=4; i++)	// 생각하자! 4명의 슬롯을 돌아야 한다!!
		{
			// Friend icons get no target object; own icons get the main scene manager as target
			// only when one exists.
			if( _isFriendParty)
			{
				if( _bOnlyShowMiniHeroInfo)
				{
					aScriptHeroIconMgr[i].Init(_partyMgr.aMembers[i], false, null, null, false, false, true);
				}
				else
				{
					aScriptHeroIconMgr[i].Init(_partyMgr.aMembers[i], false, null, "OnClicked_HeroIconFromPartyList", false, false, true);
				}
			}
			else
			{
				if( P3GlobalDatas.scriptMainSceneMgr != null)
				{
				aScriptHeroIconMgr[i].Init(_partyMgr.aMembers[i], false, P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnClicked_HeroIconFromPartyList", false, false, true);
	        }
				else
				{
					aScriptHeroIconMgr[i].Init(_partyMgr.aMembers[i], false, null, null, false, false, true);
				}
			}
			// Every icon records its party and slot index, empty slots included.
			aScriptHeroIconMgr[i].iPartyIndex = iPartyIndex;
			aScriptHeroIconMgr[i].iPartyMemberSlotIndex = i;
			
			if( _partyMgr.aMembers[i] != null)
			{
				P3Character character = _partyMgr.aMembers[i];
				// Stat entries 1, 2 and 3 feed HP, attack and defence; the int cast drops
				// fractions, so 10.7 adds 10, and empty slots add nothing.
				iSumHP  += (int)character.arrTotalCombatStats[1];
				iSumATT += (int)character.arrTotalCombatStats[2];
				iSumDEF += (int)character.arrTotalCombatStats[3];
			}
		}
		
		labelPartyHP.text   = iSumHP.ToString();
		labelPartyATT.text  = iSumATT.ToString();
		labelPartyDEF.text  = iSumDEF.ToString();
	}
}
