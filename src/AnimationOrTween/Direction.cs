namespace AnimationOrTween
{
    /// <summary>
    /// Animation play direction.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Toggle is 0, so a default Direction is Toggle, not Forward.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
