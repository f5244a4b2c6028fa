/// <summary>
/// A timed function of an animation frame: the function's name, its int parameter and its time.
/// </summary>
public class SaveAnimationState
{
	public string functionName;
	public int intParameter;
	public float time;

	public SaveAnimationState(string functionName, int intParameter, float time)
	{
		SetAnimationState(functionName, intParameter, time);
	}

	public void SetAnimationState(string functionName, int intParameter, float time)
	{
		this.functionName = functionName;
		this.intParameter = intParameter;
		this.time = time;
	}
}
