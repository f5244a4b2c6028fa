/*
 * Whether null values are written out or skipped when serializing.
 */
namespace Newtonsoft.Json
{
    public enum NullValueHandling
    {
        Include,
        Ignore
    }
}
