/*
 * Builds the evolution cell's display by scanning child objects by name in awake and binding the
 * number fonts, buttons, drop roots and card slots it finds. The scan runs over three subtrees:
 * the whole cell, then the "after" object that previews the evolved monster, then the "_SINKA"
 * object that holds current stats, gold, cost and the five material slots. The setters then write
 * values into those bindings. setPrice reads the gold display's current value, so setGold must run
 * first. setResultParam finds the card's evolution target and fills the preview with level 1 and
 * that monster's minimum speed and life.
 */
using UnityEngine;

public class CellMonster_sinka : BaseCell
{
	[HideInInspector]
	public UIButtonMessage sinkaBtn;

	[HideInInspector]
	public UIButtonMessage confirmBtn;

	[HideInInspector]
	public GameObject after;

	[HideInInspector]
	public GameObject textAuto;

	[HideInInspector]
	public NumberFont level;

	[HideInInspector]
	public NumberFont fontLevelMax;

	[HideInInspector]
	public NumberFont speed;

	[HideInInspector]
	public NumberFont life;

	[HideInInspector]
	public NumberFont price;

	[HideInInspector]
	public NumberFont gold;

	[HideInInspector]
	public TestDropRoot dropRootSinka;

	[HideInInspector]
	public UIImageButton imgBtn;

	/// <summary>
	/// Holds the widgets under "after" that show the evolved monster; its fields are bound by the
	/// second loop in awake and written by setResultParam.
	/// </summary>
	[HideInInspector]
	public CellMonster_sinka.Result result = new CellMonster_sinka.Result();

	/// <summary>
	/// Material slots 0 to 4 are bound from children named with a trailing digit 0 to 4, as are
	/// sozaiCard and sozaiCount below; any slot with no matching child stays null.
	/// </summary>
	[HideInInspector]
	public TestDropRoot[] dropRoot = new TestDropRoot[5];

	[HideInInspector]
	public GameObject[] sozaiCard = new GameObject[5];

	[HideInInspector]
	public NumberFont[] sozaiCount = new NumberFont[5];

	/// <summary>
	/// The "num_MAX" marker that setLevel shows in place of the level number once the level reaches
	/// its cap.
	/// </summary>
	private GameObject objLvMax;

	public CellMonster_sinka()
	{
	}

