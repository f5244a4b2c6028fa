/*
 * Picks one battle tip for the current party and shows its title, two-part description and image.
 * BattleTipOn shows or hides the object, and when showing, SetTip asks GetTipPriority for a tip
 * id. That method runs a fixed chain of checks over battle slots 1 to 4 of NewBattleManager and
 * the owned-hero, inventory and currency data of P3GameMgr, and the first check that passes
 * decides the id. The id is used directly as the BattleTip table index, and the row's image_id
 * picks a texture from textures.
 */
using UnityEngine;

public class UIBattleTip : MonoBehaviour
{
    public UILabel label_tip_message;
    public UILabel label_tip_title;
    public UITexture textureTipImage;

    //tip_id setting
    private int _max_help_index = -1;
	private int _last_help_index = -1;


    /// <summary>
    /// Tip images indexed by a BattleTip row's image_id, so every image_id in that table must be
    /// below the array length set in the inspector.
    /// </summary>
    public Texture[] textures = new Texture[11];
	void Start () {
	
	}


    /// <summary>
    /// Loads the Help row count only on first use, while _max_help_index still holds -1, then draws
    /// an index and steps off a repeat of _last_help_index. With 10 rows and a last index of 5, a
    /// draw of 5 becomes 6, while a repeated 9 fails the 9 + 1 &lt; 10 test and wraps to 0.
    /// </summary>
    private int GetRandomHelpIndex()
    {
        string sl = string.Empty;
        int index = 0;
        if (_max_help_index < 0)
        {
            _max_help_index = P3TableMgr.Instance.GetCount(eTableType.Help);
        }

        index = Util.GetRandom(1, _max_help_index);
        if (_last_help_index == index)
        {
            if ((index + 1) < _max_help_index)
            {
                index++;
            }
            else
            {
                index = 0;
            }
        }

        return index;
    }
	void Update () 
    {
	}


    /// <summary>
    /// The tip is rebuilt on every show, so it reflects the party and inventory at that moment;
    /// nothing is recomputed when hiding.
    /// </summary>
    public void BattleTipOn(bool val)
    {
        transform.gameObject.SetActive(val);
        if (val)
        {
            SetTip();
        }
    }

    /// <summary>
    /// Builds the tip from the BattleTip row whose index equals the chosen priority value; the
    /// message puts a blank line between the two description strings.
    /// </summary>
    private void SetTip()
    {
        string show_message = string.Empty;

        string str_tip_tag = "help";
        int tip_index = (int)GetTipPriority();

        P3TIBattleTip data = (P3TIBattleTip)P3TableMgr.Instance.GetData(eTableType.BattleTip, tip_index);

        show_message = string.Format("{0}\n\n{1}", data.NSL_description1(), data.NSL_description2());

        textureTipImage.mainTexture = this.textures[data.image_id];

            label_tip_title.text = data.NSL_title();
            label_tip_message.text = show_message;
            return;
    }

    private enum eTipPriority//battle_tip 의 id와 매칭시킬것
    {
        eNone = 0,
        eLevelUpByHero = 1,
        eEnchantByHero = 2,
        eEquipByItem   = 3,
        eEnchantByItem = 4,
        eEnchantBySkill = 5,
        eAwkeByHero = 6,

        eEvolveByHero = 7,
        eEnchantByUser = 8,

        eEnd = 9
    }


    /// <summary>
    /// Checks run in priority order and the first that passes wins, so moving a branch changes
    /// which tip is shown when several apply. When none passes, the level-up tip (1) is used, so
    /// eNone is never returned, and since CheckEnchantAbleByUser returns false, eEnchantByUser is
    /// never picked.
    /// </summary>
    private eTipPriority GetTipPriority()
    {
        eTipPriority eRT = eTipPriority.eNone;

        if (CheckLevelUpByHero())
        {
            eRT = eTipPriority.eLevelUpByHero;
        }
        else if (CheckEnchantByHero())
        {
            eRT = eTipPriority.eEnchantByHero;
        }

        else if (CheckEquipByItem())
        {
            eRT = eTipPriority.eEquipByItem;
        }

        else if (CheckEnchantByItem())
        {
            eRT = eTipPriority.eEnchantByItem;
        }

        else if (CheckEnchantBySkill())
        {
            eRT = eTipPriority.eEnchantBySkill;
        }

        else if (CheckAwakeAbleByHero())
        {
            eRT = eTipPriority.eAwkeByHero;
        }
        else if (CheckEvolveAbleByHero())
        {
            eRT = eTipPriority.eEvolveByHero;
        }
        else if (CheckEnchantAbleByUser())
        {
            eRT = eTipPriority.eEnchantByUser;
        }

        else
        {
            eRT = eTipPriority.eLevelUpByHero;
        }

        return eRT;
    }

