using UnityEngine;

/// <summary>
/// There is no _None member, so a default value reads as Value, not Rate.
/// </summary>
public enum eSkillVariablesType 
{
    Value,      // 값
    Rate,       // 퍼센트
}
