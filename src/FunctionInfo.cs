/// <summary>
/// A function trigger: the name of the trigger function called at the frame.
/// </summary>
public class FunctionInfo
{
	public string _funcName;
}
