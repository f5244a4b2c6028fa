using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The giant boss of an event (P3EventDungeonMgr keeps one per event): table index, level, the HP
/// of its three parts and when the event ends.
/// </summary>
public class P3EventGiantBoss
{
	public ObscuredInt index = 0;
	public ObscuredInt level = 0;
	public ObscuredInt hp1 = 0;
	public ObscuredInt hp2 = 0;
	public ObscuredInt hp3 = 0;
	public System.DateTime dtExpireTime = System.DateTime.MinValue;

	public P3EventGiantBoss()
	{
	}
}
