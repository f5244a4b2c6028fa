/*
 * Log severities ordered from VERBOSE at 0 to ERROR at 3.
 */
using UnityEngine;


public enum GPLogLevel {
	VERBOSE,
	INFO	,
	WARNING,
	ERROR
}
