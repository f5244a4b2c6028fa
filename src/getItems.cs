using UnityEngine;

// 아이템을 갯수만큼의 obj 생성 큐로 바꾼다.
public struct getItems
{
    /// <summary>
    /// This is a struct, so editing a copied entry leaves the queued one unchanged.
    /// </summary>
    public int pos;
    public int icode;
    public int icount;
    public float delay;
}
