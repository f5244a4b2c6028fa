/*
 * Shows battle banner texts by enabling a mesh renderer and playing the EffectManager animation.
 * It hides the renderer again from the animation's finish callback or from a timed Invoke.
 */
using UnityEngine;

public class BattleText : MonoBehaviour
{
    public EffectManager Gold;
    public EffectManager Wave;
    public EffectManager PvPTimeOut;

    MeshRenderer mrGold;
    MeshRenderer mrWave;
    MeshRenderer mrTimeOut;

    public ParticleSystem mWaveParticle;

    /// <summary>
    /// Gold, Wave and PvPTimeOut must be assigned before Awake, because their renderers are read
    /// here and hidden.
    /// </summary>
    void Awake()
    {
        mrGold = Gold.GetComponent<MeshRenderer>();
        mrWave = Wave.GetComponent<MeshRenderer>();
        mrTimeOut = PvPTimeOut.GetComponent<MeshRenderer>();
        mrGold.enabled = false;
        mrWave.enabled = false;
        mrTimeOut.enabled = false;

        Wave.Text = Util.NSL("Wave 1!");
        PvPTimeOut.Text = Util.NSL("PVP TIME OUT!");
        // Simulate(0) rewinds the wave particle to its start.
        mWaveParticle.Simulate(0);
    }

    public void PlayPvPTimeOut()
    {
        mrTimeOut.enabled = true;
        PvPTimeOut.PlayAnimation(PlayPvPTimeOutFinish);
    }

    public void PlayPvPTimeOutFinish()
    {
        mrTimeOut.enabled = false;
    }

    public void PlayDevilCastleText(int HeroParty, int EnemyParty)
    {
        // Moves Wave to a new position that the other methods do not restore.
        Wave.transform.localPosition = new Vector3(0, 60, -300);
        Wave.Text = string.Format("{0}TEAM\nVS\n{1}TEAM", HeroParty, EnemyParty);
        mrWave.enabled = true;
        Wave.PlayAnimation(PlayWaveTextFinish);
    }


    /// <summary>
    /// The particle starts immediately; the number appears one second later through the
    /// parameterless PlayWaveText.
    /// </summary>
    public void PlayWaveText(int nCurWave)
    {
        mWaveParticle.Simulate(0);
        mWaveParticle.Play();
        Wave.Text = string.Format("{0}", nCurWave.ToString());
        Invoke("PlayWaveText", 1.0f);

    }

    void PlayWaveText()
    {
        mrWave.enabled = true;
        Wave.PlayAnimation(PlayWaveTextFinish);
    }


    public void PlayGianBossStart(string BossName, string Level, string Phase)
    {
        Wave.Text = Util.NSL(string.Format("Level : {0}\n{1}", Level, Phase));
        mrWave.enabled = true;
        Wave.PlayAnimation(PlayWaveTextFinish);
    }

    public void PlayGiantBossRetreat()
    {
        Wave.Text = Util.NSL("Boss Retreat!!");
        mrWave.enabled = true;
        Wave.PlayAnimation(PlayWaveTextFinish);
    }

    public void PlayWaveTextFinish()
    {
        mrWave.enabled = false;
    }

    public void PlayFinalBattleWarningText()
    {

    }

    void FinalBattleWarningFinish()
    {

    }

    /// <summary>
    /// Shows the reward gold, or the clear gold when the combat position equals the door position.
    /// The gold is always added to battle_gold, but it goes to the gain item manager only when no
    /// server is used. The text hides after two seconds.
    /// </summary>
    public void GoldText()
    {
        mrGold.enabled = true;

        int iGold = P3GlobalBattleDatas._puzzlelogic.BattleRewardGold;
        if (P3GlobalBattleDatas._puzzleController.combat_pos == P3GlobalBattleDatas._puzzlelogic.DoorPos)
        {
            iGold = P3GlobalBattleDatas._puzzlelogic.BattleClearGold;
        }

        Gold.Text = string.Format("+{0} {1}", iGold, Util.NSL("골드"));
        Gold.PlayAnimation(0.0f);

        P3EffectManager.Instance.AddEffect("ui_win", 0.0f, NewBattleManager.Instance.GlobalEffectRoot_Center.transform, Vector3.zero,
            0.0f, EffectRenderType.CenterScreen, false);
        Invoke("GoldTextFinish", 2.0f);

        if(!P3GlobalDatas.bUseServer)
            P3GlobalBattleDatas._puzzlelogic.gain_item_mgr.AddGainGold(iGold);

        P3GlobalBattleDatas._puzzlelogic.battle_gold += iGold;
    }

    void GoldTextFinish()
    {
        mrGold.enabled = false;
    }

    public void StartText()
    {

    }

    void StartTextFinish()
    {

    }

    public void PlayCriticalText()
    {

    }

    public void CriticalTextFinish()
    {

    }
}
