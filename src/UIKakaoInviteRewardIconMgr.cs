/*
 * Shows a single Kakao invite reward. It picks one reward kind from a P3TIKakaoInviteReward table
 * row, shows the icon block for that kind with its count, uses the row's description as the name,
 * and marks the reward as reached once enough friends have been invited. The public Init chooses
 * the kind and passes it to the private Init, which stores kind, sub type and count.
 * UpdateContents then hides every block through HideContents and turns on only the block for the
 * current kind. UpdateCheck is public and can be called again to refresh the check mark after the
 * invite count changes.
 */
using UnityEngine;
using dralelor;

/// <summary>
/// 이벤트 퀘스트 보상 오브젝트 매니저.
/// 
/// </summary>
public class UIKakaoInviteRewardIconMgr : MonoBehaviour 
{
    /// <summary>
    /// The current reward kind, sub type and count, set by the private Init and read by
    /// UpdateContents. The sub type holds the element, material, hero id or item index, depending
    /// on the kind.
    /// </summary>
    public eBattleRewardType battleRewardType;
    public int battleRewardSubType;
    public int battleRewardCount;

    public GameObject goDP;
    public UILabel labelDP;

    public GameObject goGold;
    public UILabel labelGold;
    
    public GameObject goJewel;
    public UILabel labelJewel;

    public GameObject goMaterial;
    public UISprite spriteMaterial;
    public UILabel labelMaterial;
    
    public GameObject goElement;
    public UISprite spriteElement;
    public UILabel labelElement;
    
    public GameObject goHero;
    public UIHeroIconMgr scriptHeroIconMgr;

    public GameObject goItem;
    public UIItemIconMgr scriptItemIconMgr;
    
    public GameObject goUserExp;
    public UILabel labelUserExp;

    public UISprite spriteBG;
    public UISprite spriteCheck;
    public UILabel labelName;
    /// <summary>
    /// Kept so that UpdateCheck can later compare the row's required invite count. It stays null
    /// until the public Init gets a row.
    /// </summary>
    private P3TIKakaoInviteReward _tiKakaoInviteReward = null;

    public void Init(P3TIKakaoInviteReward tiKakaoInviteReward)
    {
        // A null row is ignored, leaving the previous display and the stored row as they were.
        if (tiKakaoInviteReward == null)
            return;

        _tiKakaoInviteReward = tiKakaoInviteReward;

        // Only the first positive field in the order DP, gold, jewel, hero, item is shown.
        // Example: reward_dp 0 and reward_gold 500 give the Gold block with "500G", even if
        // reward_jewel is also set. If every field is zero or less, the private Init never runs
        // and only the name and the check are refreshed.
        if (tiKakaoInviteReward.reward_dp > 0)
        {
            Init(eBattleRewardType.DP, 0, tiKakaoInviteReward.reward_dp, true);
        }
        else if (tiKakaoInviteReward.reward_gold > 0)
        {
            Init(eBattleRewardType.Gold, 0, tiKakaoInviteReward.reward_gold, true);
        }
        else if (tiKakaoInviteReward.reward_jewel > 0)
        {
            Init(eBattleRewardType.Jewel, 0, tiKakaoInviteReward.reward_jewel, true);
        }
        else if (tiKakaoInviteReward.reward_hero_id > 0)
        {
            Init(eBattleRewardType.Hero, tiKakaoInviteReward.reward_hero_id, tiKakaoInviteReward.reward_hero_count, true);
        }
        else if (tiKakaoInviteReward.reward_item_index > 0)
        {
            // An item index is tried first as an element and then as a material. Only when it is
            // neither is it shown as a generic item icon.
            eElement elementType = Util.GetElementTypeByItemIndex(tiKakaoInviteReward.reward_item_index);
            if (elementType != eElement.None)
            {
                Init(eBattleRewardType.Element, (int)elementType, tiKakaoInviteReward.reward_item_count, true);
                // These branches set the name label and run UpdateCheck themselves before returning.
                labelName.text = tiKakaoInviteReward.NSL_description();
                UpdateCheck();
                return;
            }

            eMaterialType matType = Util.GetMaterialTypeByItemIndex(tiKakaoInviteReward.reward_item_index);
            if (matType != eMaterialType.None)
            {
                Init(eBattleRewardType.Material, (int)matType, tiKakaoInviteReward.reward_item_count, true);
                labelName.text = tiKakaoInviteReward.NSL_description();
                UpdateCheck();
                return;
            }

            Init(eBattleRewardType.Item, tiKakaoInviteReward.reward_item_index, tiKakaoInviteReward.reward_item_count, true);
        }

        labelName.text = tiKakaoInviteReward.NSL_description();
        UpdateCheck();
    }

