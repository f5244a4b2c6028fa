/// <summary>
/// States of the battle loop (NewBattleManager.NewGameState): 0 idle (the board takes clicks), 1
/// fighting (skills allowed), then the other stops of the loop.
/// </summary>
public enum GAME_STATE
{
	Idle = 0,
	Battle = 1,
	CharactorEntrance = 2,
	Stop = 4,
	Disconnect = 5,
}
