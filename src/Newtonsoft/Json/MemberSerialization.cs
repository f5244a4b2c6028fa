/*
 * Whether members serialize unless excluded (OptOut) or only when marked (OptIn).
 */
namespace Newtonsoft.Json
{
    public enum MemberSerialization
    {
        OptOut = 0,
        OptIn = 1,
    }
}
