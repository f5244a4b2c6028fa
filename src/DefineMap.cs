/// <summary>
/// The dungeon board as BattleNetworkLogic builds it: X_MAX (12) columns by 6 rows, MAX (72) blocks
/// indexed row * 12 + column, and the bits of a block's bit_flag. Each flag but the leader's is its
/// own bit, so adding two of them equals ORing them; 64 and 128 are used raw. The leader's battle is
/// a battle on the gate, the block the board reads as its key monster (eBlockBit _GATE with _EVENT).
/// </summary>
public static class DefineMap
{
	public const int X_MAX = 12;
	public const int Y_MAX = 6;
	public const int MAX = X_MAX * Y_MAX;

	public const int NORMAL = 1;
	public const int BOX = 2;
	public const int MOBBATTLE = 4;
	public const int LEADER_BATTLE = MOBBATTLE | 8;
	public const int START = 16;
	public const int MATERIAL = 32;
}
