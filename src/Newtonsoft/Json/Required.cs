/*
 * How strictly a member must appear: Default, AllowNull or Always, 0 to 2.
 */
namespace Newtonsoft.Json
{
    public enum Required
    {
        Default = 0,
        AllowNull = 1,
        Always = 2,
    }
}
