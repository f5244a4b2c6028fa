/*
 * Whether JSON members with no matching target member are ignored or errors.
 */
namespace Newtonsoft.Json
{
    public enum MissingMemberHandling
    {
        Ignore,
        Error
    }
}
