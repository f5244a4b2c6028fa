/*
 * Five collection change kinds, numbered 0 for Add through 4 for Reset.
 */
namespace Newtonsoft.Json.ObservableSupport
{
    public enum NotifyCollectionChangedAction
    {
        Add = 0,
        Remove = 1,
        Replace = 2,
        Move = 3,
        Reset = 4,
    }
}
