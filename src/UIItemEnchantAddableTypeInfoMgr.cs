/*
 * Shows which combat stat types an item can gain through enchanting. Awake prepares one row for
 * each stat type from 1 to 7, cloning row 1 for any missing entry, and labels each row with its
 * stat icon and name. Init then shows only the rows the item accepts, repositions the grid and
 * shifts it by the visible count.
 */
using UnityEngine;

public class UIItemEnchantAddableTypeInfoMgr : MonoBehaviour
{
    public UIGrid gridAddableCombatStatType;
    /// <summary>
    /// Index 0 is unused. Indices 1 to 7 match eCombatStatType values 1 to 7, and element 1 must be
    /// assigned because it is the template.
    /// </summary>
    public GameObject[] aGoAddableCombatStatType = new GameObject[8];

    void Awake()
    {
        for (int i = 1; i < 8; i++)
        {
            if (this.aGoAddableCombatStatType[i] == null)
            {
                // A missing row is copied from row 1 under the same parent, so the grid lays it
                // out with the others.
                this.aGoAddableCombatStatType[i] = Util.AddPrefabsObject(this.aGoAddableCombatStatType[1].gameObject,
                                                                         this.aGoAddableCombatStatType[1].transform.parent);
            }

            var scriptUIItemStatMiniMgr = this.aGoAddableCombatStatType[i].GetComponent<UIItemStatMiniMgr>();
            scriptUIItemStatMiniMgr.spriteStatIcon.spriteName = P3String.GetCombatStatIconFileName((eCombatStatType)i, false, false);
            scriptUIItemStatMiniMgr.labelStatValue.text = P3String.GetCombatStatTypeName((eCombatStatType)i);
        }
    }

    public void Init(P3Item item)
    {
        // A null item or null item data leaves the rows unchanged.
        if (item == null || item.tiItem == null)
        {
            return;
        }

        var count = 0;
        for (var i = 1; i < 8; i++)
        {   
            if (item.IsAddableCombatStatType((eCombatStatType)i))
            {
                if (this.aGoAddableCombatStatType[i].activeSelf == false)
                {
                    this.aGoAddableCombatStatType[i].SetActive(true);
                }

                count++;
            }
            else
            {
                if (this.aGoAddableCombatStatType[i].activeSelf)
                {
                    this.aGoAddableCombatStatType[i].SetActive(false);
                }
            }
        }

        this.gridAddableCombatStatType.Reposition();
        // Shifts the grid left by half a cell for each visible row after the first. For example, 3
        // rows with cellWidth 100 give x = -(3-1)*50 = -100. With 0 rows, x becomes +cellWidth/2.
        this.gridAddableCombatStatType.transform.localPosition = new Vector3(-1 * (count - 1) * (this.gridAddableCombatStatType.cellWidth / 2), this.gridAddableCombatStatType.transform.localPosition.y, this.gridAddableCombatStatType.transform.localPosition.z);
    }
}
