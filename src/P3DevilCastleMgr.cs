public class P3DevilCastleMgr
{
}
