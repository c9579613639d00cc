/*
 * Serializable monster record: identity, element, rarity, type, cost, level, experience and sale
 * values, life and speed ranges, a skill ID, and position, rotation and scale values. Every field
 * starts at zero, including scaleX and scaleY, which start at 0 and not 1.
 */
using UnityEngine;

[System.Serializable]
public class MONSTER_DATA {
	public int MonsterID;
	public string MonsterName;
	public int Element;
	public int Rare;
	public int Type;
	public int Cost;
	public int ExpType;
	public int MaxLv;
	public int CompositionExp;
	public int SaleGold;
	/// <summary>
	/// CARD_BATTLE_DATA reads LifeMin and SpeedMin as a card's starting battle values.
	/// </summary>
	public int LifeMin;
	public int LifeMax;
	public int SpeedMin;
	public int SpeedMax;
	public int SkillID;
	public float posX;
	public float posY;
	public float rotateZ;
	public float scaleX;
	public float scaleY;

	public MONSTER_DATA()
	{
		MonsterID = 0;
		MonsterName = string.Empty;
		Element = 0;
		Rare = 0;
		Type = 0;
		Cost = 0;
		ExpType = 0;
		MaxLv = 0;
		CompositionExp = 0;
		SaleGold = 0;
		LifeMin = 0;
		LifeMax = 0;
		SpeedMin = 0;
		SpeedMax = 0;
		SkillID = 0;
		posX = 0f;
		posY = 0f;
		rotateZ = 0f;
		scaleX = 0f;
		scaleY = 0f;
	}
}
