/*
 * Positions a puzzle panel so the navi position stays in view, in local units scaled by tile_width
 * and tile_height from the shared puzzle logic. GetPanelPos computes a target from the navi column
 * and movement direction. MovePanel_X snaps to that target and CameraWalk tweens to it, and both
 * store it in real_pos. A drag moves the panel directly through CameraScroll, and releasing the
 * press calls CameraReturn to tween back to real_pos. is_move_camera stays true from a scroll
 * until a timed StoppedCamera call after the return.
 */
using UnityEngine;

public class PuzzlePanelMgr : MonoBehaviour
{
    /// <summary>
    /// Column margin kept between the navi column and the panel edges before the panel starts
    /// following.
    /// </summary>
    private const int camera_magin = 2;

    /// <summary>
    /// Right-hand column bound for GetPanelPos and CameraScroll; a value of 6 or less pins the
    /// panel to column 0.
    /// </summary>
    private int camera_x = 12;
    private int camera_y;
    private int camera_height = 6;

    /// <summary>
    /// Column offset last chosen by GetPanelPos, or 0 until it first runs.
    /// </summary>
    private int now_camera_x;
    /// <summary>
    /// Resting position that CameraReturn tweens back to; every positioning method rewrites it.
    /// </summary>
    private Vector3 real_pos;
    private bool is_move_camera;

    void Start()
    {
        real_pos = transform.localPosition;
    }

    void Update()
    {
    }

    public void SetCameraX(int x)
    {
        camera_x = x;
    }

    public void SetCameraY(int start_y, int size_y)
    {
        camera_y = start_y;
        camera_height = size_y;
    }

    public int GetNowCameraPosX()
    {
        return now_camera_x;
    }

    public int GetCameraBaseX()
    {
        int tile_width = P3GlobalBattleDatas._puzzlelogic.tile_width;
        // The result is the constant 6 times tile_width, e.g. 480 when tile_width is 80.
        return 6 * tile_width;
    }

    public Vector3 GetPanelPos(Vector3 navi_pos, bool direction_left)
    {
        int navi_x = (int)navi_pos.x;
        int tile_width = P3GlobalBattleDatas._puzzlelogic.tile_width;

        Vector3 local_pos = gameObject.transform.localPosition;
        int move_x = (int)local_pos.x;

        // Example with camera_x 12 and tile_width 80: navi_x 2 gives 2-2=0, so the offset is 0 and
        // x becomes 240.
        if (navi_x - camera_magin <= 0)
        {
            move_x = 0;
            now_camera_x = 0;
        }
        else if (navi_x + camera_magin >= camera_x - camera_magin)
        {
            if (6 >= camera_x)
            {
                move_x = 0;
                now_camera_x = 0;
            }
            else
            {
                now_camera_x = camera_x - 6;
                move_x = now_camera_x * tile_width;
            }
        }
        else if (direction_left)
        {
            // Moving left keeps the margin on the left: navi_x 5 gives offset 3 and x 0, while
            // moving right gives offset 2 and x 80.
            now_camera_x = navi_x - camera_magin;
            move_x = now_camera_x * tile_width;
        }
        else
        {
            now_camera_x = navi_x - camera_magin - 1;
            move_x = now_camera_x * tile_width;
        }

        // tile_width/2 is integer division, so an odd width loses half a unit here.
        local_pos.x = 6 * (tile_width / 2) - move_x;
        local_pos.y = GetCameraY();
        return local_pos;
    }

    private float GetCameraY()
    {
        float panelY = 0;
        float base_y = 30;
        int start_y = camera_y;
        int h = camera_height;
        int ratio = P3GlobalBattleDatas._puzzlelogic.tile_height;
        // (6 - h) / 2 is integer division: h 3 with start_y 0 gives 1*ratio + 30, and h 6 with
        // start_y 0 gives 30.
        panelY = ((6 - h) / 2 - start_y) * ratio;
        return panelY + base_y;
    }

    public void MovePanel_X(Vector3 navi_pos, bool direction_left)
    {
        Vector3 dest_panel_pos = GetPanelPos(navi_pos, direction_left);
        gameObject.transform.localPosition = dest_panel_pos;
        real_pos = dest_panel_pos;
    }

    public bool IsMoveCamera()
    {
        return is_move_camera;
    }

