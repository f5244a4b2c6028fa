/// <summary>
/// What a letter carries: the post's attach type (dralelor.ePostAddType, which P3Letter copies into
/// it), so each member has the number of the post type of the same name. _End follows the last post
/// type.
/// </summary>
public enum eLetterAttachType
{
	DP = (int)dralelor.ePostAddType.DP,
	BP = (int)dralelor.ePostAddType.BP,
	Material = (int)dralelor.ePostAddType.Material,
	Item = (int)dralelor.ePostAddType.Item,
	Hero = (int)dralelor.ePostAddType.Hero,
	GoldBoost = (int)dralelor.ePostAddType.GoldBoost,
	Gold = (int)dralelor.ePostAddType.Gold,
	Jewel = (int)dralelor.ePostAddType.Jewel,
	ChangeEtherTicket = (int)dralelor.ePostAddType.ChangeEtherTicket,
	_None = (int)dralelor.ePostAddType._None,
	NONE = _None,
	Element = (int)dralelor.ePostAddType.Element,
	UserExp = (int)dralelor.ePostAddType.UserExp,
	SummonStone = (int)dralelor.ePostAddType.SummonStone,
	HeroEnchantStone = (int)dralelor.ePostAddType.HeroEnchantStone,
	SoulSummonStone = (int)dralelor.ePostAddType.SoulSummonStone,
	EtherSummonStone = (int)dralelor.ePostAddType.EtherSummonStone,
	ItemSummonStone = (int)dralelor.ePostAddType.ItemSummonStone,
	SimulationTicket = (int)dralelor.ePostAddType.SimulationTicket,
	ExpBoost = (int)dralelor.ePostAddType.ExpBoost,
	FixedCharge = (int)dralelor.ePostAddType.FixedCharge,
	OnlyMsg = (int)dralelor.ePostAddType.OnlyMsg,
	ChangeNick = (int)dralelor.ePostAddType.ChangeNick,
	PremiumSimulationTicket = (int)dralelor.ePostAddType.PremiumSimulationTicket,
	SP = (int)dralelor.ePostAddType.SP,
	USP = (int)dralelor.ePostAddType.USP,
	PP = (int)dralelor.ePostAddType.PP,
	InvenHeroSlot = (int)dralelor.ePostAddType.InvenHeroSlot,
	InvenItemSlot = (int)dralelor.ePostAddType.InvenItemSlot,
	SuperBossKey = (int)dralelor.ePostAddType.SuperBossKey,
	AbyssDungeonTicket = (int)dralelor.ePostAddType.AbyssDungeonTicket,
	CP = (int)dralelor.ePostAddType.CP,
	HeroChoice = (int)dralelor.ePostAddType.HeroChoice,

	_End = (int)dralelor.ePostAddType.HERO + 1,
}
