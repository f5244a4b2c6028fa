/*
 * Drives the battle header for PvP and DevilCastle fights: a total-HP bar for each side, names,
 * ranks, league icons and a timer. The init methods sum `hp` over `NewBattleManager`'s hero and
 * enemy lists as the full-bar baseline, and call an init before `PVPHitGage` so the maximums are
 * set. `PVPHitGage` re-sums one side and animates its slider from the last shown ratio with a
 * LeanTween value tween. The PvP timer counts down through a LeanTween tween that feeds
 * `UpdateTimeLimit`. The DevilCastle timer counts up in a coroutine.
 */
using System.Collections;
using UnityEngine;

public class PanelUIPvpInfo : MonoBehaviour
{
    /////***********************************/////
    /////+ Declare Variables
    /////***********************************/////
    #region DECLARE_VARIABLE
    public UISlider m_HeroSlider;
    public UISlider m_EnemySlider;    
    public UILabel m_HeroName;
    public UILabel m_EnemyName;
    public UILabel m_HeroRank;
    public UILabel m_EnemyRank;
    public UILabel m_PvpTimeLimit;


    /// <summary>
    /// Sum of hero `hp` taken at the last init or re-baseline; it is the divisor for the hero bar
    /// ratio.
    /// </summary>
    private float HerosMaxHP = 0;
    private float HerosCurHP = 0;
    private float MonstersMaxHP = 0;
    private float MonstersCurHP = 0;

    /// <summary>
    /// Last ratio sent to the hero slider tween, in 0..1; the next hit animates from here.
    /// </summary>
    private float beforeHeroHP = 0;
    private float beforeMobHP = 0;
    public UISprite m_HeroLeageIcon;
    public UISprite m_EnemyLeageIcon;

    /// <summary>
    /// Remaining countdown seconds; each tween step overwrites it, so a restarted timer resumes
    /// from what is left.
    /// </summary>
    private float fPvPTime = 600;//기본적으로 10분으로 셋팅되어있음.
    public UISprite m_GameSpeed;
    /// <summary>
    /// Elapsed seconds shown by the count-up timer.
    /// </summary>
    private float fDevilCastleTime = 0.0f;
    #endregion

    /////***********************************/////
    /////+ Declare Method
    /////***********************************/////
    #region DECLARE_METHOD

    public void InitHpData()
    {
        // Puts the countdown back to its full length before the label and tween are reset below.
        fPvPTime = 600;

        HerosMaxHP = 0;
        MonstersMaxHP = 0;

        for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
        {
            NewBattleBase charbase = NewBattleManager.Instance.m_CharsLiveList[i];
            HerosMaxHP += charbase.hp;
        }

        for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
        {
            NewBattleBase mobbase = NewBattleManager.Instance.m_EnemyLiveList[i];
            MonstersMaxHP += mobbase.hp;
        }

        HerosCurHP = HerosMaxHP;
        MonstersCurHP = MonstersMaxHP;

        beforeHeroHP = 1;
        beforeMobHP = 1;

        m_HeroSlider.value = 1.0f;
        m_EnemySlider.value = 1.0f;

        m_PvpTimeLimit.text = "10:00";
        // Cancels every LeanTween on this object, including the countdown and any running HP bar
        // tweens.
        LeanTween.cancel(this.gameObject);
    }

    /// <summary>
    /// Sets the same HP baselines as `InitHpData`, but it neither resets `fPvPTime` nor cancels
    /// tweens, and it shows a zero start for the count-up timer.
    /// </summary>
    public void InitHpDataForDevilCastle()
    {
       
        HerosMaxHP = 0;
        MonstersMaxHP = 0;

        for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
        {
            NewBattleBase charbase = NewBattleManager.Instance.m_CharsLiveList[i];
            HerosMaxHP += charbase.hp;
        }

        for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
        {
            NewBattleBase mobbase = NewBattleManager.Instance.m_EnemyLiveList[i];
            MonstersMaxHP += mobbase.hp;
        }

        HerosCurHP = HerosMaxHP;
        MonstersCurHP = MonstersMaxHP;

        beforeHeroHP = 1;
        beforeMobHP = 1;

        m_HeroSlider.value = 1.0f;
        m_EnemySlider.value = 1.0f;

        m_PvpTimeLimit.text = "00:00";
    }

    /// <summary>
    /// Treats the heroes' current total `hp` as the new full bar and snaps the hero slider back to
    /// full; the enemy bar is untouched.
    /// </summary>
    public void UpdateHeroHpForDevilCastle()
    {
        HerosMaxHP = 0;
        for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
        {
            NewBattleBase charbase = NewBattleManager.Instance.m_CharsLiveList[i];
            HerosMaxHP += charbase.hp;
        }

        HerosCurHP = HerosMaxHP;

        beforeHeroHP = 1;

        m_HeroSlider.value = 1.0f;
    }


    public void UpdateEnemyHpForDevilCastle()
    {
        MonstersMaxHP = 0;
        for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
        {
            NewBattleBase mobbase = NewBattleManager.Instance.m_EnemyLiveList[i];
            MonstersMaxHP += mobbase.hp;
        }

        MonstersCurHP = MonstersMaxHP;

        beforeMobHP = 1;

        m_EnemySlider.value = 1.0f;
    }

    public void InitGameSpeed()
    {
        // Always shows the x2 sprite, whatever the stored turbo mode is.
        m_GameSpeed.spriteName = "x2";
    }

    public void ClickGameSpeedButton()
    {
    }

