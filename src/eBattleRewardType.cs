// 2015.5.7 배틀 보상 타입

public enum eBattleRewardType
{
	_None,

	Gold,
	Material,
	Element,
	Token,
	Hero,
	Use,		// 소모품
	Jewel,
	SummonStone,// 소환석
	UserExp,	// UserExp
	Item,		// 아이템/장비
	HeroEnchantStone,	// 영웅 강화석
	SoulSummonStone,
	EtherSummonStone,
	ItemSummonStone,
	SimulationTicket,	// 시뮬레이션용 티켓
	GoldBoost,	// 골드 획득량 증가 버프 보상
	ExpBoost,	// 경험치 획득량 증가 버프 보상
	FixedCharge,	// 정해진 충전물 타입 보상
	OnlyMsg,	// 숫자변동없이 메시지만 나타남.(우편함 시스템메시지)
	ChangeNick,	// 닉네임변경권
	PremiumSimulationTicket, // 프리미엄시뮬레이션티켓
	SP,			// 스킬 포인트 SkillPoint
	USP,		// 궁극기 스킬 포인트 UltimateSkillPoint
	PP,			// 드래곤파워 프렌드포인트
	InvenHeroSlot,	// 영웅인벤토리슬롯
	InvenItemSlot,	// 아이템인벤토리 슬롯
	SuperBossKey,	// 초월의방 열쇠
	AbyssDungeonTicket,	// 신의 지하 미궁 티켓
	CP,				// 클랜포인트
	ChangeEtherTicket,	// 소울전환권 // 2016.01.14
	HeroChoice,		// 특선영웅 선택권

	/// <summary>
	/// Box is pinned to 100, so DP, BP and PT are 101 to 103 and _End is 104, which is not a member
	/// count.
	/// </summary>
	Box = 100,
	DP,
	BP,
	PT,

	_End,

	// Reward kinds past _End.
	BossAmulet,
}
