/// <summary>
/// Music tracks: the index of P3MusicPlayer's file names and clip cache (17 slots, Logo 0 to GUILD_VS_GUILD
/// 16). The other names play one of those tracks.
/// </summary>
public enum eP3MusicType
{
	Logo = 0,
	Election,
	Main,
	Shop,
	Merit,
	Battle,
	Boss_Intro,
	Boss,
	MILLITARY_BATTLE,
	HELL_THE_WAVE_DUNGEON,
	Mission,
	B_LOOP_BOSS,
	Loop_Boss,
	B_BOSS,
	TITLE_MUSIC,
	INQUISITION,
	GUILD_VS_GUILD,

	Summon = Merit,
	BossIntro = Boss_Intro,
	BossLoop = Boss,
	HardBattle = HELL_THE_WAVE_DUNGEON,
	WeekBattle = MILLITARY_BATTLE,
	PVP_Japan = GUILD_VS_GUILD,
	SuperMonBattle = B_LOOP_BOSS,
	Giant = B_BOSS,
	Wave = INQUISITION,
	Wave_Japan = INQUISITION,
}
