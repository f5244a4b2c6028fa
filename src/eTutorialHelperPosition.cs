/*
 * Which side a tutorial helper appears on, left or right; 0 means none.
 */
using UnityEngine;

public enum eTutorialHelperPosition
{
    _None = 0,
    Left,
    Right
}
