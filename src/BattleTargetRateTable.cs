/// <summary>
/// Holds four rates and counts the zero entries. Returns 0 whenever the first two rates are both
/// positive: (5,3,0,0) gives 0, while (5,0,0,2) gives 2.
/// </summary>
public class BattleTargetRateTable
{
    public int[] arrRateTable = new int[4];

    public BattleTargetRateTable(int rate1, int rate2, int rate3, int rate4)
    {
        arrRateTable[0] = rate1;
        arrRateTable[1] = rate2;
        arrRateTable[2] = rate3;
        arrRateTable[3] = rate4;
    }

    public int GetEmptyCount()
    {
        int nCount = 0;
        if ((arrRateTable[0] > 0) && (arrRateTable[1] > 0))
        {
            return nCount;
        }

        for (int i = 0; i < 4; ++i)
        {
            if (arrRateTable[i] == 0)
            {
                nCount++;
            }
        }

        return nCount;
    }
}
