/*
 * Counts gold, silver and wood boxes as three independent integers. Values are read and written
 * through properties, and ResetBox zeroes all three.
 */
using UnityEngine;

public class ItemBox
{
    #region Private memebers
    private int gold_box = 0;
    private int silver_box = 0;
    private int wood_box = 0;


    #endregion

    //---------------------------------------------------------
    //Public Methods
    //---------------------------------------------------------
	public ItemBox()
	{
	}

    /// <summary>
    /// Sets all three counts back to zero; the constructor leaves them at their zero initial
    /// values.
    /// </summary>
    public void ResetBox()
    {
        gold_box = 0;
        silver_box = 0;
        wood_box = 0;
    }

    public int GoldBox
    {
        get
        {
            return gold_box;
        }

        set
        {
            gold_box = value;
        }
    }

    public int SilverBox
    {
        get { return silver_box; }

        set { silver_box = value; }
    }

    public int WoodBox
    {
        get { return wood_box; }

        set { wood_box = value; }
    }
}
