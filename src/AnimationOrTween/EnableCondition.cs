namespace AnimationOrTween
{
    /// <summary>
    /// Animation enable condition.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0 and therefore the default value.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
