/*
 * Holds a single drop's gold amount and item name, and renders them into a text line for a
 * PuzzleLogic component on the assigned target object. The drop is logged on every call, but the
 * text is only shown when a target has been set.
 */
using UnityEngine;

public class DropItem
{
    #region Private member
    private int gold = 0;
    private string item_string = string.Empty;
    #endregion

    #region Public Member
    public GameObject target_obj = null;
    #endregion

    //---------------------------------------------------------
    //Public Methods
    //---------------------------------------------------------
	public DropItem()
	{
	}
    //---------------------------------------------------------
    // Use
    //---------------------------------------------------------
    public void ShowItem()
    {
        Debug.Log("GET" + item_string);

        if (target_obj != null)
        {
            string show_string = string.Empty;
            if (gold > 0)
            {
                show_string += string.Format("{0} Gold", gold.ToString());
            }
            // The newline and item name are appended even when the gold part was skipped. For
            // example, gold 50 and item "X" give "50 Gold\nX ", and gold 0 gives "\nX ".
            show_string += string.Format("{0}{1} ", "\n", item_string);

            // The target must carry a PuzzleLogic component; otherwise GetComponent yields null
            // and this call throws.
            target_obj.GetComponent<PuzzleLogic>().ShowBoxItem(show_string);
        }
    }
    //---------------------------------------------------------
    // Get/Set
    //---------------------------------------------------------
    public string ITEM_NAME
    {
        get { return item_string; }

        set { item_string = value; }
    }

    public int GOLD
    {
        get { return gold; }

        set { gold = value; }
    }
}
