// Stand-in of OneSignal's bundled MiniJSON (namespace OneSignalPush.MiniJSON): the game only names the namespace and calls nothing in it.
namespace OneSignalPush.MiniJSON {
}
