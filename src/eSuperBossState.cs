/// <summary>
/// Super-boss fight state: in battle, won or lost, bounded by _None and _End.
/// </summary>
public enum eSuperBossState
{
    _None = 0,
    Battle,
    Win,        // 승리
    Lose,       // 패배
    _End
}
