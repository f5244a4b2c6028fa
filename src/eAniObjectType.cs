using UnityEngine;

/// <summary>
/// Types of object that can be animated by the game.
/// </summary>
public enum eAniObjectType
{
	/// <summary>
	/// There is no none member: Player is 0, so an unset field reads as Player.
	/// </summary>
	Player, Monster
}
