/// <summary>
/// product_type and coin_type columns of the shop table.
/// </summary>
public enum eShopProductType
{
	_None = 0,
	Cash = 1,
	Jewel,
	Gold,
	DP,
	BP,
	SP,
	PP,
	CPP,
	Hero,
	Item,
	Package,
	HeroSlot,
	InvenSlot,
	WantedKey,
	SimulationKey,
	PremiumSimulationKey,
	Simulation,
	Speedx4,
	GoldBoost,
	ExpBoost,
	FixedCharge,
	ChangeNick,
	ChangeEtherTicket,
	Comeback,
}
