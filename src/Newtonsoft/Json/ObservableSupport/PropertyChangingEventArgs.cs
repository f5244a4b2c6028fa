/*
 * Handler signature taking a sender and a PropertyChangingEventArgs naming the property.
 */
using System.ComponentModel;
namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
