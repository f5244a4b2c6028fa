/*
 * Controls the castle icon: a badge shows iCPP as a count, capped at 99+, and a timer label counts
 * down to the devil castle end time once per second. Everything is gated by DEVIL_CASTLE_OPEN;
 * when it is off, the badge and league icon stay hidden.
 */
using UnityEngine;
using System.Collections;

public class UICastleIconMgr : MonoBehaviour {

	public UILabel aLabelNew;
	public GameObject aGoNew;
	public UILabel labelRewardTimer;
	public UISprite spriteActiveCastle;
	public UISprite spriteLeagueIcon;
	void Awake ()
	{
		labelRewardTimer.text = string.Empty;
	}

	void Start ()
	{
		UpdateNewCount();
		if ( ! P3Constant.DEVIL_CASTLE_OPEN) spriteLeagueIcon.enabled = false;
	}

	public void CastleTimerStart()
	{
		if ( ! P3Constant.DEVIL_CASTLE_OPEN) return;
		// Stopping by name first keeps a single timer coroutine when this is called repeatedly.
		StopCoroutine("CoUpdateTimer");
		StartCoroutine("CoUpdateTimer");
	}

	public void UpdateNewCount()
	{
		if ( ! P3Constant.DEVIL_CASTLE_OPEN)
		{
			if (aGoNew.activeSelf)
			{
				aGoNew.SetActive(false);
			}
			return ;
		}

		int iNewCount = (int)P3GameMgr.Instance.iCPP;
		
		if (iNewCount > 0)
		{
			if ( ! aGoNew.activeSelf)
			{
				aGoNew.SetActive(true);
			}

			if (iNewCount > 99)
			{
				aLabelNew.text = "99+";
			}
			else
			{
				aLabelNew.text = iNewCount.ToString();
			}
		}
		else
		{
			if (aGoNew.activeSelf)
			{
				aGoNew.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Before the end time, shows the remaining time on the red button; after it, shows a text
	/// until the reward is received, switches to blue and stops the timer.
	/// </summary>
	void UpdateTimer()
	{
		if ( ! P3Constant.DEVIL_CASTLE_OPEN) return;

		this.spriteLeagueIcon.spriteName = P3String.GetPVPLeagueIcon(P3GameMgr.Instance.devilCastleMgr.MyLeague);

		System.DateTime nowDateTime = Util.GetDateTimeNowByServer();

		if (P3GameMgr.Instance.devilCastleMgr.dtEndTime > nowDateTime)
		{
			this.labelRewardTimer.text = string.Format(Util.NSL("{0}", string.Empty), Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.devilCastleMgr.dtEndTime));
			// Sprite names are compared first so they are assigned only on change.
			if ( ! this.spriteActiveCastle.spriteName.Equals("UI_Button_06_Red"))
			{
				this.spriteActiveCastle.spriteName = "UI_Button_06_Red";
			}
		}
		else
		{
            if (P3GameMgr.Instance.devilCastleMgr.is_receive == false)
                labelRewardTimer.text = Util.NSL("생산완료", string.Empty);
            else
			    this.labelRewardTimer.text = string.Empty;
			if ( ! this.spriteActiveCastle.spriteName.Equals("UI_Button_06_Blue"))
			{
				this.spriteActiveCastle.spriteName = "UI_Button_06_Blue";
			}
			
			StopCoroutine("CoUpdateTimer");
		}
	}

	IEnumerator CoUpdateTimer()
	{
		if ( ! P3Constant.DEVIL_CASTLE_OPEN)
		{
			yield return 0;
		}

		while (Application.isPlaying)
		{
			UpdateTimer();
            yield return new WaitForSeconds(1.0f);
        }
    }	
}
