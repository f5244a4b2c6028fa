/*
 * Handler signature taking a sender and an AddingNewEventArgs for the added item.
 */
using System.ComponentModel;
namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
