/*
 * Defines two gender enums that share member names but not numbers: Unknown is 2 in GoogleGenger
 * and 0 in GoogleGender, and Female is the reverse.
 */
using UnityEngine;

	public enum GoogleGenger 
	{
		Unknown   = 2,
		Male  = 1,
		Female= 0,
	}

	/// <summary>
	/// Casting a GoogleGenger to this enum by its integer value turns Female into Unknown and
	/// Unknown into Female.
	/// </summary>
	public enum GoogleGender
	{
		Unknown = 0,
		Male    = 1,
		Female  = 2
	}
