/// <summary>
/// An effect trigger: the effect's name, how it is placed (_value holds the render type's info:
/// EffectRenderBoneInfo, EffectRenderPositionInfo, EffectRenderTargetInfo or EffectProjectileInfo),
/// its start delay and its element.
/// </summary>
public class EffectInfo
{
	public string _effctName;
	public EffectRenderType _eRnderType;
	public System.Object _value;
	public float _starTime;
	public eElement _element = eElement._None;
}
