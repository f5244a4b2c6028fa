// Stand-in of NGUI's UIWrapContent: the game only holds a reference to one; nothing of it is called.
using UnityEngine;

public class UIWrapContent : MonoBehaviour {
}
