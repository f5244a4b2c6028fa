/// <summary>
/// Grades take 1 to 4 in listed order, and _End is 5.
/// </summary>
public enum eSkillGrade
{
    _None = 0,
    Normal,     // 일반.
    Rare,       // 희귀.
    Unique,     // 고유.
    Mix,        // 기타(이벤트나 튜토리얼)
    _End,
}
