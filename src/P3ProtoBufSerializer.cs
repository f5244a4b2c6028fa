/*
 * Serializes into and out of a MemoryStream through one shared DataSerializer, casting the
 * deserialized object to the requested type T.
 */
using UnityEngine;
using ProtoBuf;

public static class P3ProtoBufSerializer
{
    static DataSerializer m_serializer = new DataSerializer();

    public static void Serialize<T>(System.IO.MemoryStream mem, T obj) 
    {
        m_serializer.Serialize(mem, obj);
    }

    public static T Deserialize<T>(System.IO.MemoryStream mem)
    {
        return (T)m_serializer.Deserialize(mem, null, typeof(T));
    }
}
