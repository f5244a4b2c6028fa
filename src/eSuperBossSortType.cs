/// <summary>
/// Level is 1 and MinHP is 2, and zero stays _None.
/// </summary>
public enum eSuperBossSortType
{
    _None = 0,
    Level,      // 레벨 순
    MinHP,      // 최저 HP순
    _End
}
