/*
 * Maps a Type to the JsonContract describing how it is serialized.
 */
using System;
namespace Newtonsoft.Json.Serialization
{
    public interface IContractResolver
    {
        JsonContract ResolveContract(Type type);
    }
}
