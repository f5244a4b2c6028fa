/*
 * Callbacks turning one input into a value, untyped or typed TJson-to-TValue.
 */
namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
