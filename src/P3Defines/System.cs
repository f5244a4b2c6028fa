namespace P3Defines
{
    // 시스템 설정.
    public static class System
    {
        // Animation objects are loaded from Resources, not from asset bundles.
        public const bool USE_ASSETBUNDLE = false;
        // Hero animation objects load at once, not through the queued coroutine.
        public const bool USE_COROUTINE_WHEN_HERO_LOADING = false;
        // Only the current party's heroes are loaded for the main scene.
        public const bool USE_CURRENT_PARTY_ONLY_WHEN_HERO_LOADING = true;
        // 1: over-exp is used and the items' growth points are not shown (no longer used).
        public const int USE_OVER_EXP_OR_GROWTH_POINT = 1;
    }
}
