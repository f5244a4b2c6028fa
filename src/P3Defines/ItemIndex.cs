namespace P3Defines
{
    // 아이템 정보.
    public static class ItemIndex
    {
        /// <summary>
        /// These values are not in numeric order, so scan them all before adding a code to avoid a
        /// duplicate.
        /// </summary>
        public const int EXP_UP = 1;             // 성장의 비약.
        public const int ADD_SLOT = 50;          // 갑옷 추가 슬롯.
        public const int DISMISS_CHARACTER = 37; // 제명서.
        public const int LEVEL_DOWN = 51;        // 인공 정령석.

        public const int CHANGE_EHTER_TICKET = 503; // 인출권.
        public const int CONVERT_POINT = 504;       // 컨버트 포인트.
    }
}
