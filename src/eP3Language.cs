/// <summary>
/// Languages, by number the index of the per-language arrays (11 slots, _None 0 the fallback) and by
/// name the suffix of the tables' text fields (name_en…), in the tables' field order; _unknow ends them.
/// </summary>
public enum eP3Language
{
	_None = 0,
	NONE = _None,
	ko = 1,
	en,
	zh,
	ja,
	ar,
	fr,
	de,
	it,
	pt,
	es,
	_unknow,
}
