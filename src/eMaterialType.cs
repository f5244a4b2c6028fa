/// <summary>
/// Materials, the index of the material count arrays (11 slots): Crystal 1 to Creria 10. None, NONE,
/// Null and Max mean no material, which GetMaterialTypeByItemIndex answers with.
/// </summary>
public enum eMaterialType
{
	_None = 0,
	None = _None,
	NONE = _None,
	Null = _None,
	Max = _None,

	Crystal = 1,
	Ruby,
	Diamond,
	Iron,
	Mithril,
	Oriharcon,
	Topaz,
	BlackPerl,
	Adamantium,
	Creria,
}