	public override void awake()
	{
		// Set by the first loop to the "_SINKA" child, whose subtree is then scanned by the third
		// loop.
		GameObject obj = null;
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform child = componentsInChildren[i];
			string name = child.name;
			if (name != null)
			{
				if (name == "btn_sinka_af")
				{
					this.sinkaBtn = child.gameObject.GetComponent<UIButtonMessage>();
				}
				else if (name == "btn_sinka_be")
				{
					this.confirmBtn = child.gameObject.GetComponent<UIButtonMessage>();
					this.imgBtn = child.gameObject.GetComponent<UIImageButton>();
				}
				else if (name == "after")
				{
					this.after = child.gameObject;
				}
				else if (name == "_SINKA")
				{
					obj = child.gameObject;
				}
			}
		}
		// The "after" and "_SINKA" subtrees are scanned one at a time because both use the names
		// num_LV, num_SPEED and num_FIELD; each scan only sees its own subtree's matches, so the
		// preview and current-stat fonts go to different fields.
		Transform[] transformArray = this.after.gameObject.GetComponentsInChildren<Transform>();
		for (int j = 0; j < transformArray.Length; j++)
		{
			Transform child = transformArray[j];
			string name = child.name;
			if (name != null)
			{
				if (name == "_card")
				{
					this.result.card = child.gameObject;
				}
				else if (name == "num_LV")
				{
					this.result.level = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_SPEED")
				{
					this.result.speed = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_FIELD")
				{
					this.result.life = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "skill_text")
				{
					this.result.skill = child.gameObject.GetComponent<UILabel>();
				}
			}
		}
		// Binds the current-stat fonts, gold and cost numbers, the auto text, the drop roots and
		// the material card and count slots under "_SINKA".
		Transform[] componentsInChildren1 = obj.gameObject.GetComponentsInChildren<Transform>();
		for (int k = 0; k < componentsInChildren1.Length; k++)
		{
			Transform child = componentsInChildren1[k];
			string name = child.name;
			if (name != null)
			{
				if (name == "text_auto")
				{
					this.textAuto = child.gameObject;
				}
				else if (name == "num_LV")
				{
					this.level = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_MAXLV")
				{
					this.fontLevelMax = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_SPEED")
				{
					this.speed = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_FIELD")
				{
					this.life = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_gold_need")
				{
					this.price = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_gold_now")
				{
					this.gold = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "DropRoot0")
				{
					this.dropRoot[0] = child.gameObject.GetComponent<TestDropRoot>();
				}
				else if (name == "DropRoot1")
				{
					this.dropRoot[1] = child.gameObject.GetComponent<TestDropRoot>();
				}
				else if (name == "DropRoot2")
				{
					this.dropRoot[2] = child.gameObject.GetComponent<TestDropRoot>();
				}
				else if (name == "DropRoot3")
				{
					this.dropRoot[3] = child.gameObject.GetComponent<TestDropRoot>();
				}
				else if (name == "DropRoot4")
				{
					this.dropRoot[4] = child.gameObject.GetComponent<TestDropRoot>();
				}
				else if (name == "DropRootSinka")
				{
					this.dropRootSinka = child.gameObject.GetComponent<TestDropRoot>();
				}
				else if (name == "_card0")
				{
					this.sozaiCard[0] = child.gameObject;
				}
				else if (name == "_card1")
				{
					this.sozaiCard[1] = child.gameObject;
				}
				else if (name == "_card2")
				{
					this.sozaiCard[2] = child.gameObject;
				}
				else if (name == "_card3")
				{
					this.sozaiCard[3] = child.gameObject;
				}
				else if (name == "_card4")
				{
					this.sozaiCard[4] = child.gameObject;
				}
				else if (name == "_count0")
				{
					this.sozaiCount[0] = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "_count1")
				{
					this.sozaiCount[1] = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "_count2")
				{
					this.sozaiCount[2] = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "_count3")
				{
					this.sozaiCount[3] = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "_count4")
				{
					this.sozaiCount[4] = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_MAX")
				{
					this.objLvMax = child.gameObject;
				}
			}
		}
	}

	public void setGold(int gold)
	{
		this.gold.SetValue(gold);
	}

	public void setLevel(int level, int max)
	{
		// The marker replaces the number only at a nonzero cap: setLevel(30, 30) hides the level
		// and shows MAX, while setLevel(0, 0) shows the number 0. The max font is written in both
		// branches.
		if (level == max && level != 0)
		{
			this.objLvMax.SetActive(true);
			this.level.gameObject.SetActive(false);
		}
		else
		{
			this.objLvMax.SetActive(false);
			this.level.gameObject.SetActive(true);
			this.level.SetValue(level);
		}
		this.fontLevelMax.SetValue(max);
	}

	public void setLife(int life)
	{
		this.life.SetValue(life);
	}

	public void setPrice(int price)
	{
		this.price.SetValue(price);
		// Compares against the value that setGold last wrote. For example, gold 500 and price 300
		// stops the gold tweens and turns the text white, while gold 200 and price 300 starts them
		// playing.
		if (this.gold.Value >= this.price.Value)
		{
			TweenColor[] componentsInChildren = this.gold.GetComponentsInChildren<TweenColor>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				TweenColor tweenColor = componentsInChildren[i];
				// Reset runs before the tween is disabled and the color forced to white, so the
				// text does not stay at a mid-tween color.
				tweenColor.Reset();
				tweenColor.enabled = false;
				tweenColor.color = Color.white;
			}
		}
		else
		{
			TweenColor[] tweenColorArray = this.gold.GetComponentsInChildren<TweenColor>();
			for (int j = 0; j < tweenColorArray.Length; j++)
			{
				TweenColor tweenColor = tweenColorArray[j];
				tweenColor.enabled = true;
				tweenColor.Play(true);
			}
		}
	}

	public void setResultParam(long serialId)
	{
		MonsterCard monsterCard = Utility.findMonsterCard(serialId);
		MONSTER_DATA item = Share.get().dataTableManager.monsterTable[monsterCard.id];
		EVOLUTION_DATA eVOLUTIONDATum = Utility.findEvolutionData(monsterCard.id);
		MonoBehaviour.print(string.Concat(new object[] { "serialId=", serialId, ",id=", monsterCard.id, ",md.MonsterID=", item.MonsterID, ",baseId=", eVOLUTIONDATum.BaseMonterID, ",evolId=", eVOLUTIONDATum.EvolMonsterID }));
		item = Share.get().dataTableManager.monsterTable[eVOLUTIONDATum.EvolMonsterID];
		Utility.setCardTexture(this.result.card.GetComponent<UITexture>(), item.MonsterID);
		// The preview shows a freshly evolved monster, so level is fixed at 1 and speed and life
		// take the evolved monster's minimum values.
		this.result.level.SetValue(1);
		this.result.speed.SetValue(item.SpeedMin);
		this.result.life.SetValue(item.LifeMin);
	}

	public void setSpeed(int speed)
	{
		this.speed.SetValue(speed);
	}

	/// <summary>
	/// Groups the preview widgets found under "after" so they stay separate from the same-named
	/// current-stat fonts.
	/// </summary>
	public class Result
	{
		public GameObject card;

		public NumberFont level;

		public NumberFont speed;

		public NumberFont life;

		public UILabel skill;

		public Result()
		{
		}
	}
}