    void UpdateGameSpeedSprite()
    {
        // Mirrors the stored turbo mode on the sprite; any other enum value leaves the sprite as
        // it was.
        eBattleTurboMode eBtm = P3GlobalDatas.GetBattleTurboMode();
        switch (eBtm)
        {
            case eBattleTurboMode.x1:
                m_GameSpeed.spriteName = "x1";
                break;

            case eBattleTurboMode.x2:
                m_GameSpeed.spriteName = "x2";
                break;
        }

        // Online play sends the battle speed to the server with a fixed tower-type value that
        // depends on the scene, and offline play applies it locally.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
        {
            if (BattleNetWork.Instance.IsConnectOnline())
            {
                BattleNetWork.Instance.ReqDungeonBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle(), (eTowerType)(10));
            }
            else
            {
                P3GlobalDatas.SetGameSpeedForBattle();
            }
        }
        else
        {
            if (BattleNetWork.Instance.IsConnectOnline())
            {

                BattleNetWork.Instance.ReqDungeonBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle(), (eTowerType)(4));
            }
            else
            {
                P3GlobalDatas.SetGameSpeedForBattle();
            }
            //시간리셋하고 다시 가기
            LeanTween.cancel(this.gameObject);
            StartPvPTimer();
        }
    }

    public void StartDevilCastleTime()
    {
        StartCoroutine("UpdateDevilCastlePlayTime");
    }

    IEnumerator UpdateDevilCastlePlayTime()
    {      
        while (Application.isPlaying)
        {         
            // Example: 75 elapsed seconds gives min 1 and sec 15, shown as "01:15".
            float time = fDevilCastleTime;        
            int min = (int)time / 60;
            int sec = (int)time % 60;
            m_PvpTimeLimit.text = string.Format("{0:D02}:{1:D02}",  min ,sec);
            fDevilCastleTime += 1.0f;
            yield return new WaitForSeconds(1.0f * Time.timeScale);
        }
    }

    public void InitLeageIcon()
    {
        m_HeroLeageIcon.spriteName = P3String.GetPVPLeagueIcon(P3GameMgr.Instance.pvpMgr.leagueType,false);
        m_EnemyLeageIcon.spriteName = P3String.GetPVPLeagueIcon(P3GameMgr.Instance.pvpMgr.EnemyLeageType, false);
    }

    public void InitLeageIconForDevil()
    {
       m_HeroLeageIcon.spriteName = P3String.GetPVPLeagueIcon(P3GameMgr.Instance.devilCastleMgr.MyLeague, false);
       m_EnemyLeageIcon.spriteName = P3String.GetPVPLeagueIcon((dralelor.ePvPLeague)P3GameMgr.Instance.devilCastleMgr.vs_info.league,false);
    }


    public void StartPvPTimer()
    {
        // Tweens the remaining time down to 0 over remaining/speed seconds, for example 600 at
        // speed 2 takes 300 s; estimated time makes the tween ignore `Time.timeScale`.
        LeanTween.value(gameObject, UpdateTimeLimit, fPvPTime, 0, (fPvPTime / P3GlobalDatas.GetGameSpeedForBattle())).setUseEstimatedTime(true);
    }

    public void UpdateTimeLimit(float ftime)
    {
        fPvPTime = ftime;
        // Example: 125.7 truncates to 125, giving "02:05"; minutes wrap at 60, which the 600 s
        // start never reaches.
        int sec = (int)ftime % 60;
        int min = ((int)ftime / 60) % 60;
        m_PvpTimeLimit.text = string.Format("{0:D2}:{1:D2}", min, sec);
    }

    public void PVPHitGage(bool IsPlayer)
    {
        float GageRate = 0;
        HerosCurHP = 0;
        MonstersCurHP = 0;

        if (IsPlayer)
        {
            for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
            {
                NewBattleBase charbase = NewBattleManager.Instance.m_CharsLiveList[i];
                HerosCurHP += charbase.hp;
            }
             // Example: heroes summing 250 against a 1000 maximum give 0.25; the clamp keeps
             // healing above the baseline at a full bar.
             GageRate = HerosCurHP / HerosMaxHP;
             GageRate = Mathf.Clamp(GageRate, 0.0f, 1.0f); 

            // LeanTween calls the method by this string name, so renaming `UpdateHeroPvP_HP`
            // breaks the bar. The target is stored right away, so the next hit starts from it even
            // while this tween is still running.
            LeanTween.value(gameObject, "UpdateHeroPvP_HP", beforeHeroHP, GageRate, 0.5f);
            beforeHeroHP = GageRate;
        }
        else
        {
            for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
            {
                NewBattleBase mobbase = NewBattleManager.Instance.m_EnemyLiveList[i];
                MonstersCurHP += mobbase.hp;
            }
             GageRate = MonstersCurHP / MonstersMaxHP;
             GageRate = Mathf.Clamp(GageRate, 0.0f, 1.0f); 
            
            // Same tween as the hero side, naming `UpdateEnemyPvP_HP`.
            LeanTween.value(gameObject, "UpdateEnemyPvP_HP", beforeMobHP , GageRate, 0.5f);
            beforeMobHP = GageRate;
        }
    }

    // LeanTemp에서 호출하는 곳.
    void UpdateHeroPvP_HP(float fval)
    {
        m_HeroSlider.value = fval;
    }

    void UpdateEnemyPvP_HP(float fval)
    {
        m_EnemySlider.value = fval;
    }

    public void SetName(string Heroname, string EnemyName)
    {
        m_HeroName.text = Heroname;
        m_EnemyName.text = EnemyName;
    }

    public void SetHeroRank(string HeroRank, string EnemyRank)
    {
        m_HeroRank.text = HeroRank;
        m_EnemyRank.text = EnemyRank;
    }
    #endregion
}
