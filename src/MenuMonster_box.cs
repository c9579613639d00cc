/*
 * Shows the player's owned monster cards as the box page. init registers the back and sort buttons
 * on the shared MenuMonster and slides the header up. It builds the Zukan grid on the first call
 * only. It then rebuilds _arrayList from copies of each stored card with derived data filled in,
 * and passes the list and the box capacity to Zukan. A back press is ignored while any dialog is
 * open; otherwise it moves back to the top page. exit hides the buttons that init showed.
 */
using System.Collections;
using UnityEngine;

public class MenuMonster_box : BasePage
{
	private RaldanoBackButton _backButton;

	private MenuMonster _monster;

	private Zukan _zukan;

	private bool _start;

	private bool _initAwake;

	private ArrayList _arrayList = new ArrayList();

	public MenuMonster_box()
	{
	}

	private void Awake()
	{
		this._zukan = base.gameObject.GetComponent<Zukan>();
		this._zukan.awake();
		this._backButton = Utility.addBackButton(base.gameObject);
		this._start = false;
	}

	private void backButton()
	{
		if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())
		{
			// A press while a dialog is open only clears the back-button state, so the page stays
			// put.
			this._backButton.clear();
		}
		else
		{
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
			// Moves with the top page index 0 and this page's index 4. The header colliders are
			// switched off during the move, and didInit turns them back on.
			this._monster.pageMgr().moveRight(0, 4);
			this._monster.setButtonCollider(false);
		}
	}

	public override void didInit()
	{
		this._monster.setButtonCollider(true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
	}

	public override void exit()
	{
		this._monster.dispObjMoveDown();
		this._monster.setBackButton(false, base.gameObject, "backButton");
		this._monster.setSortButton(false, base.gameObject, "sortButton");
	}

	public override void init()
	{
		// Creates the Zukan grid only on the first init; later visits reuse it.
		if (!this._initAwake)
		{
			this._zukan.create();
			this._initAwake = true;
		}
		this._backButton.clear();
		this._monster = Utility.monster();
		this._monster.dispObjMoveDown();
		this._monster.setBackButton(true, base.gameObject, "backButton");
		this._monster.setSortButton(true, base.gameObject, "sortButton");
		this._monster.setPageTitleName(true, 4);
		Utility.tab().headerMoveUp();
		this._arrayList.Clear();
		for (int i = 0; i < Utility.monsterCardCount(); i++)
		{
			// Each entry is a fresh card that copies only serialId, id and exp after clear.
			// setMonsterData then fills the derived values on the copy rather than on the stored
			// card.
			MonsterCard monsterCard = new MonsterCard();
			MonsterCard item = Utility.getMonsterCard(i);
			monsterCard.clear();
			monsterCard.serialId = item.serialId;
			monsterCard.id = item.id;
			monsterCard.exp = item.exp;
			Utility.setMonsterData(monsterCard, monsterCard.id, monsterCard.exp);
			this._arrayList.Add(monsterCard);
		}
		this._zukan.setUp(this._arrayList, Utility.monsterCardCount(), false);
		// Passes the number of owned cards together with the user's box capacity.
		this._zukan.setBoxValue(Utility.monsterCardCount(), Share.get().param.user.box);
		this._start = true;
	}

	private void Update()
	{
		if (!this._start)
		{
			return;
		}
	}
}
