/*
 * Numbers the two delivery modes for real-time messages, with reliable as 0.
 */
using UnityEngine;

public enum GP_RTM_MessageType 
{
	Reliable = 0,
	Unreliable = 1
}
