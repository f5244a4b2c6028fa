/// <summary>
/// What a view asks of its controller through IView: closing the link when the application quits.
/// </summary>
public interface IViewController
{
	void ApplicationQuit();
}
