/*
 * Whether deserializing reuses existing objects, replaces them, or decides automatically.
 */
namespace Newtonsoft.Json
{
    public enum ObjectCreationHandling
    {
        Auto = 0,
        Reuse = 1,
        Replace = 2
    }
}