    public void CameraWalk(int naviPos, int lastPos, iTween.EaseType easeType, float time)
    {
        Vector3 nowPos = P3GlobalBattleDatas._puzzlelogic.GetPosition(naviPos);
        Vector3 lastPosition = P3GlobalBattleDatas._puzzlelogic.GetPosition(lastPos);
        bool arrowL = true;
        // Direction counts as left unless the new position lies strictly to the right, so equal x
        // values follow the left rule.
        if (nowPos.x > lastPosition.x)
        {
            arrowL = false;
        }

        Vector3 compPos = GetPanelPos(nowPos, arrowL);
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", compPos.x,
            "y", compPos.y,
            "z", compPos.z,
            "easeType", easeType,
            "islocal", true,
            "time", time,
            "oncomplete", "actionComplete",
            "oncompletetarget", gameObject
          ));

        // real_pos takes the target before the tween finishes, so a CameraReturn during the walk
        // aims at the destination.
        real_pos = compPos;
    }

    public void CameraScroll(Vector2 delta)
    {
        Vector3 screen_pos = gameObject.transform.localPosition;
        // Only x follows the drag, and the transform itself is not clamped, so the panel can be
        // dragged past the limits.
        screen_pos.x += delta.x;
        gameObject.transform.localPosition = screen_pos;
        real_pos = screen_pos;

        // Limits match GetPanelPos: with camera_x 12 and tile_width 80, max_x is 240 and min_x is
        // -480+240 = -240.
        float max_x = 6 * P3GlobalBattleDatas._puzzlelogic.tile_width / 2;
        float min_x = (6 - camera_x) * P3GlobalBattleDatas._puzzlelogic.tile_width + max_x;

        // When camera_x is 6 or less, real_pos is always pinned to max_x, so a release snaps the
        // panel back there.
        if ((real_pos.x > max_x) ||
            (6 >= camera_x))
        {
            real_pos.x = max_x;
        }
        else if (real_pos.x < min_x)
        {
            real_pos.x = min_x;
        }

        Debug.Log("CameraScroll");
        is_move_camera = true;
    }

    private void StoppedCamera()
    {
        is_move_camera = false;
    }

    public void CameraReturn()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", real_pos.x,
            "y", real_pos.y,
            "z", real_pos.z,
            "easeType", iTween.EaseType.easeOutQuad,
            "islocal", true,
            "time", 0.2f
          ));

        // Cancelling restarts the timer, so is_move_camera stays true until the delay after the
        // latest return.
        CancelInvoke("StoppedCamera");
        float f = 1.0f;
        eBattleTurboMode turbo_mode = P3GlobalDatas.GetBattleTurboMode();
        // Turbo x1 waits 0.3 s and x2 waits 0.4 s; any other mode keeps the 1.0 s default.
        switch (turbo_mode)
        {
            case eBattleTurboMode.x1:
                f = 0.3f;
                break;
            case eBattleTurboMode.x2:
                f = 0.4f;
                break;
        }
        Invoke("StoppedCamera", f);
    }

    /// <summary>
    /// Drags are ignored while the battle blocks clicks or has started, while the puzzle logic is
    /// still moving, or when IsClickAble refuses.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        if (NewBattleManager.Instance.IsDontClickAbleState() || NewBattleManager.Instance.IsBattleStart)
        {
            return;
        }

        if (!P3GlobalBattleDatas._puzzlelogic.IsLastMove())
        {
            return;
        }

        if (!IsClickAble())
        {
            return;
        }

        CameraScroll(delta);
    }

    private bool IsClickAble()
    {
        if (!NewBattleManager.Instance.IsClickAbleState())
        {
            return false;
        }

        // An empty branch means that with IsIgnoreAuto set, the auto-puzzle setting is not checked
        // at all.
        if (P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsIgnoreAuto)
        {
        }
        else if (SystemSettingMgr.bAutoPuzzle)
        {
            // With auto-puzzle on, a drag triggers the auto button's click handler and is then
            // refused.
            PanelUIBattleTopMgr mPanel = P3GlobalBattleDatas._puzzlelogic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>();
            if (mPanel != null)
            {
                mPanel.ClickPuzzleAutoButton();
            }
            return false;
        }

        if (P3GlobalBattleDatas._puzzleController.clicklock)
        {
            return false;
        }

        if (P3GlobalBattleDatas._puzzlelogic.IsPause)
        {
            return false;
        }

        return true;
    }

    private void OnPress(bool val)
    {
        if (NewBattleManager.Instance.IsDontClickAbleState() || NewBattleManager.Instance.IsBattleStart)
        {
            return;
        }

        if (!NewBattleManager.Instance.IsClickAbleState())
        {
            return;
        }

        // Only a release returns the panel; a press itself does nothing here.
        if (val == false)
        {
            CameraReturn();
        }
    }
}
