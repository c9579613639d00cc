/*
 * Holds a mission id and its status, both starting at zero.
 */
using UnityEngine;

public class MissionList {
	public int misstionID;
	public int status;
	
	public MissionList()
	{
		misstionID=0;
		status = 0;
	}
	public void clea()
	{
		misstionID=0;
		status = 0;
		
	}
}
