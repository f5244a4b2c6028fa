// Stand-in of the SimpleJSON plug-in (namespace SimpleJSON): the game only names the namespace and calls nothing in it.
namespace SimpleJSON {
}
