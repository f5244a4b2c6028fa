/// <summary>
/// Buttons of the tutorial select box.
/// </summary>
public enum eTutorialSelectBoxIndex
{
	Box1 = 1,
	Box2,
	Box3,
	Box4,
	Box5,
	Box6,
	Box7,
}
