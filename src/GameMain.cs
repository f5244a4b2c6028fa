/*
 * Turns a held press into per-frame scrolling. OnPress records which half of the screen is held.
 * Update then moves the floors, plays the party's move or idle animation, accumulates travelled
 * distance for monster spawning, and slides this object within a small range. Movement uses fixed
 * steps per frame. Time.timeScale is raised to 3 while moving and reset to 1 when idle, which
 * speeds time-based effects without changing the step size.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{
    // --------- Components ----------
    public GameObject PlayersRoot;
    public GameObject MonstersRoot;
    public GameObject FloorsRoot;
    public GameObject BackgroundsRoot;

    // ---------- Fields --------------
    public float MoveTick = 12.0f;
    /// <summary>
    /// Signed travel total: moving right adds MoveTick and moving left subtracts it.
    /// </summary>
    float MovedDistance = 0f;
    /// <summary>
    /// Spawn interval passed to GenerateMonster. With MoveTick at 12, 840 is 70 steps, so a monster
    /// can appear every 70 frames of travel.
    /// </summary>
    private int MonsterAppearFrequency = 840;
    Define.TouchState TouchState = Define.TouchState.TouchNone;


    //---------- Methods ---------------
    void Awake()
    {
        // vSync must be off for targetFrameRate to apply, which fixes how often the per-frame step
        // runs.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }
    void Start()
    {
        Time.timeScale = 3.0f;
    }
    void OnPress(bool isDown)
    {
        if (isDown != false)
        {
            Debug.Log("OnPress Position : " + Input.mousePosition.ToString());
            // Compares against the fixed ScreenWidth of 1280 rather than the device width, so the
            // split is at x = 640.
            if (Input.mousePosition.x > Define.ScreenWidth / 2.0f)
            {
                // The right half holds TouchRight (-1) and the left half TouchLeft (+1); release
                // returns to TouchNone.
                TouchState = Define.TouchState.TouchRight;
            }
            else
            {
                TouchState = Define.TouchState.TouchLeft;
            }
        }
        else
        {
            TouchState = Define.TouchState.TouchNone;
        }
    }
    void Update()
    {
        switch (TouchState)
        {
            case Define.TouchState.TouchLeft:
                {
                    FloorsRoot.GetComponent<FloorsManager>().MoveLeft(MoveTick);
                    PlayersRoot.GetComponent<PlayersManager>().PlayMoveAni((int)TouchState);
                    MovedDistance -= MoveTick;

                    // Spawns at the left end tile under the same distance rule, so the total must
                    // still be at least 800.
                    MonstersRoot.GetComponent<MonstersManager>().GenerateMonster(FloorsRoot.GetComponent<FloorsManager>().GetLeftEndFloor(), MovedDistance, (int)TouchState, MonsterAppearFrequency);

                    // Slides this object left one step per frame, clamped so x never goes below
                    // -72.
                    float leftX = Mathf.Max(gameObject.transform.localPosition.x - MoveTick, Define.MovingCameraDistance);
                    float leftY = gameObject.transform.localPosition.y;
                    float leftZ = gameObject.transform.localPosition.z;
                    gameObject.transform.localPosition = new Vector3(leftX, leftY, leftZ);

                    Time.timeScale = 3.0f;
                    break;
                }
            case Define.TouchState.TouchRight:
                {
                    FloorsRoot.GetComponent<FloorsManager>().MoveRight(MoveTick);
                    PlayersRoot.GetComponent<PlayersManager>().PlayMoveAni((int)TouchState);
                    MovedDistance += MoveTick;

                    MonstersRoot.GetComponent<MonstersManager>().GenerateMonster(FloorsRoot.GetComponent<FloorsManager>().GetRightEndFloor(), MovedDistance, (int)TouchState, MonsterAppearFrequency);

                    // Clamped at +72, the mirror of the left limit.
                    float rightX = Mathf.Min(gameObject.transform.localPosition.x + MoveTick, -Define.MovingCameraDistance);
                    float rightY = gameObject.transform.localPosition.y;
                    float rightZ = gameObject.transform.localPosition.z;
                    gameObject.transform.localPosition = new Vector3(rightX, rightY, rightZ);

                    Time.timeScale = 3.0f;
                    break;
                }
            case Define.TouchState.TouchNone:
                {
                    PlayersRoot.GetComponent<PlayersManager>().PlayIdleAni();

                    // After release, x eases back toward 0 by a quarter step per frame (3 units at
                    // MoveTick 12) from either side. Max and Min stop it exactly at 0.
                    if (gameObject.transform.localPosition.x > 0)
                    {
                        float fDefalutX = Mathf.Max(gameObject.transform.localPosition.x - MoveTick / 4, 0);
                        float fDefalutY = gameObject.transform.localPosition.y;
                        float fDefalutZ = gameObject.transform.localPosition.z;
                        gameObject.transform.localPosition = new Vector3(fDefalutX, fDefalutY, fDefalutZ);
                    }
                    else
                    {
                        float fDefalutX = Mathf.Min(gameObject.transform.localPosition.x + MoveTick / 4, 0);
                        float fDefalutY = gameObject.transform.localPosition.y;
                        float fDefalutZ = gameObject.transform.localPosition.z;
                        gameObject.transform.localPosition = new Vector3(fDefalutX, fDefalutY, fDefalutZ);
                    }

                    Time.timeScale = 1.0f;
                    break;
                }
        }

    }

}
