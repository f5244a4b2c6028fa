/// <summary>
/// item_opt_type column of the item table.
/// </summary>
public enum eItemOptType
{
	ExMeleeDamage = 1,
	ExMeleeDamageReduce,
	Critical,
	Evade,
	Gold,
	Exp,
}
