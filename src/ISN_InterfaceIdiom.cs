/*
 * Fixed device idioms; an unset value is zero, which is Phone, not Undefined.
 */
using UnityEngine;

public enum ISN_InterfaceIdiom : int {
	Phone = 0,
	Pad  = 1,
	Undefined = -1
}
