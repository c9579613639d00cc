//GuerrillaData.cs
using UnityEngine;

/// <summary>
/// Instances are kept in Param.guerrillaList, which Param.clear empties.
/// </summary>
public class GuerrillaData  {
	public int serialId = 0;
	public int raceGroupId = 0;
	public long startDate = 0;
	public long endDate = 0;
	public GuerrillaData  (){
	}
}
