/*
 * Exposes a CollectionChanged event for observers of changes to a collection.
 */
namespace Newtonsoft.Json.ObservableSupport
{
    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
