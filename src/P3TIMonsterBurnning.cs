using UnityEngine;

/// <summary>
/// These are the settings for the burning-monster system. It triggers when the current level holds
/// at least mob_count monsters, and then applies the stat, super-monster and reward rates.
/// </summary>
public class P3TIMonsterBurnning : P3TIBase
{
    // '불타는 몹' 시스템

    // 현재 레벨의 몹의 수가 몇 마리 이상일 때 작동하는지
    public int mob_count;
    // 현재 레벨에서 몹의 스탯을 올릴 확률
    public int stat_rate;
    // '강화몹'으로 나타날 확률
    public int super_appear_rate;
    // 불타는 몹 보상 획득 확률

    public int reward_percent;

    public P3TIMonsterBurnning() { }

    /// <summary>
    /// This is the deserialization constructor. The base fields index and version are read first,
    /// then the four rates, each of which must be present in the payload.
    /// </summary>
    private P3TIMonsterBurnning(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // -- P3TableInfo --
        index = (int)info.GetValue("index", typeof(int));
        version = (int)info.GetValue("version", typeof(int));

        // -- P3TIMonsterBurnning --
        mob_count = (int)info.GetValue("mob_count", typeof(int));
        stat_rate = (int)info.GetValue("stat_rate", typeof(int));
        super_appear_rate = (int)info.GetValue("super_appear_rate", typeof(int));
        reward_percent = (int)info.GetValue("reward_percent", typeof(int));
    }

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {

    }

}
