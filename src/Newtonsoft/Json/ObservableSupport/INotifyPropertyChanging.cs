/*
 * Exposes a PropertyChanging event using the PropertyChangingEventHandler signature shown
 * alongside.
 */
namespace Newtonsoft.Json.ObservableSupport
{
    public interface INotifyPropertyChanging
    {
        event PropertyChangingEventHandler PropertyChanging;
    }
}
