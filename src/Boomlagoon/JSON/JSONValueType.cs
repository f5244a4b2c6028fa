/*
 * Names the six JSON value kinds, from String through Null.
 */
namespace Boomlagoon.JSON
{
    public enum JSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}
