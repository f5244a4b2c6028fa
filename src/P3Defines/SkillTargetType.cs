namespace P3Defines
{
    // A skill's target side as NewBattleBase.SkillTargetType holds it (eSkillTargetType's values).
    public static class SkillTargetType
    {
        public const int Enemy = (int)eSkillTargetType.Enemy;
        public const int Ally = (int)eSkillTargetType.Ally;
        public const int Self = (int)eSkillTargetType.Self;
    }
}
