/*
 * Chooses whether a non-public default constructor may be used; Default is 0.
 */
namespace Newtonsoft.Json
{
    public enum ConstructorHandling
    {
        Default = 0,
        AllowNonPublicDefaultConstructor = 1,
    }
}