    /// <summary>
    /// True when a slot hero is below level 30 and the player also owns a hero_type 2 character or
    /// is in a Normal tower on floor 11 or higher with iDP of at least 10. Example: a level 25
    /// hero, no type 2 hero and floor 8 give false.
    /// </summary>
    private bool CheckLevelUpByHero()
    {
        bool result = false;
        // Only slots 1 to 4 are read, here and in the other checks; null slots are skipped.
        for (int i = 1; i <= 4; i++)
        {
            NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

            if (character_base != null)
            {
                P3Character character = (P3Character)character_base._P3Base;

                if (character.iLevel < 30)
                {
                    result = true;
                    break;
                }
            }

        }
        if (result)
        {
            if(IsHaveGhostHero())
            {
                result = true;
            }        
            else if (P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor >= 11 && P3GameMgr.Instance.iDP >= 10)
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }

        return result;
    }
    /// <summary>
    /// Scans every owned character, not only the party, for hero_type 2.
    /// </summary>
    private bool IsHaveGhostHero()
    {
        bool result = false;
        foreach (P3Character character in P3GameMgr.Instance.dicCharacters.Values)
        {
            if (character.tiCharacter.hero_type == 2)
            {
                result = true;
                break;
            }
        }


        return result;
    }

    /// <summary>
    /// True when a slot hero reports CanEnchant and the player holds enough enchant stones for that
    /// hero's next enchant level.
    /// </summary>
    private bool CheckEnchantByHero()
    {
        bool result = false;
        for (int i = 1; i <= 4; i++)
        {
            NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

            if (character_base != null)
            {
                P3Character character = (P3Character)character_base._P3Base;
                if (character.CanEnchant() == true && IsHaveEnchantStone(character) == true)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// The hero's grade serves as both the CharacterEnchant row index and the index into the
    /// owned-stone array. Example: grade 3 at enchant level 2 reads the row-3 cost for level 3 and
    /// compares it with aHeroEnchantStones[3]; owning exactly the cost counts as enough.
    /// </summary>
    private bool IsHaveEnchantStone(P3Character _character)
    {
        bool result = false;

        int heroEnchantStoneGrade = _character.tiCharacter.grade;
        int iEnchantTableIndex = heroEnchantStoneGrade;
        P3TICharacterEnchant tiEnchant = null;

        tiEnchant = (P3TICharacterEnchant)P3TableMgr.Instance.GetData(eTableType.CharacterEnchant, iEnchantTableIndex);
            

        int iNextEnchantLevel = _character.iEnchantLevel + 1;
        int iNeedEnchantStoneCount = tiEnchant.aEnchantStoneCountBySourceEnchantLevel[iNextEnchantLevel];
        int iCurHaveEnchantStoneCount = P3GameMgr.Instance.aHeroEnchantStones[heroEnchantStoneGrade];

            if (iCurHaveEnchantStoneCount >= iNeedEnchantStoneCount)
            {
                result = true;
            }

        return result;
    }

    
    /// <summary>
    /// True when a slot hero passes IsEquipSlotByEarring or IsEquipSlotByRing and the player owns
    /// an item of that type or meets the tutorial condition below.
    /// </summary>
    private bool CheckEquipByItem()
    {
        bool result = false;
        bool earring_has = IsHaveEquipItemType(eEquipSlotType.Earring);
        bool ring_has    = IsHaveEquipItemType(eEquipSlotType.Ring);

        // Needs a Normal tower, floor 6 or higher and iDP of at least 10; when met it passes for
        // any hero regardless of inventory.
        bool IsTutorialTip = P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor >= 6 && P3GameMgr.Instance.iDP >= 10;

        for (int i = 1; i <= 4; i++)
        {
            NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

            if (character_base != null)
            {
                P3Character character = (P3Character)character_base._P3Base;
                if (character.IsEquipSlotByEarring())
                {
                    if (earring_has == true || IsTutorialTip)
                    {
                        result = true;
                        break;
                    }
              
                }
                if (character.IsEquipSlotByRing())
                {
                    if (ring_has == true || IsTutorialTip)
                    {
                        result = true;
                        break;
                    }           
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Maps the slot type to an item type and compares it with the decrypted item_type of each
    /// inventory item; the first match ends the scan.
    /// </summary>
    private bool IsHaveEquipItemType(eEquipSlotType type)
    {
        bool bHas = false;

        eItemType itemType = Util.GetItemTypeFromEquipSlotType(type);
        foreach (P3Item item in P3GameMgr.Instance.invenMgr.listItemSlots)
        {
            if (itemType == (eItemType)Util.Decrypt(item.tiItem.item_type))
            {
                bHas = true;
                break;
            }
        }

        return bHas;
    }

    /// <summary>
    /// A hero's items of a type are checked only when the inventory holds that type; both slot
    /// variants (Earring and Earring2, Ring and Ring2) are asked through IsHaveEnchantAbleItem.
    /// </summary>
    private bool CheckEnchantByItem()
    {
        bool result = false;
        bool earring_has = IsHaveEquipItemType(eEquipSlotType.Earring);
        bool ring_has = IsHaveEquipItemType(eEquipSlotType.Ring);

        for (int i = 1; i <= 4; i++)
        {
            NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

            if (character_base != null)
            {
                P3Character character = (P3Character)character_base._P3Base;
                if (earring_has == true)//귀고리(earring) 아이템을 갖고있나.
                {
                    if (character.IsHaveEnchantAbleItem(eEquipSlotType.Earring) || character.IsHaveEnchantAbleItem(eEquipSlotType.Earring2))
                    {
                        result = true;
                        break;
                    }
                }
                if (ring_has == true)
                {
                    if (character.IsHaveEnchantAbleItem(eEquipSlotType.Ring) || character.IsHaveEnchantAbleItem(eEquipSlotType.Ring2))
                    {
                        result = true;
                        break;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Skipped entirely when iSP is 0 or less; otherwise true when any slot hero reports
    /// IsEnchantAbleSkill.
    /// </summary>
    private bool CheckEnchantBySkill()
    {
        bool result = false;
        if (P3GameMgr.Instance.iSP > 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

                if (character_base != null)
                {
                    P3Character character = (P3Character)character_base._P3Base;
                    if (character.IsEnchantAbleSkill())
                    {
                        result = true;
                        break;
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// True as soon as a slot hero reports CanEvolution.
    /// </summary>
    private bool CheckEvolveAbleByHero()
    {
        bool result = false;

        for (int i = 1; i <= 4; i++)
        {
            NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

            if (character_base != null)
            {
                P3Character character = (P3Character)character_base._P3Base;
                    if (character.CanEvolution())
                    {
                        result = true;
                        break;
                    }
            }

        }
        return result;

    }
    /// <summary>
    /// A slot hero qualifies only below its max awaken level and at its max level; it then needs
    /// another owned character with a different iSN, the same iJobIndex, a hero_type other than 2
    /// and not in the party.
    /// </summary>
    private bool CheckAwakeAbleByHero()
    {
        bool result = false;

        for (int i = 1; i <= 4; i++)
        {
            NewBattleBase character_base = NewBattleManager.Instance.arrayBattleBaseChars[i];

            if (character_base != null)
            {
                P3Character character = (P3Character)character_base._P3Base;
                if (character.iAwakenLevel >= character.iMaxAwakenLevel)
                {
                    continue;
                }
                if (character.iLevel < character.iMaxLevel)
                {
                    continue;
                }

                foreach (P3Character bag_character in P3GameMgr.Instance.dicCharacters.Values)
                {
                    if (character != null && character.iSN == bag_character.iSN)
                        continue;

                    if (bag_character.tiCharacter.hero_type == 2)
                        continue;


                    if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(bag_character.iSN) == true)
                        continue;

                    if (character.iJobIndex != bag_character.iJobIndex)
                        continue;

                    result = true;
                    break;
                }
            }

            // The inner break only leaves the owned-character scan, so this test also stops the
            // slot loop once a match is found.
            if (result == true)
            {
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns false without reading any state.
    /// </summary>
    private bool CheckEnchantAbleByUser()
    {
        bool result = false;

        return result;
    }



}
