using UnityEngine;

/// <summary>
/// Assigning a tile out of an array copies it, so changes made to the copy must be written back to
/// the array slot.
/// </summary>
public struct sTile
{
    // 타일의 타입이 3개. ( 바닥 / 아이템 / 던전 진입구(보물상자, 함정) )
    public BlockState   TileLayer_1;
    public BlockState   ItemLayer_2;
    public BlockState   LockLayer_3;

    public int index;               // 진행될 층 번호
    public int sub_index;           // 진행될 하위 층 번호

    public int monster_max;         // 전투 할 몬스터의 수
    public int sub_monster_max;     // 층 단위 클리어 미션 몬스터의 수

    public int team_level;          // 권장레벨

    public int burning_count;       // 재화 적립 횟수
    public float combo_damage;      // 최대 콜 획득
    public float field_damage;      // 최대 필드 획득

    public bool is_super_monster;   // 지압인지 확인한다.

    /// <summary>
    /// This is a reference, so every copy of a tile shares the same GameObject.
    /// </summary>
    public GameObject burning_text; // 텍스트 횟수 / 콜 획득의 접근용

    public int block_element;
    public int element_item_type; // 이 타일에 들어있는 속성석의 속성정보. 

    public bool IsOpen; // 확인하지 않은 타일

    #region (주위의 인덱스 번호 기록)

    public int pos;
	public int left;
	public int right;
	public int up;
	public int down;
    #endregion
}
