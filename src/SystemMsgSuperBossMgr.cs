/*
 * Fills the super boss result message from P3GameMgr's current boss. The Win state shows the win
 * buttons and wires OK; any other state shows the lose buttons and wires Close, both to the same
 * target callback. Nothing happens when there is no current boss.
 */
using UnityEngine;

public class SystemMsgSuperBossMgr : MonoBehaviour
{
    public UILabel          labelMessage;

    public GameObject       goButtonOK;
    public GameObject       goButtonRetry;
    public GameObject       goButtonClose;

    public GameObject       goWinButtons;
    public GameObject       goLoseButtons;

    P3SuperBoss        _superBossMgr;

    public void Init(GameObject targetObject, string targetFuncClose)
    {
        if (P3GameMgr.Instance.currSuperBoss != null)
        {
            _superBossMgr = P3GameMgr.Instance.currSuperBoss;

            if (_superBossMgr.state == eSuperBossState.Win)
            {
                // The boss's localized name fills the {0} slot of the localized win text.
                labelMessage.text = string.Format(Util.NSL("{0} 전투에서\n승리하였습니다.", string.Empty), Util.JOSA(_superBossMgr.tiMonster.NSL_name(), "와", true));

                SetUIButton(true);

                if (goButtonOK != null)
                {
                    goButtonOK.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
                }
            }
            else
            {
                labelMessage.text = string.Format(Util.NSL("{0} 전투에서\n패배하였습니다.", string.Empty), Util.JOSA(_superBossMgr.tiMonster.NSL_name(), "와", true));
                SetUIButton(false);

                if (goButtonClose != null)
                {
                    goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
                }
            }
        }
    }

    /// <summary>
    /// Exactly one of the two button groups is active after this call.
    /// </summary>
    void SetUIButton(bool is_win)
    {
        if (is_win)
        {
            goWinButtons.SetActive(true);
            goLoseButtons.SetActive(false);
        }
        else
        {
            goWinButtons.SetActive(false);
            goLoseButtons.SetActive(true);
        }
    }
};