    /// <summary>
    /// Every call here passes bForceUpdate as true. With false, the blocks would only be hidden and
    /// nothing would be shown.
    /// </summary>
    void Init(eBattleRewardType battleRewardType, int iSubType, int iCount, bool bForceUpdate = false)
    {
        this.battleRewardType = battleRewardType;
        this.battleRewardSubType = iSubType;
        this.battleRewardCount = iCount;

        HideContents();

        if (bForceUpdate)
        {
            UpdateContents();
        }

        // Turns off this object's collider when there is one, so the icon takes no touch input
        // through it.
        if (collider != null)
            collider.enabled = false;
    }

    void UpdateContents()
    {
        // Everything is hidden first, so changing the kind never leaves the previous block on
        // screen.
        HideContents();

        switch (this.battleRewardType)
        {
            case eBattleRewardType.DP:
                {
                    if (goDP.activeSelf == false)
                        goDP.SetActive(true);
                    
                    labelDP.text = string.Format("{0}", battleRewardCount);
                }
                
                break;

            case eBattleRewardType.Gold:
                {
                    if (goGold.activeSelf == false)
                        goGold.SetActive(true);
                    
                    // The gold count gets a "G" suffix: 500 shows as "500G".
                    labelGold.text = string.Format("{0}G", battleRewardCount);
                }
                break;

            case eBattleRewardType.Jewel:
                // The Jewel block is skipped when goJewel is not assigned, which leaves nothing
                // visible for that kind.
                if (goJewel != null)
                {
                    if (goJewel.activeSelf == false)
                        goJewel.SetActive(true);
                    
                    labelJewel.text = string.Format("{0}", battleRewardCount);
                }
                
                break;

            case eBattleRewardType.Material:
                {
                    if (goMaterial.activeSelf == false)
                        goMaterial.SetActive(true);

                    string matSpriteName = Util.GetMaterialTypeBySpriteName((eMaterialType)this.battleRewardSubType);
                    spriteMaterial.spriteName = matSpriteName;

                    // A count of 1 or less shows no label, and 3 shows "x3". Elements follow the
                    // same rule.
                    if (this.battleRewardCount > 1)
                    {
                        labelMaterial.text = string.Format("x{0}", battleRewardCount);
                    }
                    else
                    {
                        labelMaterial.text = string.Empty;
                    }

                    spriteMaterial.MakePixelPerfect();
                }                
                break;

            case eBattleRewardType.Element:
                {
                    if (goElement.activeSelf == false)
                        goElement.SetActive(true);

                    spriteElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)battleRewardSubType);                    

                    if (this.battleRewardCount > 1)
                    {
                        labelElement.text = string.Format("x{0}", battleRewardCount);
                    }
                    else
                    {
                        labelElement.text = string.Empty;
                    }
                }                
                break;

