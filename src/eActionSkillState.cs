public enum eActionSkillState
{
	/// <summary>
	/// Values are written out, so reordering these lines does not renumber members.
	/// </summary>
	WIDE_DAMAGE = 0, // 광역 데미지
	SINGLE_DAMAGE = 1, // 단일 데미지
	SINGLE_VAMPIRE = 2, // 단일 흡혈
	SINGLE_MESS = 3, // 단일 혼란
	SINGLE_BUFF = 4 // 단일 버프
}
