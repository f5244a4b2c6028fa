/*
 * Fills the hero cards of one party view from a party manager's members and tags each card with
 * its party and slot numbers. Init stores the friend flag, party index, manager and mini-info
 * flag, and then rebuilds the cards. Refresh rebuilds them and also asks the global party UI to
 * update its slot selection effects. Both the card array and aMembers are read from index 1 up to
 * eHeroPosition.MAX, so index 0 is unused.
 */
using UnityEngine;

//----------------------------------------------------------------------
public class UIPartyMgr2 : MonoBehaviour
{
    //----------------------------------------------------------------------

    // object for inspector
    public UIHeroCard01Mgr[] aScriptUIHeroCard01Mgrs = new UIHeroCard01Mgr[5];
    
    public int iPartyIndex = 0; // 임시 파티 번호.
    P3PartyMgr _partyMgr = null;
    bool _isFriendParty = false;
    bool _bOnlyShowMiniHeroInfo = false;

    //----------------------------------------------------------------------
    void Awake()
    {
        // Starts at 1 to match the slots that UpdateContents fills, and adds a drag sender to each
        // card that does not already have one.
        for( int i = 1; i < aScriptUIHeroCard01Mgrs.Length; ++i )
        {
            if( aScriptUIHeroCard01Mgrs[i] != null &&
                aScriptUIHeroCard01Mgrs[i].gameObject.GetComponent<DragEventSender>() == null )
            {
                aScriptUIHeroCard01Mgrs[i].gameObject.AddComponent<DragEventSender>();
            }
        }
    }

    //----------------------------------------------------------------------
	void Start ()
    {
	}

    //----------------------------------------------------------------------
    public void Init( bool isFriendParty, int iPartyIndex, P3PartyMgr partyMgr, bool bOnlyShowMiniHeroInfo = false )
    {
        _isFriendParty = isFriendParty;
        this.iPartyIndex = iPartyIndex;
        _partyMgr = partyMgr;

        _bOnlyShowMiniHeroInfo = bOnlyShowMiniHeroInfo;
        
        UpdateContents();
    }

    //----------------------------------------------------------------------
    public void Refresh()
    {
        UpdateContents();
        
        P3GlobalDatas.scriptUIPartyMgr.UpdatePartySlotSelectEffects();
    }

    //----------------------------------------------------------------------
    void UpdateContents()
    {
        // Both aScriptUIHeroCard01Mgrs and _partyMgr.aMembers must have more than
        // eHeroPosition.MAX entries, because index MAX itself is read.
        for( int i = 1; i <= (int)eHeroPosition.MAX; ++i )
        {
            // A friend party with full info still gets the click method name but no target object,
            // while the mini-info mode gets neither. Only the player's own party routes clicks to
            // the main scene manager, and only when that manager exists.
            if( _isFriendParty == true )
            {
                if( _bOnlyShowMiniHeroInfo == true )
                {
                    aScriptUIHeroCard01Mgrs[i].Init( _partyMgr.aMembers[i], false,
                                                     null, null,
										             false, false, true, false,
                                                     false );
                }
                else
                {
                    aScriptUIHeroCard01Mgrs[i].Init( _partyMgr.aMembers[i], false,
                                                     null, "OnClicked_HeroIconFromPartyList",
										             false, false, true, false,
                                                     false );
                }
            }
            else
            {
                if( P3GlobalDatas.scriptMainSceneMgr != null )
                {
                    aScriptUIHeroCard01Mgrs[i].Init( _partyMgr.aMembers[i], false,
                                                     P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnClicked_HeroIconFromPartyList",
									                 false, false, true, false,
                                                     false );
                }
                else
                {
                    aScriptUIHeroCard01Mgrs[i].Init( _partyMgr.aMembers[i], false,
                                                     null, null,
									                 false, false, true, false,
                                                     false );
                }
            }

            // Each card records where it sits, so later click or drag handling can tell which
            // party and slot it came from.
            aScriptUIHeroCard01Mgrs[i].iPartyIndex = iPartyIndex;
            aScriptUIHeroCard01Mgrs[i].iPartyMemberSlotIndex = i;
        }
    }
}
