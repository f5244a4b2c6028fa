using UnityEngine;

/// <summary>
/// The super boss fight's total damage display (SuperBossBase.total_damage_mgr).
/// </summary>
public class TotalDamageMgr : MonoBehaviour
{
}
