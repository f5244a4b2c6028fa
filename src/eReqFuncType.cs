/// <summary>
/// req_func values the quest list shows as floor and material counts, the same numbers as
/// NormalTowerClear and ItemCount of eQuestReqType.
/// </summary>
public enum eReqFuncType
{
	FloorClear = (int)eQuestReqType.NormalTowerClear,
	MaterialClear = (int)eQuestReqType.ItemCount,
}
