/*
 * Four modes for how a DateTime's kind is treated when it is serialized.
 */
namespace Newtonsoft.Json.Converters
{
    public enum JsonDateTimeSerializationMode
    {
        Local,
        Utc,
        Unspecified,
        RoundtripKind,
    }
}
