// Stand-in of the MiniJSON plug-in (namespace MiniJSON): the game only names the namespace and calls nothing in it.
namespace MiniJSON {
}
