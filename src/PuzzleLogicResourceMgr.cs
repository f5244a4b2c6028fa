/*
 * Deactivates each of the two assigned block prefab objects when the component wakes, skipping
 * either field that is unassigned.
 */
using UnityEngine;

public class PuzzleLogicResourceMgr : MonoBehaviour
{
    public GameObject pref_block;
    public GameObject pref_tiny_block;

    void Awake()
    {
        if (pref_block != null)
        {
            pref_block.SetActive(false);
        }
        if (pref_tiny_block != null)
        {
            pref_tiny_block.SetActive(false);
        }
    }
}
