/*
 * Numbers the three states a store purchase can be in, with int as the explicit underlying type.
 */
using UnityEngine;

public enum GooglePurchaseState: int
{
	PURCHASED = 0,
	CANCELED = 1,
	REFUNDED = 2
}
