/*
 * Leaderboard scopes: GLOBAL is 0 and FRIENDS is 1, unlike GK_CollectionType.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
