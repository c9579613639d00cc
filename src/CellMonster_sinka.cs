using UnityEngine;

/// <summary>
/// Cell for the evolve screen: binds current stats, evolution result, gold cost and five material
/// slots from named children of the prefab.
/// </summary>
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

	[HideInInspector]
	public CellMonster_sinka.Result result = new CellMonster_sinka.Result();

	[HideInInspector]
	public TestDropRoot[] dropRoot = new TestDropRoot[5];

	[HideInInspector]
	public GameObject[] sozaiCard = new GameObject[5];

	[HideInInspector]
	public NumberFont[] sozaiCount = new NumberFont[5];

	private GameObject objLvMax;

	public CellMonster_sinka()
	{
	}

	/// <summary>
	/// Binding is by child name, so renaming a node in the prefab silently leaves its field null.
	/// </summary>
	public override void awake()
	{
		GameObject obj = null;
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < (int)componentsInChildren.Length; i++)
		{
			Transform transforms = componentsInChildren[i];
			string name = transforms.name;
			string str = name;
			if (name != null)
			{
				if (str == "btn_sinka_af")
				{
					this.sinkaBtn = transforms.gameObject.GetComponent<UIButtonMessage>();
				}
				else if (str == "btn_sinka_be")
				{
					this.confirmBtn = transforms.gameObject.GetComponent<UIButtonMessage>();
					this.imgBtn = transforms.gameObject.GetComponent<UIImageButton>();
				}
				else if (str == "after")
				{
					this.after = transforms.gameObject;
				}
				else if (str == "_SINKA")
				{
					obj = transforms.gameObject;
				}
			}
		}
		// "after" must have been found by the first pass; the same names (num_LV, num_SPEED,
		// num_FIELD) also exist under "_SINKA", so each group is searched only under its own
		// parent to avoid cross-binding.
		Transform[] transformArray = this.after.gameObject.GetComponentsInChildren<Transform>();
		for (int j = 0; j < (int)transformArray.Length; j++)
		{
			Transform transforms1 = transformArray[j];
			string str1 = transforms1.name;
			string str2 = str1;
			if (str1 != null)
			{
				if (str2 == "_card")
				{
					this.result.card = transforms1.gameObject;
				}
				else if (str2 == "num_LV")
				{
					this.result.level = transforms1.gameObject.GetComponent<NumberFont>();
				}
				else if (str2 == "num_SPEED")
				{
					this.result.speed = transforms1.gameObject.GetComponent<NumberFont>();
				}
				else if (str2 == "num_FIELD")
				{
					this.result.life = transforms1.gameObject.GetComponent<NumberFont>();
				}
				else if (str2 == "skill_text")
				{
					this.result.skill = transforms1.gameObject.GetComponent<UILabel>();
				}
			}
		}
		// Throws if no child is named "_SINKA", since obj stays null.
		Transform[] componentsInChildren1 = obj.gameObject.GetComponentsInChildren<Transform>();
		for (int k = 0; k < (int)componentsInChildren1.Length; k++)
		{
			Transform transforms2 = componentsInChildren1[k];
			string str3 = transforms2.name;
			string str4 = str3;
			if (str3 != null)
			{
				if (str4 == "text_auto")
				{
					this.textAuto = transforms2.gameObject;
				}
				else if (str4 == "num_LV")
				{
					this.level = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "num_MAXLV")
				{
					this.fontLevelMax = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "num_SPEED")
				{
					this.speed = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "num_FIELD")
				{
					this.life = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "num_gold_need")
				{
					this.price = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "num_gold_now")
				{
					this.gold = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "DropRoot0")
				{
					this.dropRoot[0] = transforms2.gameObject.GetComponent<TestDropRoot>();
				}
				else if (str4 == "DropRoot1")
				{
					this.dropRoot[1] = transforms2.gameObject.GetComponent<TestDropRoot>();
				}
				else if (str4 == "DropRoot2")
				{
					this.dropRoot[2] = transforms2.gameObject.GetComponent<TestDropRoot>();
				}
				else if (str4 == "DropRoot3")
				{
					this.dropRoot[3] = transforms2.gameObject.GetComponent<TestDropRoot>();
				}
				else if (str4 == "DropRoot4")
				{
					this.dropRoot[4] = transforms2.gameObject.GetComponent<TestDropRoot>();
				}
				else if (str4 == "DropRootSinka")
				{
					this.dropRootSinka = transforms2.gameObject.GetComponent<TestDropRoot>();
				}
				else if (str4 == "_card0")
				{
					this.sozaiCard[0] = transforms2.gameObject;
				}
				else if (str4 == "_card1")
				{
					this.sozaiCard[1] = transforms2.gameObject;
				}
				else if (str4 == "_card2")
				{
					this.sozaiCard[2] = transforms2.gameObject;
				}
				else if (str4 == "_card3")
				{
					this.sozaiCard[3] = transforms2.gameObject;
				}
				else if (str4 == "_card4")
				{
					this.sozaiCard[4] = transforms2.gameObject;
				}
				else if (str4 == "_count0")
				{
					this.sozaiCount[0] = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "_count1")
				{
					this.sozaiCount[1] = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "_count2")
				{
					this.sozaiCount[2] = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "_count3")
				{
					this.sozaiCount[3] = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "_count4")
				{
					this.sozaiCount[4] = transforms2.gameObject.GetComponent<NumberFont>();
				}
				else if (str4 == "num_MAX")
				{
					this.objLvMax = transforms2.gameObject;
				}
			}
		}
	}

	public void setGold(int gold)
	{
		this.gold.SetValue(gold);
	}

	/// <summary>
	/// At max level the number is swapped for the MAX marker; a zero max never counts as maxed, so
	/// level 0 of 0 still shows the number.
	/// </summary>
	public void setLevel(int level, int max)
	{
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

	/// <summary>
	/// Call setGold first: the affordability check compares against the gold value already shown.
	/// </summary>
	public void setPrice(int price)
	{
		this.price.SetValue(price);
		// Gold equal to the price counts as affordable, e.g. 500 held for 500 needed stops the
		// warning tween.
		if (this.gold.Value >= this.price.Value)
		{
			TweenColor[] componentsInChildren = this.gold.GetComponentsInChildren<TweenColor>();
			for (int i = 0; i < (int)componentsInChildren.Length; i++)
			{
				TweenColor tweenColor = componentsInChildren[i];
				// Reset before disabling so the colour does not freeze mid-tween; white is then
				// forced as the resting colour.
				tweenColor.Reset();
				tweenColor.enabled = false;
				tweenColor.color = Color.white;
			}
		}
		else
		{
			TweenColor[] tweenColorArray = this.gold.GetComponentsInChildren<TweenColor>();
			for (int j = 0; j < (int)tweenColorArray.Length; j++)
			{
				TweenColor tweenColor1 = tweenColorArray[j];
				tweenColor1.enabled = true;
				tweenColor1.Play(true);
			}
		}
	}

	/// <summary>
	/// Shows the evolved form at level 1 with its minimum speed and life, not the current card's
	/// stats.
	/// </summary>
	public void setResultParam(long serialId)
	{
		MonsterCard monsterCard = Utility.findMonsterCard(serialId);
		MONSTER_DATA item = Share.get().dataTableManager.monsterTable[monsterCard.id];
		EVOLUTION_DATA eVOLUTIONDATum = Utility.findEvolutionData(monsterCard.id);
		MonoBehaviour.print(string.Concat(new object[] { "serialId=", serialId, ",id=", monsterCard.id, ",md.MonsterID=", item.MonsterID, ",baseId=", eVOLUTIONDATum.BaseMonterID, ",evolId=", eVOLUTIONDATum.EvolMonsterID }));
		// The lookup is reassigned from the current monster to the evolution target; only the
		// second entry is displayed.
		item = Share.get().dataTableManager.monsterTable[eVOLUTIONDATum.EvolMonsterID];
		Utility.setCardTexture(this.result.card.GetComponent<UITexture>(), item.MonsterID);
		this.result.level.SetValue(1);
		this.result.speed.SetValue(item.SpeedMin);
		this.result.life.SetValue(item.LifeMin);
	}

	public void setSpeed(int speed)
	{
		this.speed.SetValue(speed);
	}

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
