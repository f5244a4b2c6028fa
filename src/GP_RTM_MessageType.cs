using UnityEngine;

/// <summary>
/// Reliable is 0, the same number as RELIABLE in GP_RTM_PackageType.
/// </summary>
public enum  GP_RTM_MessageType {
	/** Used to indicate that the message will be sent/was received reliably */
	Reliable= 0,
	/** Used to indicate that the message will be sent/was received unreliably */
	Unreliable= 1
}
