/// <summary>
/// Static lookups that turn element, block-state and direction values into sprite names, flags and
/// grid index offsets for the map. Each element lookup maps the six elements to a fixed string and
/// falls back to a default for anything else. Block-state helpers sort states into monster, item
/// and icon groups. The grid helpers use one flat cell index: GetDirValue supplies neighbour
/// offsets, and GetNextIndex, which IsClickedCrossIndex relies on, rejects moves that leave the map
/// or wrap across a row edge.
/// </summary>
public class MapUtil
{

    public MapUtil()
    {
    }

    /// <summary>
    /// Any value outside the six listed elements, including _None, falls back to the Fire icon.
    /// </summary>
    public static string SetElement(eElement Element)
    {
        string ResultString = "Icon_Element001";
        switch (Element)
        {
            case eElement.Fire: ResultString = "Icon_Element001"; break;
            case eElement.Water: ResultString = "Icon_Element002"; break;
            case eElement.Land: ResultString = "Icon_Element003"; break;
            case eElement.Wind: ResultString = "Icon_Element004"; break;
            case eElement.Dark: ResultString = "Icon_Element005"; break;
            case eElement.Light: ResultString = "Icon_Element006"; break;
            default: ResultString = "Icon_Element001"; break;
        }

        return ResultString;
    }

    public static string GetElementOther(eElement Element)
    {
        string ResultString = "Icon_CardElement_s_001";
        switch (Element)
        {
            case eElement.Fire: ResultString = "Icon_CardElement_s_001"; break;
            case eElement.Water: ResultString = "Icon_CardElement_s_002"; break;
            case eElement.Land: ResultString = "Icon_CardElement_s_003"; break;
            case eElement.Wind: ResultString = "Icon_CardElement_s_004"; break;
            case eElement.Dark: ResultString = "Icon_CardElement_s_005"; break;
            case eElement.Light: ResultString = "Icon_CardElement_s_006"; break;
            default: ResultString = "Icon_CardElement_s_001"; break;
        }

        return ResultString;
    }

    public static string SetElement2(eElement Element)
    {
        string ResultString = "Icon_ElementCrystal001";
        switch (Element)
        {
            case eElement.Fire: ResultString = "Icon_ElementCrystal001"; break;
            case eElement.Water: ResultString = "Icon_ElementCrystal002"; break;
            case eElement.Land: ResultString = "Icon_ElementCrystal003"; break;
            case eElement.Wind: ResultString = "Icon_ElementCrystal004"; break;
            case eElement.Dark: ResultString = "Icon_ElementCrystal005"; break;
            case eElement.Light: ResultString = "Icon_ElementCrystal006"; break;
            default: ResultString = "Icon_ElementCrystal001"; break;
        }

        return ResultString;
    }

    /// <summary>
    /// The element arrives as an int and is cast, so any number without a matching enum case falls
    /// back to the Land sprite name.
    /// </summary>
    public static string GetFrameSpriteName(int element)
    {
        switch ((eElement)element)
        {
            case eElement.Dark:
                return "battle-05-back1";
            case eElement.Land:
                return "flower";
            case eElement.Fire:
                return "battle-03-back1";
            case eElement.Light:
                return "battle-06-back1";
            case eElement.Water:
                return "battla-02-back1";
            case eElement.Wind:
                return "battle-04-back1";
        }

        return "flower";
    }

    public static string GetBGSpriteName(int element)
    {
        switch ((eElement)element)
        {
            case eElement.Dark:
                return "battle-05-back2";
            case eElement.Land:
                return "tile_back";
            case eElement.Fire:
                return "battle-03-back2";
            case eElement.Light:
                return "battle-06-back2";
            case eElement.Water:
                return "battla-02-back2";
            case eElement.Wind:
                return "battle-04-back2";
        }

        return "tile_back";
    }

    /// <summary>
    /// Only index 1 maps to a state (ITEM_ROOT); every other index yields EMPTY.
    /// </summary>
    public static BlockState GetItemMapEnums(int index)
    {
        switch (index)
        {
            case 1: return BlockState.ITEM_ROOT;
        }

        return BlockState.EMPTY;
    }

    /// <summary>
    /// MONSTER, KEYMONSTER and ITEM_ROOT count as icon states. CHEST is an item state for
    /// IsItemState but is not an icon state here.
    /// </summary>
    public static bool IsIconItemState(BlockState blockstate)
    {
        switch (blockstate)
        {
            case BlockState.MONSTER:
            case BlockState.KEYMONSTER:
            case BlockState.ITEM_ROOT:
                return true;
        }

        return false;
    }

    public static bool IsMonsterState(BlockState blockstate)
    {
        switch (blockstate)
        {
            case BlockState.MONSTER:
            case BlockState.KEYMONSTER:
                return true;
        }

        return false;
    }

