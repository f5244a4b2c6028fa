/*
 * What serializing does on a self-referencing loop: error, skip, or write it.
 */
namespace Newtonsoft.Json
{
    public enum ReferenceLoopHandling
    {
        Error = 0,
        Ignore = 1,
        Serialize = 2,
    }
}
