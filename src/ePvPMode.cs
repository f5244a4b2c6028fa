/// <summary>
/// Battle scene kinds as the chat compares them: NONE is no battle running.
/// </summary>
public static class ePvPMode
{
	public const BattleSceneDefine.cSceneType NONE = BattleSceneDefine.cSceneType.eNone;
}
