/*
 * Uses the same 0 and 1 as GP_RTM_MessageType, so values convert between the two enums by integer.
 */
using UnityEngine;

public enum GP_RTM_PackageType 
{
	RELIABLE = 0,
	UNRELIABLE = 1
}
