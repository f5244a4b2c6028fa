/*
 * Post outcomes: RESULT_OK is zero, and the later members count up from one.
 */
using UnityEngine;

public enum InstagramPostResult
{
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
