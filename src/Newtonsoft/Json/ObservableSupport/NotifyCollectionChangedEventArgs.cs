/*
 * Handler signature taking a sender and a NotifyCollectionChangedEventArgs describing the change.
 */
using System.Collections.Specialized;
namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
