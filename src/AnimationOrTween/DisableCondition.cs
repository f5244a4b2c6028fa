namespace AnimationOrTween
{
    /// <summary>
    /// Animation disable condition.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// DoNotDisable is 0, so a default value is DoNotDisable.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
