using UnityEngine;

/// <summary>
/// Package type to differentiate between an RTM message and custom data
/// </summary>
public enum GP_RTM_PackageType  {
	/// <summary>
	/// The reliable type
	/// </summary>
	RELIABLE,
	/// <summary>
	/// Takes 1 implicitly, following RELIABLE at 0.
	/// </summary>
	UNRELIABLE
}
