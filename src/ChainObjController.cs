/*
 * On start, plays a random clip from this object's BoneAnimation, picking an index from 0 up to
 * the last clip index.
 */
using UnityEngine;
using SmoothMoves;

public class ChainObjController : MonoBehaviour
{
    BoneAnimation aniObj;
    int MaxCount = 0;

    void Awake()
    {
        aniObj = GetComponent<BoneAnimation>();
        MaxCount = aniObj.GetClipCount() - 1;
    }

    void Start()
    {
        ChangeAni();
    }

    private void ChangeAni()
    {
        int randNum = Util.GetRandom(0, MaxCount);
        aniObj.Play(randNum);
    }
}
