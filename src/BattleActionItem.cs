/// <summary>
/// One entry of a fighter's action queue (NewBattleAction): the step to play (an
/// eBattleActionState, kept as its int) and the info it plays with.
/// </summary>
public class BattleActionItem
{
	public int ActionType;
	public object itemObject;

	public void SetItem(eBattleActionState actionType, object item)
	{
		ActionType = (int)actionType;
		itemObject = item;
	}
}
