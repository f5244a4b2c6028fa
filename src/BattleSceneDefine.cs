/*
 * Defines the battle scene kinds that BattleMonster switches on to choose its data table, and a
 * component that stores one.
 */
using UnityEngine;

public class BattleSceneDefine : MonoBehaviour
{
    public enum cSceneType
    {
        eNone,
        eDungeon,
        ePVP,
        eSuperBoss,
        eGiantBoss,
        eWave,
        eCastle,
        EventRandomGiantBoss, 
        EventSummonGiantBoss,
        EventNpcBuy,
        EventNpcPresent,
    };

    public cSceneType SceneType;

    public BattleSceneDefine() { }

    public BattleSceneDefine(cSceneType type)
    {
        SceneType = type;
    }
}
