namespace Newtonsoft.Json.Serialization
{
#if !(SILVERLIGHT || NETFX_CORE || PocketPC)

    /// <summary>
    /// Represents a method that constructs an object.
    /// </summary>
    /// <typeparam name="T">The object type to create.</typeparam>
    public delegate object ObjectConstructor<T>(params object[] args);

#endif
}
