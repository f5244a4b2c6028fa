namespace P3Defines
{
    // A skill's scope as NewBattleBase.SkillScopeType holds it (eSkillScopeType's values).
    public static class SkillScopeType
    {
        public const int Single = (int)eSkillScopeType.Single;
        public const int All = (int)eSkillScopeType.All;
    }
}
