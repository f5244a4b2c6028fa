/// <summary>
/// Index of the cleared floor arrays; Normal is the normal tower (eTowerType.Normal, 1).
/// </summary>
public enum eSceneType
{
	Normal = 1,
}
