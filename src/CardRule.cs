/*
 * Integer codes for the elements and the card results: elements run 1 to 5 and results 0 to 4, and
 * each MAX constant is one above its group's largest code.
 */
using UnityEngine;

public class CardRule
{
	public const int ELEMENT_FIRE =		1;
	public const int ELEMENT_WATER =	2;
	public const int ELEMENT_TREE =		3;
	public const int ELEMENT_ANGEL =	4;
	public const int ELEMENT_DEVIL =	5;
	public const int ELEMENT_MAX =		6;

	public const int CARD_LOSE =		0;
	public const int CARD_DRAW =		1;
	public const int CARD_WIN =			2;
	public const int CARD_BIG_WIN =		3;
	public const int CARD_BIG_LOSE =	4;
	public const int CARD_RESULT_MAX =	5;
}
