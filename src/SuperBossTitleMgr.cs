/*
 * Shows or hides the super boss title and plays its "New Clip" animation from the start.
 * PlaySuperBossEnter fetches the BoneAnimation itself in case Start has not run yet.
 */
using UnityEngine;
using SmoothMoves;

public class SuperBossTitleMgr : MonoBehaviour
{
    BoneAnimation titleani;


    // Use this for initialization
    void Start()
    {
        titleani = GetComponent<BoneAnimation>();
    }

    public void PlaySuperBossEnter(bool is_show)
    {
        if(is_show == true)
        {
            gameObject.SetActive(true);
            if (titleani == null)
                titleani = GetComponent<BoneAnimation>();
            titleani.Play("New Clip", UnityEngine.PlayMode.StopAll);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    public float GetAniTime()
    {
        return titleani["New Clip"].length;
    }
};
