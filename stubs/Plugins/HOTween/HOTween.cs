// Stand-in of HOTween's Holoville.HOTween namespace: a file names it in a using line only and calls none of its tweens.
namespace Holoville.HOTween {
}
