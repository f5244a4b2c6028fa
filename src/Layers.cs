/// <summary>
/// Render layers the code sets by number; Target_A is the first user layer.
/// </summary>
public enum Layers
{
	Target_A = 8,
}
