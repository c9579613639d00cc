/*
 * Numbers the two orders a quest list can be sorted in, starting at 0.
 */
using UnityEngine;

public enum GP_QuestSortOrder 
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
	SORT_ORDER_ENDING_SOON_FIRST = 1
}