            case eBattleRewardType.Hero:
                {
                    if (goHero.activeSelf == false)
                        goHero.SetActive(true);

                    // The hero icon prefab is created under goHero on first use and reused after
                    // that. A DragEventSender is added only when the prefab does not already have
                    // one.
                    if (scriptHeroIconMgr == null)
                    {
                        GameObject goIcon = Util.AddPrefabsObject("UI/prefHeroIcon", goHero.transform);
                        scriptHeroIconMgr = goIcon.GetComponent<UIHeroIconMgr>();

                        if (goIcon.GetComponent<DragEventSender>() == null)
                            goIcon.AddComponent<DragEventSender>();
                    }
                    // A new P3Character is built from the hero id in the sub type, only to feed
                    // the icon.
                    P3Character character = new P3Character();
                    character.SetNewInfo(this.battleRewardSubType, false, false);
                    scriptHeroIconMgr.Init(character, false, null, null, false, false, true, true, false);
                }                
                break;

            case eBattleRewardType.Item:
                {
                    if (goItem != null)
                    {
                        if (goItem.activeSelf == false)
                            goItem.SetActive(true);

                        if (scriptItemIconMgr == null)
                        {
                            scriptItemIconMgr = Util.AddPrefabsObject("UI/prefItemIcon", goItem.transform).GetComponent<UIItemIconMgr>();
                            if (scriptItemIconMgr.GetComponent<DragEventSender>() == null)
                                scriptItemIconMgr.gameObject.AddComponent<DragEventSender>();
                        }

                        scriptItemIconMgr.Init(eEquipSlotType._None, this.battleRewardSubType, null, null);
                        // Turns off the item icon's own background sprite.
                        scriptItemIconMgr.spriteBG.enabled = false;

                        // 아이템의 경우 개수가 < 1 이면 그값 무시
                        if (this.battleRewardCount > 0)
                        {
                            // Unlike materials and elements, a count of 1 still shows as "x1", at
                            // font size 30.
                            scriptItemIconMgr.labelItemOpt.text = string.Format("x{0}", battleRewardCount);
                            scriptItemIconMgr.labelItemOpt.fontSize = 30;
                        }                        
                    }                    
                }
                break;

            case eBattleRewardType.UserExp:
                if (goUserExp != null)
                {
                    if (goUserExp.activeSelf == false)
                    {
                        goUserExp.SetActive(true);
                    }
                    
                    labelUserExp.text = string.Format("{0}", this.battleRewardCount);
                }
                break;

            // Kinds that have no block here, such as BP, only log the kind and leave every block
            // hidden.
            default:
                Debug.Log("@@@ UIBattleRewardListObjMgr.battleRewardType : " + this.battleRewardType);
                break;
        }
    }

    private void HideContents()
    {
        // goDP, goJewel, goItem and goUserExp may be left unassigned. goGold, goMaterial,
        // goElement and goHero must be assigned, or this method throws.
        if (goDP != null && goDP.activeSelf)
            goDP.SetActive(false);

        if (goGold.activeSelf)
            goGold.SetActive(false);

        if (goJewel != null && goJewel.activeSelf)
            goJewel.SetActive(false);

        if (goMaterial.activeSelf)
            goMaterial.SetActive(false);

        if (goElement.activeSelf)
            goElement.SetActive(false);

        if (goHero.activeSelf)
            goHero.SetActive(false);

        if (goItem != null && goItem.activeSelf)
            goItem.SetActive(false);

        if (goUserExp != null && goUserExp.activeSelf)
            goUserExp.SetActive(false);
    }

    public void UpdateCheck()
    {
        if (_tiKakaoInviteReward == null)
            return;
       
        // 요구 카운트
        if ( _tiKakaoInviteReward.req_func_person <= P3GameMgr.Instance.friendListMgr.GetKakaoFriendInvitedCount())
        {
            // The reward counts as reached when the invite count is at least the required count.
            // With 3 required, 3 invites show the check and hide the background, while 2 invites
            // show the background without the check.
            spriteBG.gameObject.SetActive(false);
            spriteCheck.gameObject.SetActive(true);
        }
        else
        {
            spriteBG.gameObject.SetActive(true);
            spriteCheck.gameObject.SetActive(false);
        }       
    }
}
