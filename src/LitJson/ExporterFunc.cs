/*
 * Callbacks that write one object, untyped or typed, to a JsonWriter.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
