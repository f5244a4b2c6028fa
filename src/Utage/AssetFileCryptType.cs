/*
 * Serializable choice of asset encryption: none, the Utage scheme, or a custom one.
 */
namespace Utage
{
	[System.Serializable]
	public enum AssetFileCryptType
	{
		None, 
		Utage, 
		Custom, 
	}
}
