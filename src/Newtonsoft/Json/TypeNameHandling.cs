/*
 * Type-name flags; All is Objects|Arrays = 3, while Auto is its own bit, 4.
 */
using System;

namespace Newtonsoft.Json
{
    [Flags]
    public enum TypeNameHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        Auto = 4,
        All = Objects | Arrays,
    }
}
