/*
 * Game request kinds: a gift is 1 and a wish is 2.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