    public static bool IsItemState(BlockState blockstate)
    {
        switch (blockstate)
        {
            case BlockState.ITEM_ROOT:
            case BlockState.CHEST:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Up adds 12 and Right adds 1, so diagonal offsets combine them: RightTop is 12 + 1 = 13 and
    /// LeftBottom is -12 - 1 = -13. Any other direction returns 9999, and GetNextIndex answers -1
    /// for it through its bounds check or its final return.
    /// </summary>
    public static int GetDirValue(eBlockDir Dir)
    {
        switch (Dir)
        {
            case eBlockDir.RightTop: return 13;
            case eBlockDir.Right: return 1;
            case eBlockDir.RightBottom: return -11;
            case eBlockDir.Down: return -12;
            case eBlockDir.LeftBottom: return -13;
            case eBlockDir.Left: return -1;
            case eBlockDir.LeftTop: return 11;
            case eBlockDir.Up: return 12;
        }

        return 9999;
    }

    /// <summary>
    /// Only the four straight directions convert; any other eBlockCross value gives eBlockDir.None,
    /// whose neighbour lookup is always -1.
    /// </summary>
    public static eBlockDir ConvertToBlockDir(eBlockCross eCross)
    {
        switch (eCross)
        {
            case eBlockCross.Right: return eBlockDir.Right;
            case eBlockCross.Down: return eBlockDir.Down;
            case eBlockCross.Left: return eBlockDir.Left;
            case eBlockCross.Up: return eBlockDir.Up;
        }

        return eBlockDir.None;
    }

    /// <summary>
    /// Reports whether clickindex is a straight neighbour of curindex. It casts 0 through 3 to
    /// eBlockCross and asks GetNextIndex for each, so diagonal neighbours never match.
    /// </summary>
    public static bool IsClickedCrossIndex(int curindex, int clickindex)
    {
        int temp_index = -1;
        for (int i = 0; i <= 3; i++)
        {
            temp_index = GetNextIndex(curindex, MapUtil.ConvertToBlockDir((eBlockCross)i));
            if (temp_index == clickindex)
            {
                return true;
            }
        }

        return false;
    }

    public static int GetNextIndex(int index, eBlockDir eDir)
    {
        // The sum is first checked against the whole map. For Up and Down that check alone is
        // enough, because one row more or less stays in the same column.
        int nIndex = index + MapUtil.GetDirValue(eDir);

        if (nIndex >= GameEnums.MAP_SIZEX * GameEnums.MAP_SIZEY)
        {
            return -1;
        }

        if (nIndex < 0)
        {
            return -1;
        }

        switch (eDir)
        {
            case eBlockDir.Down:
            case eBlockDir.Up:
                {
                    return nIndex;
                }
            case eBlockDir.LeftBottom:
            case eBlockDir.Left:
            case eBlockDir.LeftTop:
                {
                    // Leftward moves are allowed only when the start cell is not in column 0. This
                    // stops the first cell of a row from wrapping Left into the end of the row
                    // below.
                    int xIndex = index % GameEnums.MAP_SIZEX;
                    if (xIndex > 0)
                    {
                        return nIndex;
                    }

                    return -1;
                }
            case eBlockDir.RightTop:
            case eBlockDir.Right:
            case eBlockDir.RightBottom:
                {
                    // Rightward moves need the start cell to be off the last column: for the last
                    // cell of a row, index + 1 is a multiple of MAP_SIZEX, which gives 0 and so
                    // -1.
                    int xIndex = (index + 1) % GameEnums.MAP_SIZEX;
                    if (xIndex > 0)
                    {
                        return nIndex;
                    }

                    return -1;
                }
        }

        return -1;
    }

    public static string GetBossLockObeName(eElement element)
    {
        switch (element)
        {
            case eElement.Dark:     { return "ball_a"; }
            case eElement.Land:     { return "ball_e"; }
            case eElement.Fire:     { return "ball_d"; }
            case eElement.Light:    { return "ball_c"; }
            case eElement.Water:    { return "ball_b"; }
            case eElement.Wind:     { return "ball_f"; }
        }

        return "empty";
    }

    /// <summary>
    /// Wind and Light both give the prefix 4_, and unlisted values fall back to the Land prefix 1_.
    /// </summary>
    public static string GetFloorColorName(eElement element)
    {
        switch (element)
        {
            case eElement.Dark: { return "6_"; }
            case eElement.Land: { return "1_"; }
            case eElement.Fire: { return "3_"; }
            case eElement.Light: { return "4_"; }
            case eElement.Water: { return "2_"; }
            case eElement.Wind: { return "4_"; }
        }

        return "1_";
    }

    /// <summary>
    /// Unlike the other element lookups, _None has its own code 07, which is also the fallback.
    /// </summary>
    public static string GetColorName(eElement element)
    {
        switch (element)
        {
            case eElement.Dark: { return "02"; }  //보라
            case eElement.Land: { return "05"; }  //노랑
            case eElement.Fire: { return "01"; }    //빨강
            case eElement.Light: { return "06"; } //하양
            case eElement.Water: { return "04"; } //파랑
            case eElement.Wind: { return "03"; }    //초록
            case eElement._None: { return "07"; }    //회색
        }

        return "07";
    }
    /// <summary>
    /// _None maps to the Land code 03, while unlisted values fall back to the Fire code 01.
    /// </summary>
    public static string GetBackColorName(eElement element)
    {
        switch (element)
        {
            case eElement.Fire: { return "01"; }
            case eElement.Water: { return "02"; }
            case eElement.Land: { return "03"; }
            case eElement.Wind: { return "04"; }
            case eElement.Dark: { return "05"; }
            case eElement.Light: { return "06"; }
            case eElement._None: { return "03"; }
        }

        return "01";
    }

    /// <summary>
    /// Returns true only when every bit of Bit is set in Block, so a mask with two bits needs both
    /// of them.
    /// </summary>
    public static bool IsHaveBlockBit(int Block, dralelor.eBlockBit Bit)
    {
        return ((Block & (int)Bit) == (int)Bit) ? true : false;
    }

    /// <summary>
    /// States with no listed sprite, such as EMPTY and ITEM_ROOT, give an empty string.
    /// </summary>
    public static string GetItemLayerSpriteName(BlockState _BlockState)
    {
        switch (_BlockState)
        {
            case BlockState.UP:         { return "door"; }
            case BlockState.KEYMONSTER: { return "boss"; }
            case BlockState.MONSTER:    { return "normal"; }
            case BlockState.CHEST:      { return "_CHESTBOX"; }
            case BlockState.TREE:       { return "breakblock"; }
            case BlockState.DARK:       { return "dark"; }
            case BlockState.NONE:       { return "none"; }
        }

        return string.Empty;
    }
}
