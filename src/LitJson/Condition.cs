/*
 * Five internal conditions: in an array or object, property or not, value.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
