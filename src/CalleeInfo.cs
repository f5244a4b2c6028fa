/// <summary>
/// One trigger of an animation frame: its frame, its kind and the kind's data (EffectInfo,
/// FunctionInfo, SkillBgColorInfo or SoundInfo).
/// </summary>
public class CalleeInfo
{
	public int _frame;
	public CalleeType _eType;
	public System.Object _val;

	public CalleeInfo(int frame, CalleeType eType, System.Object val)
	{
		_frame = frame;
		_eType = eType;
		_val = val;
	}
}
