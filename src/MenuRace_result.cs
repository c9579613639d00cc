/*
 * Runs the race result page. init lays out the capsule slots for a won race, takes a snapshot of
 * the user's rank-based limits and posts the result, and responseRaceResult stores the returned
 * rewards, monsters and star prizes before it sets _step. Update then steps frame by frame through
 * the score count-up, an optional clear-bonus dialog, an optional chain of rank-up dialogs and
 * capsule opening, with dialog buttons and timed Invoke calls moving it on. Capsules open one at a
 * time through tap or all together through openButton, and new or rare monsters first play a fade
 * and an opening scene that returns through AfterOpen. Once every capsule is open, the open button
 * is rewired to open2Button, which leads through the friend dialogs to nextScene.
 */
using UnityEngine;

public class MenuRace_result : BasePage
{
	/// <summary>
	/// Holds this page's widgets. Its awake runs once in Awake, before any of its buttons are
	/// wired.
	/// </summary>
	private CellRace_result _result;
	
	/// <summary>
	/// State of each capsule slot: -1 means unused, 0 means not yet opened, and 1 means capsuleOpen
	/// has revealed the card. The Tap step compares the number of 1s with _openCount.
	/// </summary>
	private int[] _open = new int[10];
	/// <summary>
	/// Monster data for each filled slot, in the order init packed them. tap matches each slot's id
	/// and exp pair against the entries in buff.
	/// </summary>
	private MonsterCard[] _capsuleCard = new MonsterCard[10];
	/// <summary>
	/// Copy of the monsters the server granted for this result, taken in responseRaceResult. tap
	/// removes an entry flagged new once its opening scene is started, so openButton does not play
	/// it again.
	/// </summary>
	private System.Collections.ArrayList buff = new System.Collections.ArrayList();

	private Dialog _dialog;
	private DialogFriend _dialogFriend;
	private DialogMonster _dialogMonster;
	private DialogClearBonus _dialogClearBonus;
	private DialogRankUp _dialogRankUp;
	private DialogRankUpSpecial _dialogRankUpSpecial;
	private DialogRankUpReward _dialogRankUpReward;
	private DialogInduce _dialogInduce;

	/// <summary>
	/// Gates Update's step machine. It is set at the end of init and cleared by exit.
	/// </summary>
	private bool _init;
	/// <summary>
	/// Current Step value. Awake sets Step.None, which no case in Update handles, so nothing runs
	/// until a response handler sets Init or Tutorial.
	/// </summary>
	private int _step;
	/// <summary>
	/// Sub-state inside the current step. Every change of _step here resets it to 0.
	/// </summary>
	private int _localStep;
	
	/// <summary>
	/// Amount added per frame to the counter that is counting up, taken from addParam.
	/// </summary>
	private int _add;
	
	/// <summary>
	/// Tells dialogButton and dialogFriendButton what a button press means, so it is set just
	/// before each dialog opens.
	/// </summary>
	private int _msg;
	/// <summary>
	/// Codes for _msg: values below 100 name game dialogs, and values from 100 up name network
	/// states. NetConnect makes dialogButton ignore presses on the connecting dialog.
	/// </summary>
	private class Msg
	{
		public const int FriendShinsei = 0;
		public const int FriendPoint   = 1;
		public const int FriendRequest = 2;
		public const int ClearBonus    = 3;
		public const int RankUp        = 4;
		public const int RankUpSpecial = 5;
		public const int RankUpReward  = 6;
		public const int NetConnect    = 100;
		public const int NetError      = 101;
		public const int NetRetry      = 102;
		public const int NetRetryLogin = 103;
	}

	/// <summary>
	/// Values for _step, spaced 100 apart so _localStep can serve as a sub-state. ClearBonus and
	/// Wait do nothing in Update; they hold until a dialog button or Invoke moves _step on.
	/// </summary>
	private class Step
	{
		public const int None = -1;
		public const int Init = 0;
		public const int ScoreCount = 100;
		public const int ClearBonus = 200;
		public const int RankUp     = 300;
		public const int Tap        = 400;
		public const int Friend     = 500;
		public const int Tutorial   = 600;
		public const int Wait = 9999;
	}

	private DialogTutorial _dialogTutorial;
	
	/// <summary>
	/// Reward amounts from the server, used as count-up targets. _addFriendPoint is shown only in
	/// the friend-point dialog.
	/// </summary>
	private int _addGold;
	private int _addExp;
	private int _addFriendPoint;
	/// <summary>
	/// Star value of the last star entry accepted in responseRaceResult. Outside NORMAL mode, a
	/// value above zero triggers the star animation and the clear-bonus dialog.
	/// </summary>
	private int _star;
	/// <summary>
	/// Number of capsule slots that init filled. It also becomes the index list sent by
	/// connectResult.
	/// </summary>
	private int _openCount;
	/// <summary>
	/// Rank and rank-based limits taken in init before the result is posted, so the rank-up dialog
	/// can show the old values next to the new ones.
	/// </summary>
	private OldParam _oldParam;
	private int _addTicket;
	private int _addUpgradeStone1;
	private int _addUpgradeStone2;
	private int _addUpgradeStone3;
	private int _addEvolutionStone1;
	private int _addEvolutionStone2;
	private int _addEvolutionStone3;

	/// <summary>
	/// Number of filled _prize entries, at most three because responseRaceResult skips any further
	/// star entries.
	/// </summary>
	private int _prizeCount;
	private Prize[] _prize = new Prize[3];

	/// <summary>
	/// One star prize: a type code, an amount, and a monster name that is filled only for monster
	/// prizes.
	/// </summary>
	private class Prize
	{
		public int type;
		public int val;
		public string monsterName;

		public Prize()
		{
		}

		/// <summary>
		/// Resets an entry. init clears all three before a new response fills them.
		/// </summary>
		public void clear()
		{
			type = 0;
			val  = 0;
			monsterName = string.Empty;
		}
	}

	/// <summary>
	/// The gacha opening scene, instantiated on first use and restarted on later uses. openMove
	/// calls back into AfterOpen when it finishes.
	/// </summary>
	private GameObject openObj;
	private MenuGachaOpen_Move openMove;

	/// <summary>
	/// Fade object found by name in init. Its StartFade callback launches CapsuleOpen.
	/// </summary>
	private FadeOut fo;
	/// <summary>
	/// Chosen before the fade starts: when all is true AfterOpen opens every capsule, otherwise
	/// only the slot in target.
	/// </summary>
	private bool all;
	private int target;

	/// <summary>
	/// Stays true for half a second after a back-key press, so further presses in that time are
	/// ignored.
	/// </summary>
	private bool androidBackKey = false;

	/// <summary>
	/// Adds the clear-bonus prefab only to the object named RESULT_normal and the rank-up prefab to
	/// every result page, then wires the open button and each capsule box to this component by
	/// message name. The card and prize arrays are filled once here and reused on later visits, so
	/// init only clears them.
	/// </summary>
	void Awake()
	{
		if (this.gameObject.name == "RESULT_normal")
		{
			RaldanoUtility.clone((GameObject)Resources.Load("prefab/Clearbonus"), base.gameObject.transform, true);
		}					  
		RaldanoUtility.clone((GameObject)Resources.Load("prefab/Rankup"), base.gameObject.transform, true);

		this._result = base.gameObject.GetComponent<CellRace_result>();
		this._result.awake();
		RaldanoNGUIUtility.setButtonMessage(this._result.openBtn.gameObject, base.gameObject, "openButton");

		// Each box sends "tap" with itself as the argument, and tap reads the slot index from the
		// box's name.
		for (int i = 0; i < this._result.box.Length; i ++)
		{
			RaldanoNGUIUtility.setButtonMessage(this._result.box[i].gameObject, base.gameObject, "tap");
		}

		for (int i = 0; i < this._capsuleCard.Length; i ++)
		{
			this._capsuleCard[i] = new MonsterCard();
		}
		for (int i = 0; i < this._prize.Length; i ++)
		{
			this._prize[i] = new Prize();
			this._prize[i].clear();
		}

		this._step = Step.None;
	}

	public override void init()
	{
		MenuRace race = Utility.race();
		// The race back and sort buttons and the footer are disabled, so the page cannot be left
		// while the result is processed.
		race.setBackButton(false, null, string.Empty);
		race.setSortButton(false, null, string.Empty);
		race.setPageTitleName(true, MenuRace.Page.result_easy);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
		
		// The map page behind this one is activated and reset to the played map; nextScene resets
		// it again before sliding back to it.
		RaldanoNGUIUtility.setActive(race.getPage(0).gameObject, true);
		MenuRace_map map0 = (MenuRace_map)race.getPage(0);
		map0.setMapId(Share.get().param.mainGame.mapId);
		map0.init();
		map0.setFocus(false);
		map0.setGameMode();
		race.blackFade().setFade(false, base.gameObject, string.Empty, true);

		this._dialog      = Utility.dialog();
		this._dialogFriend = Utility.dialogFriend();
		this._dialogMonster = Utility.dialogMonster();
		this._dialogClearBonus = Utility.dialogClearBonus();
		this._dialogRankUp = Utility.dialogRankUp();
		this._dialogRankUpSpecial = Utility.dialogRankUpSpecial();
		this._dialogRankUpReward = Utility.dialogRankUpReward();
		this._dialogInduce = Utility.dialogIndeuce();

		Share.get().param.gachaFlg = 1;
		// Cleared because responseRaceResult fills this shared list with this result's monsters
		// and clones it into buff.
		Share.get().param.gachaMonstersList.Clear();
		this.buff.Clear();
		MenuRace_map map = (MenuRace_map)race.getPage(0);
		map.setActiveMap(Share.get().param.mainGame.mapId);

		// All ten slots start hidden and unused. The bound of ten matches the sizes of _open and
		// _capsuleCard.
		for (int i = 0; i < 10; i ++)
		{
			RaldanoNGUIUtility.setActive(this._result.capsule[i].gameObject, false);
			RaldanoNGUIUtility.setActive(this._result.card[i].gameObject, false);
			this._open[i] = -1;
		}
		RaldanoNGUIUtility.setActive(this._result.openBtn, false);

		int count = 0;
		// Capsules are kept only for a win and are packed into the lowest slots. With capsule
		// flags false, true, true, items 1 and 2 go to slots 0 and 1, and _openCount becomes 2.
		if (Share.get().param.mainGame.result == (int)Config.RACE_RESULT.WIN)
		{
			for (int i = 0; i < Share.get().param.mainGame.capsule.Length; i ++)
			{
				if (Share.get().param.mainGame.capsule[i])
				{
					Utility.setMonsterData(this._capsuleCard[count], Share.get().param.mainGame.capsuleItem[i].id, Share.get().param.mainGame.capsuleItem[i].exp);
					RaldanoNGUIUtility.setActive(this._result.capsule[count].gameObject, true);
					this.capsuleColor(count, Share.get().param.mainGame.capsuleItem[i].id);
					this._open[count] = 0;
					count ++;
				}
			}
		}
		this._openCount = count;

		// Targets start at zero, so the labels show zero until the response arrives.
		this._addGold          = 0;
		this._addExp           = 0;
		this._addFriendPoint   = 0;
		this._addTicket        = 0;
		this._addUpgradeStone1   = 0;
		this._addUpgradeStone2   = 0;
		this._addUpgradeStone3   = 0;
		this._addEvolutionStone1 = 0;
		this._addEvolutionStone2 = 0;
		this._addEvolutionStone3 = 0;
		// Taken before connectResult posts the race, so these are the limits as they stood before
		// the server applied this result.
		this._oldParam.rank    = Share.get().param.user.rank;
		this._oldParam.exp     = Share.get().param.user.exp;
		this._oldParam.costMax = Utility.getUserTableDeckCost(Share.get().param.user.rank);
		this._oldParam.rpMax   = Utility.getUserTableRacePointMax(Share.get().param.user.rank);
		this._oldParam.friendMax = Utility.getUserTableFriendMax(Share.get().param.user.rank);
		this._prizeCount = 0;

		this._result.gold.SetValue(this._addGold);
		this._result.exp.SetValue(this._addExp);
		this._result._pvpTicket.SetValue(this._addTicket);
		this._result._upgradeStone1.SetValue(this._addUpgradeStone1);
		this._result._upgradeStone2.SetValue(this._addUpgradeStone2);
		this._result._upgradeStone3.SetValue(this._addUpgradeStone3);
		this._result._evolutionStone1.SetValue(this._addEvolutionStone1);
		this._result._evolutionStone2.SetValue(this._addEvolutionStone2);
		this._result._evolutionStone3.SetValue(this._addEvolutionStone3);
		this._result.clearTime.SetTimeValue(Share.get().param.mainGame.clearTime, NumberFont.TIME.MS);

		for (int i = 0; i < this._result.clearMark.Length; i ++)
		{
			this._result.setClearMark(i, false);
		}
		for (int i = 0; i < this._prize.Length; i ++)
		{
			this._prize[i].clear();
		}
				
		this._dialogClearBonus.setPrizeReset();
		// In challenge mode, one mark and one star light for each level the stored clear state is
		// above BRONZE. A state of BRONZE + 2 lights slots 0 and 1; a state at or below BRONZE
		// lights none.
		if (Share.get().save.gameMode == (int)Config.GAME_MODE.CHALLENGE)
		{
			int limit = (Share.get().param.raceClearState[Share.get().param.mainGame.raceId] - RaceInfoManager.ClearStateMark.DETAIL.Challenge.BRONZE);
			for (int i = 0; i < limit; i ++)
			{
				this._result.setClearMark(i, true);
				this._result.setStar(i, true);
			}
		}

		// Both branches post the result through connectResult, which opens the connecting dialog
		// and disables input. They then show the race name, plus the three star target times in
		// challenge mode.
		if (Share.get().save.tutorialFlg == SaveData.TUTORIAL_END)
		{
			this.connectResult();
			RACE_DATA data = Share.get().dataTableManager.raceTable[Share.get().param.mainGame.raceId];
			this._result.raceNameLabel.text = data.RaceName;
			if (Share.get().save.gameMode == (int)Config.GAME_MODE.CHALLENGE)
			{
				this._result.time[0].SetTimeValue(data.Star1, NumberFont.TIME.MS);
				this._result.time[1].SetTimeValue(data.Star2, NumberFont.TIME.MS);
				this._result.time[2].SetTimeValue(data.Star3, NumberFont.TIME.MS);
			}
		}
		else{
			this.connectResult();
			RACE_DATA data = Share.get().dataTableManager.raceTable[Share.get().param.mainGame.raceId];
			this._result.raceNameLabel.text = data.RaceName;
			if (Share.get().save.gameMode == (int)Config.GAME_MODE.CHALLENGE)
			{
				this._result.time[0].SetTimeValue(data.Star1, NumberFont.TIME.MS);
				this._result.time[1].SetTimeValue(data.Star2, NumberFont.TIME.MS);
				this._result.time[2].SetTimeValue(data.Star3, NumberFont.TIME.MS);
			}
		}


		// The fade is looked up by name on every init; openButton and tap start it.
		this.fo = GameObject.Find("FadeOut").GetComponent<FadeOut>();
		// Set last, so Update's step machine starts only on a fully prepared page.
		this._init = true;
	}

	public override void exit()
	{
		// Stops the step machine. The back-key handling in Update does not depend on this flag and
		// checks the current page itself.
		this._init = false;
	}

	void Start()
	{
		InitText_MenuRace_result();
	}

	/// <summary>
	/// Runs one step of the result sequence per frame while _init is set, then handles the Android
	/// back key.
	/// </summary>
	void Update()
	{
		if (this._init)
		{
			switch (this._step)
			{
			case Step.Init:
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
				// The count-up begins at localStep 0, with gold first.
				this._step = Step.ScoreCount;
				this._localStep = 0;
				break;
				
			case Step.ScoreCount:
				switch (this._localStep)
				{
				// Each counter gets its own step size from addParam. Holding the mouse button or a
				// touch jumps the counter to its target.
				case 0:
					this._add = this.addParam(this._addGold);
					this._localStep = 1;
					break;
					
				case 1:
					this._result.gold.Value += this._add;
					// The check runs after the add, so a counter always spends at least one frame.
					// With a target of 0, the first frame adds 1, passes the check and snaps back
					// to 0.
					if (this._result.gold.Value >= this._addGold || Input.GetMouseButton(0))
					{
						this._result.gold.Value = this._addGold;
						this._add = this.addParam(this._addExp);
						this._localStep = 2;
					}
					break;
					
				case 2:
					this._result.exp.Value += this._add;
					if (this._result.exp.Value >= this._addExp || Input.GetMouseButton(0))
					{
						this._result.exp.Value = this._addExp;
						this._add = this.addParam(this._addTicket);
						this._localStep = 3;
					}
					break;
					
				case 3:
					this._result._pvpTicket.Value += this._add;
					if (this._result._pvpTicket.Value >= this._addTicket || Input.GetMouseButton(0))
					{
						this._result._pvpTicket.Value = this._addTicket;
						this._localStep = 4;
					}
					break;
					
				// Stones are set straight to their values, without counting.
				case 4:
					this._result._upgradeStone1.Value   = this._addUpgradeStone1;
					this._result._upgradeStone2.Value   = this._addUpgradeStone2;
					this._result._upgradeStone3.Value   = this._addUpgradeStone3;
					this._result._evolutionStone1.Value = this._addEvolutionStone1;
					this._result._evolutionStone2.Value = this._addEvolutionStone2;
					this._result._evolutionStone3.Value = this._addEvolutionStone3;
					
					// NORMAL mode skips stars. Other modes with _star above zero play the star
					// animation and open the clear-bonus dialog after StarClearTime through
					// Invoke; that dialog's button sets RankUp in dialogButton.
					if( Share.get().save.gameMode == (int)Config.GAME_MODE.NORMAL )
					{
						this._step = Step.RankUp;
						this._localStep = 0;
					}
					else if (this._star > 0)
					{
						this._result.clearStar(this._star);
						Invoke("clearDialog", RaceInfoManager.StarClearTime);
						this._step = Step.ClearBonus;
						this._localStep = 0;
					}
					else
					{
						this._step = Step.RankUp;
						this._localStep = 0;
					}
					break;
				}
				break;
				
			case Step.ClearBonus:
				break;
				
			case Step.RankUp:
				// The rank is compared with the snapshot. On a change, the rank-up object shows,
				// rankDialog runs after a delay, and Wait holds until the dialog chain ends with
				// Msg.RankUp, which sets Tap.
				if (Share.get().param.user.rank != this._oldParam.rank)
				{
					RaldanoNGUIUtility.setActive(this._result.rankup, true);
					Invoke("rankDialog", RaceInfoManager.LevelUpRewardDelayTime);
					this._step = Step.Wait;
					this._localStep = 0;
					
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_021);
				}
				else
				{
					this._step = Step.Tap;
					this._localStep = 0;
				}
				break;
				
			case Step.Tap:
				switch (this._localStep)
				{
				// Input returns here for the first time since the response. The capsules and the
				// open button become usable.
				case 0:
					Utility.tab().headerParam();
					RaldanoNGUIUtility.setActive(this._result.openBtn, true);
					
					RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
					this._localStep = 1;
					break;
					
				case 1:
					{
						// Counts opened slots. When the count equals _openCount, the open button
						// becomes the back button wired to open2Button, and localStep 2 ends the
						// polling. With no capsules both counts are zero, so the button switches
						// at once.
						int open = 0;
						for (int i = 0; i < 10; i ++)
						{
							if (this._open[i] == 1)
							{
								open ++;
							}
						}
						if (this._openCount == open)
						{
							//すべて開封したらボタンを変更
							transform.FindChild("btn_open").FindChild("btn_open_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_btn03");// 戻る
							RaldanoNGUIUtility.setButtonMessage(this._result.openBtn.gameObject, base.gameObject, "open2Button");

							this._localStep = 2;
						}
					}
					break;
				}
				break;
				
			case Step.Tutorial:
				switch (this._localStep)
				{
				case 0:
					// Sends the next tutorial flag once, then waits at localStep 1.
					// responseTutoResult moves on to Init, and the retry paths set localStep back
					// to 0 so the request is sent again.
					NetUtility.sendTutorial(base.gameObject, "responseTutoResult", Share.get().save.tutorialFlg + 1);
					this.setBoxCollider(false);
					this._localStep = 1;
					break;
				}
				break;
				
			case Step.Wait:
				break;
			}
		}

		//---------------------------------------
		//		ANDROID BACK KEY
		//---------------------------------------
		if( Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) )
		{
			// Ignored during the half-second debounce, while another race page is current, or
			// before the tutorial ends.
			if( androidBackKey || Utility.race().getPage(Utility.race().pageMgr().getPage()) != this || Share.get().save.tutorialFlg != SaveData.TUTORIAL_END )
			{
				return;
			}
			
			// Only the first open dialog in this order receives the press. It gets the same call a
			// tap would make: the function name from its cancel or ok button's UIButtonMessage,
			// sent to that button's target.
			if( _dialog != null && _dialog.gameObject.activeSelf )
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				
				string fn = _dialog.cancel().GetComponent<UIButtonMessage>().functionName;
				GameObject target = _dialog.cancel().GetComponent<UIButtonMessage>().target;
				
				if( target != null )
				{
					target.SendMessage(fn, _dialog.cancel());
				}
			}
			else if( _dialogClearBonus != null && _dialogClearBonus.gameObject.activeSelf )
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				
				string fn = _dialogClearBonus.ok().GetComponent<UIButtonMessage>().functionName;
				GameObject target = _dialogClearBonus.ok().GetComponent<UIButtonMessage>().target;
				
				if( target != null )
				{
					target.SendMessage(fn, _dialogClearBonus.ok());
				}
			}
			else if( _dialogRankUp != null && _dialogRankUp.gameObject.activeSelf )
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				
				string fn = _dialogRankUp.ok().GetComponent<UIButtonMessage>().functionName;
				GameObject target = _dialogRankUp.ok().GetComponent<UIButtonMessage>().target;
				
				if( target != null )
				{
					target.SendMessage(fn, _dialogRankUp.ok());
				}
			}
			else if( _dialogFriend != null && _dialogFriend.gameObject.activeSelf )
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				
				string fn = _dialogFriend.cancel().GetComponent<UIButtonMessage>().functionName;
				GameObject target = _dialogFriend.cancel().GetComponent<UIButtonMessage>().target;
				
				if( target != null )
				{
					target.SendMessage(fn, _dialogFriend.cancel());
				}
			}
			else if( _dialogInduce != null && _dialogInduce.gameObject.activeSelf )
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				
				string fn = _dialogInduce.cancel().GetComponent<UIButtonMessage>().functionName;
				GameObject target = _dialogInduce.cancel().GetComponent<UIButtonMessage>().target;
				
				if( target != null )
				{
					target.SendMessage(fn, _dialogInduce.cancel());
				}
			}
			else if( _dialogMonster != null && _dialogMonster.gameObject.activeSelf )
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				
				string fn = _dialogMonster.cancel().GetComponent<UIButtonMessage>().functionName;
				GameObject target = _dialogMonster.cancel().GetComponent<UIButtonMessage>().target;
				
				if( target != null )
				{
					target.SendMessage(fn, _dialogMonster.cancel());
				}
			}
		}
	}

	/// <summary>
	/// ANDROIDのBACKキー起動タイミング調節
	/// </summary>
	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}
	/// <summary>
	/// Sets the localized label texts only when this page is the race page's current page at Start;
	/// otherwise the labels are left untouched.
	/// </summary>
	private void InitText_MenuRace_result()
	{
		if (Utility.race().getPage(Utility.race().pageMgr().getPage()) == this)
		{
			transform.FindChild("btn_open").FindChild("btn_open_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_btn02");//開封
			transform.FindChild("Exp_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RESULT_mes01");// // 経験値
			transform.FindChild("GetCapsule_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MAIN_GAME_PAUSE_02");//  おまけ
			transform.FindChild("Gold_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RESULT_mes00");//  勝利金
			transform.FindChild("Time_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RESULT_mes02");//  タイム			
			transform.FindChild("Time_mission_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RESULT_mes03");// 目標
			transform.FindChild("Ticket_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RESULT_mes05");//闘技場チケット
			transform.FindChild("warning_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_RESULT_EXCESS_STONE");
		}
	}
	
	/// <summary>
	/// クリアボーナスダイアログ表示
	/// </summary>
	private void clearDialog()
	{
		// With Msg.ClearBonus set, the dialog's button moves the sequence on to RankUp.
		this._msg = Msg.ClearBonus;
		this._dialogClearBonus.open(string.Empty, string.Empty, base.gameObject, "dialogButton");
		
		// Shows only the _prizeCount entries that responseRaceResult filled.
		for (int i = 0; i < this._prizeCount; i ++)
		{
			this._dialogClearBonus.setPrize(i, this._prize[i].type, this._prize[i].val, this._prize[i].monsterName);
		}
		// Uses the clear state that responseRaceResult may just have raised, so the stars won in
		// this race are included.
		int limit = (Share.get().param.raceClearState[Share.get().param.mainGame.raceId] - RaceInfoManager.ClearStateMark.DETAIL.Challenge.BRONZE);
		for (int i = 0; i < limit; i ++)
		{
			this._dialogClearBonus.setStar(i, true);
		}
	}
	
	/// <summary>
	/// 特殊なレベルアップか確認する
	/// </summary>
	/// <param name="checkLevel"></param>
	/// <returns></returns>
	private bool IsSpecialRankUp(int checkLevel)
	{
		// Checks the config values special_reward_lv1 up to SpecialRankupTablMax; a value equal to
		// the level makes the rank-up special. With values 10, 20, 30, level 20 returns true at
		// the second key.
		string specialKey = "special_reward_lv";
		for(int lvNum = 1; lvNum <= global::DialogRankUpSpecial.SpecialRankupTablMax; lvNum ++)
		{
			if(Share.get().dataTableManager.GetConfigData_Int(specialKey + lvNum.ToString()).Equals(checkLevel))
			{
				//テーブル「CONFIG_DATA」にレベルが一致するデータがあった場合、ミラクルレベルアップ演出
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// レベルアップダイアログ表示
	/// </summary>
	private void rankDialog() 
	{
		// A special rank-up runs the special dialog, then the reward dialog, then
		// DialogRankUpInfo; a plain one starts at the reward dialog. dialogButton opens each next
		// dialog when the previous one closes.
		if(this.IsSpecialRankUp(Share.get().param.user.rank))
		{
			this.DialogRankUpSpecial();
		}
		else
		{
			this.DialogRankUpReward();
		}
		ToastControl.TraceLevelUp( Share.get().param.user.rank );
	}

	/// <summary>
	/// ダイアログ表示（レベルアップ演出）
	/// </summary>
	private void DialogRankUpInfo()
	{
		// Compares the snapshot in _oldParam with the user values the response has just written.
		this._msg = Msg.RankUp;
		this._dialogRankUp.open(string.Empty, string.Empty, base.gameObject, "dialogButton");
		this._dialogRankUp.setCost(this._oldParam.costMax, Share.get().param.user.deckCost);
		this._dialogRankUp.setFriend(this._oldParam.friendMax, Share.get().param.user.friendMax);
		this._dialogRankUp.setRacePoint(this._oldParam.rpMax, Share.get().param.user.racePointMax);
		this._dialogRankUp.setRank(this._oldParam.rank, Share.get().param.user.rank);
	}
	
	/// <summary>
	/// ダイアログ表示（ミラクルレベルアップ演出）
	/// </summary>
	private void DialogRankUpSpecial()
	{
		this._msg = Msg.RankUpSpecial;
		this._dialogRankUpSpecial.open(string.Empty, string.Empty, base.gameObject, "dialogButton");
	}
	
	/// <summary>
	/// ダイアログ表示（ミラクルレベルアップ報酬はここから表示）
	/// </summary>
	private void DialogRankUpReward()
	{
		this._msg = Msg.RankUpReward;
		this._dialogRankUpReward.open(string.Empty, string.Empty, base.gameObject, "dialogButton");
	}

	/// <summary>
	/// Shared button handler for the general, clear-bonus and rank-up dialogs, with _msg choosing
	/// the action.
	/// </summary>
	private void dialogButton(GameObject obj)
	{
		bool flg = false;

		switch (this._msg)
		{
		case Msg.FriendRequest:
			// After a friend request, a defeat opens the induce dialog; otherwise the page leaves.
			// Input is enabled unless Utility.dialogOver reports an open dialog, in which case it
			// stays off.
			if(Share.get().param.mainGame.result == (int)Config.RACE_RESULT.DEFEAT)
			{
				this._dialog.close(string.Empty);
				this._dialogInduce.open(this.gameObject, "DialogInduceButton", "DialogInduceCancelButton");
			}
			else
			{
				this.nextScene();
				this._dialog.close(string.Empty);
				this.setBoxCollider(Utility.dialogOver().isOpen() ? false : true);
			}
			break;
			
		case Msg.ClearBonus:
			this._dialog.close(string.Empty);
			this._dialogClearBonus.close(string.Empty);
			// Closing the clear bonus resumes the sequence at RankUp.
			this._step = Step.RankUp;
			this._localStep = 0;
			break;
			
		case Msg.RankUp:
			this._dialog.close(string.Empty);
			this._dialogRankUp.close(string.Empty);
			this._step = Step.Tap;
			this._localStep = 0;
			break;
		// The special and reward dialogs each open the next dialog in the chain. Only Msg.RankUp
		// moves _step on, to Tap.
		case Msg.RankUpSpecial:
			this._dialog.close(string.Empty);
			this._dialogRankUp.close(string.Empty);
			this._dialogRankUpSpecial.close(string.Empty);
			this._localStep = 0;
			this.DialogRankUpReward();
			break;
		case Msg.RankUpReward:
			this._dialog.close(string.Empty);
			this._dialogRankUp.close(string.Empty);
			this._dialogRankUpReward.close(string.Empty);
			this._localStep = 0;
			this.DialogRankUpInfo();
			break;
			
		// Presses on the connecting dialog do nothing; the response handler closes it.
		case Msg.NetConnect:
			break;
			
		case Msg.NetError:
			flg = true;
			break;
			
		case Msg.NetRetry:
			// In the tutorial step, setting _localStep to 0 makes Update send the tutorial request
			// again; otherwise the race result is posted again.
			if (this._step == Step.Tutorial)
			{
				this._msg = Msg.NetConnect;
				this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
				this._localStep = 0;
			}
			else
			{
				this.connectResult();
			}
			break;
			
		case Msg.NetRetryLogin:
			//サーバー送信する
			this._msg = Msg.NetConnect;
			this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
			NetUtility.sendUserLogin(base.gameObject, "responseUserLogin");
			break;
			
		default:
			break;
		}

		// Only NetError reaches here: the dialog closes and input returns.
		if (flg)
		{
			this._dialog.close(string.Empty);
			this.setBoxCollider(true);
		}
	}

	private void AppQuitButton(GameObject obj)
	{
		// Target of the session-error dialog's button.
		Application.Quit();
	}

	private void dialogMonsterButton(GameObject obj)
	{
		this._dialogMonster.close(string.Empty);
		// Re-enables input only on this page; the footer and race buttons keep their state.
		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
	}

	private void dialogFriendButton(GameObject obj)
	{
		// Handles the friend dialog that open2Button opened. On a defeat, the induce dialog is
		// offered instead of leaving.
		switch (this._msg)
		{
		case Msg.FriendPoint:
			if(Share.get().param.mainGame.result == (int)Config.RACE_RESULT.DEFEAT)
			{
				this._dialogFriend.close(string.Empty);
				this._dialogInduce.open(this.gameObject, "DialogInduceButton", "DialogInduceCancelButton");
			}
			else
			{
				this._dialogFriend.close("nextScene");
				this.setBoxCollider(Utility.dialogOver().isOpen() ? false : true);
			}
			break;
			
		case Msg.FriendShinsei:
			// OK closes the dialog and passes connectFriendRequest to close. Cancel leaves the
			// page, or on a defeat offers the induce dialog.
			if (this._dialogFriend.isOK(obj))
			{
				this._dialogFriend.close("connectFriendRequest");
			}
			else if (this._dialogFriend.isCancel(obj))
			{
				if(Share.get().param.mainGame.result == (int)Config.RACE_RESULT.DEFEAT)
				{
					this._dialogFriend.close(string.Empty);
					this._dialogInduce.open(this.gameObject, "DialogInduceButton", "DialogInduceCancelButton");
				}
				else
				{
					this._dialogFriend.close(string.Empty);
					this.nextScene();
					this.setBoxCollider(Utility.dialogOver().isOpen() ? false : true);
				}
			}
			break;
			
		default:
			break;
		}
	}
	
	private void DialogInduceButton(GameObject obj)
	{
		// Switches to the monster tab and moves that tab to its box page instead of returning to
		// the race page.
		int receipt = this._dialogInduce.GetInduce();
		this._dialogInduce.close();
		this.setBoxCollider(Utility.dialogOver().isOpen() ? false : true);
		
		Utility.tab().changeTab(TabController.page_monster);
		if(receipt == DialogInduce.Induce.MONSTER_SCOUT)
		{
			Utility.monster().pageMgr().moveLeft(MenuMonster.Page.box, 0);
		}
		else
		{
			Utility.monster().pageMgr().moveLeft(MenuMonster.Page.box, 0);
		}
	}
	
	private void DialogInduceCancelButton(GameObject obj)
	{
		// Cancel leaves for the race page, as after a win.
		this.nextScene();
		this._dialogInduce.close();
		this.setBoxCollider(Utility.dialogOver().isOpen() ? false : true);
	}

	private void connectFriendRequest()
	{
		// Input stays off and the connecting dialog stays up while the request runs;
		// responseFriendRequest closes both dialogs.
		this.setBoxCollider(false);
		this._msg = Msg.NetConnect;
		this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		NetUtility.sendFriendRequest(base.gameObject, "responseFriendRequest", Share.get().param.mainGame.supporterUserId);
	}

	private void connectResult()
	{
		// Puts the page into a waiting state. With Msg.NetConnect set, presses on the connecting
		// dialog are ignored until responseRaceResult replies.
		this._msg = Msg.NetConnect;
		this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);

		string getCharacter = string.Empty;
		// Slot indices as a comma list. _openCount 3 builds "0,1,2," and the trim leaves "0,1,2";
		// zero capsules leaves an empty string.
		for (int i = 0; i < this._openCount; i ++)
		{
			getCharacter += string.Empty + i + ",";
		}
		getCharacter = getCharacter.Trim(',');

		// A hand-built JSON object of the race's collected counts, sent as a single string.
		string getItem = "{";
		getItem += "\"coin\":"                + Share.get().param.mainGame.coin;
		getItem += ",\"chucker\":"            + Share.get().param.mainGame.chucker;
		getItem += ",\"cube\":"               + Share.get().param.mainGame.cube;
		getItem += ",\"cube\":"               + Share.get().param.mainGame.cube;
		getItem += ",\"monsterskill\":"       + Share.get().param.mainGame.monsterSkill;
		getItem += ",\"operatorskill\":"      + Share.get().param.mainGame.operatorSkill;
		getItem += ",\"change\":"             + Share.get().param.mainGame.change;
		getItem += "}";

		// Clear time rounded up to a whole number, so 83.2 is sent as 84.
		int webview_TimerCount = Mathf.CeilToInt(Share.get().param.mainGame.clearTime);
		NetUtility.sendRaceResult(base.gameObject, "responseRaceResult", Share.get().param.mainGame.result, getCharacter, webview_TimerCount, getItem);
		// The level-complete tracking call is made only for device logins.
		if(Share.get().save.loginType == SaveData.DEVICE_LOGIN)
		{
			GTokenAnalytics.levelCompleteTracking();
		}
		this.setBoxCollider(false);
	}
	
	private void TutorialDialog()
	{
		// Places the tutorial menu under Anchor/Dialog; responseTutoResult looks for a
		// TUTORIAL_MENU child there to show rewards.
		GameObject asset = Resources.Load("prefab/TUTORIAL_MENU") as GameObject;
		GameObject obj = RaldanoUtility.clone(asset, GameObject.Find("Anchor/Dialog").transform, true);
		DialogTutorial _dialogTutorial = obj.GetComponent<DialogTutorial>();
	}
	
	private void nextScene()
	{
		((MenuRace_map)Utility.race().getPage(0)).setFocus(false);
		MenuRace race = Utility.race();
		MenuRace_map map = (MenuRace_map)race.getPage(0);
		map.init();
		map.setFocus(false);
		if (!Utility.isMonsterBoxFull())
		{
			// The page to leave from depends on the game mode: result_easy in NORMAL mode,
			// result_normal otherwise.
			Utility.race().pageMgr().moveLeft(MenuRace.Page.race, (Share.get().save.gameMode == (int)Config.GAME_MODE.NORMAL ? MenuRace.Page.result_easy : MenuRace.Page.result_normal));
		}
	}

	private int addParam(int v)
	{
		// The step is a number made of as many ones as the value has digits minus one, with a
		// minimum of 1. For 1234 it is 111, so the counter reaches 1332 after 12 frames and snaps
		// to 1234. Values 0 to 9 give 1.
		string cs = string.Empty;
		for (int i = 0; i < v.ToString().Length - 1; i ++)
		{
			cs += string.Empty + 1;
		}
		if (cs == string.Empty)
		{
			return 1;
		}
		else
		{
			int result = System.Convert.ToInt32(cs);
			return (result <= 0 ? 1 : result);
		}
	}

	/// <summary>
	/// ガチャ開封。
	/// </summary>
	private void capsuleOpen(int i)
	{
		// Only an unopened slot (0) opens: the capsule hides, the open effect shows, the card
		// texture is set and the slot is marked 1 at once. The card itself appears after
		// CapsuleOpenDelayTime. Slots at -1 or 1 only hide the effect, which lets capsuleAllOpen
		// pass every slot.
		if (this._open[i] == 0)
		{
			RaldanoNGUIUtility.setActive(this._result.capsule[i].gameObject, false);
			RaldanoNGUIUtility.setActive(this._result.effOpen[i].gameObject, true);
			// Invoke calls a method by name without arguments, so the slot number goes into the
			// name and cardOpen0 to cardOpen9 forward it.
			this.Invoke("cardOpen" + i, RaceInfoManager.CapsuleOpenDelayTime);
			
			this.setCard(i, this._capsuleCard[i].id);
			this._open[i] = 1;
		}
		else
		{
			RaldanoNGUIUtility.setActive(this._result.effOpen[i].gameObject, false);
		}
	}
	/// <summary>
	/// カード開封。
	/// </summary>
	private void cardOpen(int i)
	{
		RaldanoNGUIUtility.setActive(this._result.capsule[i].gameObject, false);
		RaldanoNGUIUtility.setActive(this._result.card[i].gameObject, true);
	}
	/// <summary>
	/// Invoke targets from capsuleOpen, one for each of the ten slots.
	/// </summary>
	private void cardOpen0()
	{
		this.cardOpen(0);
	}
	private void cardOpen1()
	{
		this.cardOpen(1);
	}
	private void cardOpen2()
	{
		this.cardOpen(2);
	}
	private void cardOpen3()
	{
		this.cardOpen(3);
	}
	private void cardOpen4()
	{
		this.cardOpen(4);
	}
	private void cardOpen5()
	{
		this.cardOpen(5);
	}
	private void cardOpen6()
	{
		this.cardOpen(6);
	}
	private void cardOpen7()
	{
		this.cardOpen(7);
	}
	private void cardOpen8()
	{
		this.cardOpen(8);
	}
	private void cardOpen9()
	{
		this.cardOpen(9);
	}
	
	/// <summary>
	/// 開封オープン(選択演出ON)
	/// </summary>
	private void openButton()
	{
		// Rebuilds the list handed to the opening scene from buff, keeping monsters flagged new or
		// with rarity at least MONSTER_RARE_NEW_BORN_SCENE.
		Share.get().param.gachaMonstersList.Clear();
		for (int i = 0; i < this.buff.Count; i ++)
		{
			if (((MonsterCard)this.buff[i]).newFlg == (int)Config.BOLEAN.TRUE || Share.get().dataTableManager.monsterTable[((MonsterCard)this.buff[i]).id].Rare >= Config.MONSTER_RARE_NEW_BORN_SCENE)
			{

				Share.get().param.gachaMonstersList.Add(this.buff[i]);
			}
		}
		
		// If any monster qualifies, the fade ends in CapsuleOpen and AfterOpen opens every
		// capsule; otherwise all capsules open at once.
		if (Share.get().param.gachaMonstersList.Count > 0)
		{
			this.fo.StartFade(true, this.gameObject, "CapsuleOpen", Gacha.NewBorn.Duration);
			this.all = true;
			this.target = -1;
		}
		else
		{
			this.capsuleAllOpen();
		}
	}
	
	/// <summary>
	/// 全開封
	/// </summary>
	private void capsuleAllOpen()
	{
		// Covers all ten slots; capsuleOpen skips those that are unused or already opened.
		for (int i = 0; i < 10; i ++)
		{
			this.capsuleOpen(i);
		}
	}
	
	/// <summary>
	/// 決定
	/// </summary>
	private void open2Button()
	{
		// Input is turned off while the friend dialogs run. If the supporter is a friend, the
		// friend points are shown with OK only; otherwise a friend request is offered with OK and
		// Cancel, and _msg tells dialogFriendButton which case applies.
		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
		
		if( Share.get().save.tutorialFlg == SaveData.TUTORIAL_END )
		{
			if (Share.get().param.mainGame.supporterFriend)
			{
				int point = this._addFriendPoint;
				string str = Share.get().param.mainGame.supporterName + "\n" + Share.get().dataTableManager.GetString("RACE_02008_name");
				string message = Share.get().dataTableManager.GetString("RACE_02008_point") + "\n" + point + " " + Share.get().dataTableManager.GetString("RACE_02008_kakutoku");
				this._msg = Msg.FriendPoint;
				this._dialogFriend.open
				(
					str,
					message,
					base.gameObject,
					"dialogFriendButton",
					BaseDialog.Label.ok
				);
				// The dialog shows the card in deck slot 4.
				this._dialogFriend.setCard(Share.get().param.mainGame.deck[4].id);
			}
			else
			{
				string str = Share.get().param.mainGame.supporterName + "\n" + Share.get().dataTableManager.GetString("RACE_02009_name");
				this._msg = Msg.FriendShinsei;
				this._dialogFriend.open
				(
					str,
					Share.get().dataTableManager.GetString("RACE_02009_shinsei"),
					base.gameObject,
					"dialogFriendButton",
					BaseDialog.Label.ok,
					BaseDialog.Label.cancel
				);
				this._dialogFriend.setCard(Share.get().param.mainGame.deck[4].id);
			}
		}
		else
		{
			if (Share.get().param.mainGame.supporterFriend)
			{
				int point = this._addFriendPoint;
				string str = Share.get().param.mainGame.supporterName + "\n" + Share.get().dataTableManager.GetString("RACE_02008_name");
				string message = Share.get().dataTableManager.GetString("RACE_02008_point") + "\n" + point + " " + Share.get().dataTableManager.GetString("RACE_02008_kakutoku");
				this._msg = Msg.FriendPoint;
				this._dialogFriend.open
				(
					str,
					message,
					base.gameObject,
					"dialogFriendButton",
					BaseDialog.Label.ok
				);
				this._dialogFriend.setCard(Share.get().param.mainGame.deck[4].id);
			}
			else
			{
				string str = Share.get().param.mainGame.supporterName + "\n" + Share.get().dataTableManager.GetString("RACE_02009_name");
				this._msg = Msg.FriendShinsei;
				this._dialogFriend.open
				(
					str,
					Share.get().dataTableManager.GetString("RACE_02009_shinsei"),
					base.gameObject,
					"dialogFriendButton",
					BaseDialog.Label.ok,
					BaseDialog.Label.cancel
				);
				this._dialogFriend.setCard(Share.get().param.mainGame.deck[4].id);
			}
		}
	}

	private void setCard(int idx, int id)
	{
		// Sets the texture and restores the page's card scale.
		Utility.setCardTexture(this._result.card[idx], id);
		this._result.card[idx].transform.localScale = this._result.scale;
	}

	private void setBoxCollider(bool flag)
	{
		// Toggles input on this page, the race header buttons and the tab footer together.
		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, flag);
		Utility.race().setButtonCollider(flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
	}

	/// <summary>
	/// ガチャ開封。
	/// </summary>
	private void tap(GameObject obj)
	{
		// Taps outside the Tap step are ignored, for example during the count-up or while a dialog
		// chain runs.
		if (this._step != Step.Tap)
		{
			return;
		}

		for (int i = 0; i < this._result.capsule.Length; i ++)
		{
			switch (this._open[i])
			{
			case 0:
				// For an unopened slot, the capsule's card is looked up in buff by id and exp. A
				// new monster plays the opening scene for this slot alone and leaves buff;
				// otherwise the capsule opens at once. With no match in buff, the tap does
				// nothing.
				if (RaldanoUtility.stringToInt(obj.name) == i)
				{
					for (int j = 0; j < this.buff.Count; j ++)
					{
						if (this._capsuleCard[i].id == ((MonsterCard)this.buff[j]).id && this._capsuleCard[i].exp == ((MonsterCard)this.buff[j]).exp)
						{
							if (((MonsterCard)this.buff[j]).newFlg == (int)Config.BOLEAN.TRUE)
							{
								Share.get().param.gachaMonstersList.Clear ();
								Share.get().param.gachaMonstersList.Add(this.buff[j]);
								this.buff.RemoveAt (j);
								this.fo.StartFade(true, this.gameObject, "CapsuleOpen", Gacha.NewBorn.Duration);
								this.all = false;
								this.target = i;
							}
							else
							{
								this.capsuleOpen (i);
							}
							break;
						}
					}
				}
				break;
				
			case 1:
				// An opened slot shows the monster dialog, with the level computed from exp.
				// dialogMonsterButton restores input.
				if (RaldanoUtility.stringToInt(obj.name) == i)
				{
					this._dialogMonster.open(string.Empty, string.Empty, base.gameObject, "dialogMonsterButton");
					MONSTER_DATA data = Share.get().dataTableManager.monsterTable[this._capsuleCard[i].id];
					Utility.monsterDialogParam
					(
						this._dialogMonster,
						this._capsuleCard[i].id,
						Utility.getMonsterLevel(data.ExpType, this._capsuleCard[i].exp, data.MaxLv)
					);
					this.setBoxCollider(false);
				}
				break;
			}
		}
	}

	private void capsuleColor(int i, int monsterId)
	{
		// Picks the capsule sprite from the egg colour of the monster's rarity. RESULT_cap1 stays
		// when no case matches.
		string capture  = "RESULT_cap1";
		MONSTER_DATA data = Share.get().dataTableManager.monsterTable[monsterId];

		switch( Utility.GetRareToEggColor(data.Rare) )
		{
		case Gacha.Eggs.RED   : capture = "RESULT_cap1"; break;
		case Gacha.Eggs.YELLOW: capture = "RESULT_cap0"; break;
		case Gacha.Eggs.BLUE  : capture = "RESULT_cap2"; break;
		case Gacha.Eggs.BLACK : capture = "RESULT_cap3"; break;
		}
		this._result.capsule[i].spriteName = capture;
	}


	/// <summary>
	/// Held by value in _oldParam, so init overwrites its fields in place on each visit.
	/// </summary>
	private struct OldParam
	{
		public int rank;
		public int exp;
		public int costMax;
		public int rpMax;
		public int friendMax;
	}

	private void responseRaceResult()
	{
		// A network status of 1 means a response arrived, and its JSON status then chooses between
		// success, session error and login retry. Any other network status leads to the NetRetry
		// dialog.
		RaldanoNetwork network = Share.get().network;

		bool flg = false;
		if (network.getStatus() == 1)
		{
			JSONObject jsonResponse = new JSONObject(network.textUTF8());

			//Common parameter.
			int responseStatus = NetUtility.getStatus(jsonResponse);

			//Data only.
			JSONObject jsonObjectMonsters;
			JSONObject jsonObjectStars   ;
			int fieldInt1                ;
			int fieldInt2                ;

			JSONObject jsonPrize         ;

			// Reset so that a response without star entries does not reuse an earlier value.
			this._star = 0;
			bool temp  = false;
			switch (responseStatus)
			{
			case Config.NET_STATUS_OK:
				bool flagFlashText = false;
				Share.get().param.mainGame.getTicketCount            = 0;
				Share.get().param.mainGame.getUpgradeStone1Count     = 0;
				Share.get().param.mainGame.getUpgradeStone2Count     = 0;
				Share.get().param.mainGame.getUpgradeStone3Count     = 0;
				Share.get().param.mainGame.getEvolutionStone1Count   = 0;
				Share.get().param.mainGame.getEvolutionStone2Count   = 0;
				Share.get().param.mainGame.getEvolutionStone3Count   = 0;
				transform.FindChild("warning_Label").gameObject.SetActive(flagFlashText);
				// The level lookup sets temp. When it is true the rewards are read; otherwise the
				// race is handled as time over.
				NetUtility.getFieldInt(jsonResponse, "level", ref temp);
				if (temp)
				{
					this._addGold        = NetUtility.getFieldInt(jsonResponse, "get_gold");
					this._addExp         = NetUtility.getFieldInt(jsonResponse, "get_exp");
					this._addFriendPoint = NetUtility.getFieldInt(jsonResponse, "get_point");
					this._addUpgradeStone1   = NetUtility.getFieldInt(jsonResponse, "get_enchant_01");
					this._addUpgradeStone2   = NetUtility.getFieldInt(jsonResponse, "get_enchant_02");
					this._addUpgradeStone3   = NetUtility.getFieldInt(jsonResponse, "get_enchant_03");
					this._addEvolutionStone1 = NetUtility.getFieldInt(jsonResponse, "get_evolution_01");
					this._addEvolutionStone2 = NetUtility.getFieldInt(jsonResponse, "get_evolution_02");
					this._addEvolutionStone3 = NetUtility.getFieldInt(jsonResponse, "get_evolution_03");
					// Ticket gain is the server total minus the local total, so a server total of
					// 7 against a local 5 gives 2.
					this._addTicket          = (NetUtility.getFieldInt(jsonResponse, "pvp_ticket") - Share.get().param.user.pvpTicket);
					Share.get().param.user.rank        = NetUtility.getFieldInt(jsonResponse, "level");
					Share.get().param.user.racePoint   = NetUtility.getFieldInt(jsonResponse, "rp");
					Share.get().param.user.update_d    = NetUtility.GetFieldLong(jsonResponse, "update_d");
					Share.get().param.user.gold        = NetUtility.getFieldInt(jsonResponse, "gold");
					Share.get().param.user.exp         = NetUtility.getFieldInt(jsonResponse, "exp");
					Share.get().param.user.friendPoint = NetUtility.getFieldInt(jsonResponse, "point");
					Share.get().param.user.deckCost    = NetUtility.getFieldInt(jsonResponse, "cost");
					Share.get().param.user.friendMax   = NetUtility.getFieldInt(jsonResponse, "max_friend");
					Share.get().param.user.pvpTicket   = NetUtility.getFieldInt(jsonResponse, "pvp_ticket");

						// Exp within the current rank comes from the user table. If rank 3 needs
						// 300 and rank 2 needs 150, nextNeedExp is 150, and an exp of 200 gives
						// nowExp 50. Rank 1 uses 0 as its lower bound.
						Share.get().param.user.racePointMax = Utility.getUserTableRacePointMax(Share.get().param.user.rank);
						int next = Utility.getUserTableNextExp(Share.get().param.user.rank);
						int pre  = (Share.get().param.user.rank != 1 ? Utility.getUserTableNextExp(Share.get().param.user.rank - 1) : 0);
						Share.get().param.user.racePointNow = Share.get().param.user.racePoint;
						Share.get().param.user.nextNeedExp  = next - pre;
						Share.get().param.user.nowExp       = Share.get().param.user.exp - pre;

						// Each stone is added only when the sum stays at or below 999. Otherwise
						// it is set to Config.AMOUNT_MAX_OMAMORI and the warning is flagged, as
						// when 990 plus 15 would give 1005.
						if (Share.get().param.user.upgradeStone1 + this._addUpgradeStone1 <= 999)
						{
							Share.get().param.user.upgradeStone1 = Share.get().param.user.upgradeStone1 + this._addUpgradeStone1;
						}
						else
						{
							Share.get().param.user.upgradeStone1 = Config.AMOUNT_MAX_OMAMORI;
							flagFlashText = true;

						}
						
						if (Share.get().param.user.upgradeStone2 + this._addUpgradeStone2 <= 999)
						{
							Share.get().param.user.upgradeStone2 = Share.get().param.user.upgradeStone2 + this._addUpgradeStone2;
						}
						else
						{
							Share.get().param.user.upgradeStone2 = Config.AMOUNT_MAX_OMAMORI;
							flagFlashText = true;
						}
						
						if (Share.get().param.user.upgradeStone3 + this._addUpgradeStone3 <= 999)
						{
							Share.get().param.user.upgradeStone3 = Share.get().param.user.upgradeStone3 + this._addUpgradeStone3;
						}
						else
						{
							Share.get().param.user.upgradeStone3 = Config.AMOUNT_MAX_OMAMORI;
							flagFlashText = true;

						}
						
						if (Share.get().param.user.evolutionStone1 + this._addEvolutionStone1 <= 999)
						{
							Share.get().param.user.evolutionStone1 = Share.get().param.user.evolutionStone1 + this._addEvolutionStone1;
						}
						else
						{
							Share.get().param.user.evolutionStone1 = Config.AMOUNT_MAX_OMAMORI;
							flagFlashText = true;
						}
						
						if (Share.get().param.user.evolutionStone2 + this._addEvolutionStone2 <= 999)
						{
							Share.get().param.user.evolutionStone2 = Share.get().param.user.evolutionStone2 + this._addEvolutionStone2;
						}
						else
						{
							Share.get().param.user.evolutionStone2 = Config.AMOUNT_MAX_OMAMORI;
							flagFlashText = true;
						}
						
						if (Share.get().param.user.evolutionStone3 + this._addEvolutionStone3 <= 999)
						{
							Share.get().param.user.evolutionStone3 = Share.get().param.user.evolutionStone3 + this._addEvolutionStone3;
						}
						else
						{
							Share.get().param.user.evolutionStone3 = Config.AMOUNT_MAX_OMAMORI;
							flagFlashText = true;
						}
						// The warning label shows if any of the six stones hit the cap.
						transform.FindChild("warning_Label").gameObject.SetActive(flagFlashText);

					//モンスターの獲得
					if ((jsonObjectMonsters = jsonResponse.GetField("monsters")) != null)
					{
						// Null entries are skipped. Each monster is added both to the box and to
						// the shared gacha list.
						foreach (JSONObject obj in jsonObjectMonsters.list)
						{
							if (obj.ToString() == Config.NET_NULL)
							{
								continue;
							}
							Utility.addMonster(obj);
							Utility.addGachaMonster(obj);
						}
					}

					// buff copies the list after the additions. openButton and tap later clear and
					// refill the shared list, while buff keeps the full set.
					this.buff = (System.Collections.ArrayList)Share.get().param.gachaMonstersList.Clone();
					
					//星の獲得
					this._prizeCount = 0;
					if ((jsonObjectStars = jsonResponse.GetField("stars")) != null)
					{
						foreach (JSONObject objStars in jsonObjectStars.list)
						{
							if (objStars.ToString() == Config.NET_NULL)
							{
								continue;
							}
							
							// Entries beyond the three _prize slots are logged and skipped, so
							// _star comes from the last accepted entry.
							if( this._prizeCount >= this._prize.Length )
							{
								UnityEngine.MonoBehaviour.print( "_prizeCount=" + this._prizeCount );
								continue;
							}
							//次にサーバーより受ける値[0=>銅、1=>銀、2=>ゴールド]
							this._star = NetUtility.getFieldInt(objStars, "star");

							fieldInt1 = NetUtility.getFieldInt(objStars, "prize_type");
							fieldInt2 = NetUtility.getFieldInt(objStars, "prize_value");
							this._prize[this._prizeCount].type = fieldInt1;
							this._prize[this._prizeCount].val  = fieldInt2;
							// Types 3, 4 and 5 add the value to crystal, PvP point and PvP ticket.
							// Type 6 adds the monster found under "monsters" and records its name.
							// Any other type only records its type and value.
							switch (fieldInt1)
							{
							case 3: Share.get().param.user.crystal   += fieldInt2; break;
							case 4: Share.get().param.user.pvpPoint  += fieldInt2; break;
							case 5: Share.get().param.user.pvpTicket += fieldInt2; break;
							case 6: //モンスター
								{  
									jsonPrize = objStars.GetField("monsters");
									if (jsonPrize != null)
									{
										Utility.addMonster(jsonPrize);
										int monster_id = NetUtility.getFieldInt(jsonPrize, "monster_id");
										MONSTER_DATA data = Share.get().dataTableManager.monsterTable[monster_id];
										this._prize[this._prizeCount].monsterName = data.MonsterName;
									}
								}
								break;
							}
							this._prizeCount++;
						}

						// The clear state only rises: it is raised to star + BRONZE and the clear
						// flags are updated only when the stored state is lower.
						if (Share.get().param.raceClearState[Share.get().param.mainGame.raceId] < this._star + RaceInfoManager.ClearStateMark.DETAIL.Challenge.BRONZE)
						{
							Share.get().param.raceClearState[Share.get().param.mainGame.raceId] = this._star + RaceInfoManager.ClearStateMark.DETAIL.Challenge.BRONZE;
							Utility.ClearFlagUpdate();
						}

					}
					
				}
				else
				{
					//TIME_OVERの場合
					if (Share.get().param.raceClearState[Share.get().param.mainGame.raceId] == 1)
					{
						//未プレイだった時、プレイ済にする
						Share.get().param.raceClearState[Share.get().param.mainGame.raceId] = 2;
						Utility.ClearFlagUpdate();
					}
				}


				// Players still in the tutorial pass through the tutorial request before the
				// count-up; everyone else starts at Init.
				if(Share.get().save.tutorialFlg != SaveData.TUTORIAL_END)
				{
					this._step = Step.Tutorial;
				}
				else
				{
					this._step = Step.Init;
				}
				this._dialog.close(string.Empty);
				this.setBoxCollider(false);
				break;
					
			case Config.NET_STATUS_SESSION_ERROR:
				// A session error shows the shared background, if present, and a dialog whose
				// button quits the application.
				this._dialog.close(string.Empty);
				
				//共通ダイアログスティック
				if( _dialog.transform.parent.FindChild("sessionError_background") != null )
				{
					_dialog.transform.parent.FindChild("sessionError_background").gameObject.SetActive(true);					
				}
				
				this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("SESSION_ERROR"), base.gameObject, "AppQuitButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;

			default:
				// Any other status retries through a fresh login.
				this._dialog.close(string.Empty);
				this._msg = Msg.NetRetryLogin;
				this._dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;
			}
			// The stage event is traced for every parsed response, whatever its status.
			ToastControl.TraceEvent("Stage", "Stage", Share.get().dataTableManager.raceTable[Share.get().param.mainGame.raceId].RaceName, string.Empty, Share.get().param.mainGame.raceId, Share.get().param.user.rank);
		}
		else
		{
			flg = true;
		}

		if (flg)
		{
			this._dialog.close(string.Empty);
			this._msg = Msg.NetRetry;
			this._dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}
	
	private void responseTutoResult()
	{
		RaldanoNetwork network = Share.get().network;

		bool flg = false;
		if (network.getStatus() == 1)
		{
			JSONObject jsonResponse = new JSONObject(network.textUTF8());

			//Common parameter.
			int responseStatus = NetUtility.getStatus(jsonResponse);

			switch (responseStatus)
			{
			case Config.NET_STATUS_OK:
				// The old totals are kept so the tutorial menu can show the gain: 100 crystal
				// before and 150 after shows 50.
				int _crystal = Share.get().param.user.crystal;
				int _upgradeStone = Share.get().param.user.upgradeStone1;
				int _evolutionStone = Share.get().param.user.evolutionStone1;
				Share.get().param.user.crystal		  = NetUtility.getFieldInt(jsonResponse, "crystal");
				Share.get().param.user.upgradeStone1   = NetUtility.getFieldInt(jsonResponse, "enchant_01");
				Share.get().param.user.evolutionStone1 = NetUtility.getFieldInt(jsonResponse, "evolution_01");
				if (GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") != null)
				{
					int crystal		 = Share.get().param.user.crystal - _crystal;
					int upgradeStone   = Share.get().param.user.upgradeStone1 - _upgradeStone;
					int evolutionStone = Share.get().param.user.evolutionStone1 - _evolutionStone;
					GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").GetComponent<DialogTutorial>().SetReward(upgradeStone, evolutionStone, crystal);
				}

				// Only these three tutorial flags advance here; any other flag keeps its value,
				// and the save runs either way.
				switch (Share.get().save.tutorialFlg)
				{
				case SaveData.TUTORIAL_MESSAGE_LOCK_OPENED://5:
					Share.get().save.tutorialFlg = SaveData.TUTORIAL_MEAL_FORCE_POINTED;
					break;
				case SaveData.TUTORIAL_MEAL_ALERTED://11:
					Share.get().save.tutorialFlg = SaveData.TUTORIAL_SHOP_FORCE_POINTED;
					break;
				case SaveData.TUTORIAL_SHOP_ALERTED://17:
					Share.get().save.tutorialFlg = SaveData.TUTORIAL_AREA_FORCE_POINTED;
					break;
				}
				Share.get().file.save();
				this._dialog.close(string.Empty);
				// Init starts the count-up on the next frame.
				this._step = Step.Init;
				this._localStep = 0;
				break;
					
			case Config.NET_STATUS_SESSION_ERROR:
				this._dialog.close(string.Empty);
				
				//共通ダイアログスティック
				if( _dialog.transform.parent.FindChild("sessionError_background") != null )
				{
					_dialog.transform.parent.FindChild("sessionError_background").gameObject.SetActive(true);					
				}
				
				this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("SESSION_ERROR"), base.gameObject, "AppQuitButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;

			default:
				this._dialog.close(string.Empty);
				this._msg = Msg.NetRetryLogin;
				this._dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;
			}
		}
		else
		{
			flg = true;
		}

		if (flg)
		{
			this._dialog.close(string.Empty);
			this._msg = Msg.NetRetry;
			this._dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}

	private void responseUserLogin()
	{
		RaldanoNetwork network = Share.get().network;

		bool flg = false;
		if (network.getStatus() == 1)
		{
			JSONObject jsonResponse = new JSONObject(network.textUTF8());

			//Common parameter.
			int responseStatus = NetUtility.getStatus(jsonResponse);

			switch (responseStatus)
			{
			case Config.NET_STATUS_OK:
				// After logging in again, the result post is repeated; in the tutorial step,
				// _localStep 0 makes Update send the tutorial request again.
				if (this._step != Step.Tutorial)
				{
					this.connectResult();
				}
				else
				{
					this._localStep = 0;
				}
				break;

			case Config.NET_STATUS_SESSION_ERROR:
				this._dialog.close(string.Empty);
				
				//共通ダイアログスティック
				if( _dialog.transform.parent.FindChild("sessionError_background") != null )
				{
					_dialog.transform.parent.FindChild("sessionError_background").gameObject.SetActive(true);					
				}
				
				this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("SESSION_ERROR"), base.gameObject, "AppQuitButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				// The return skips the retry dialog below.
				return;

			default:
				// Any other status asks to log in again.
				flg = true;
				break;
			}
		}
		else
		{
			flg = true;
		}

		if (flg)
		{
			this._dialog.close(string.Empty);
			this._msg = Msg.NetRetryLogin;
			this._dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}

	private void responseFriendRequest()
	{
		RaldanoNetwork network = Share.get().network;

		bool flg = false;
		// The connecting and friend dialogs close before the outcome is shown.
		this._dialog.close(string.Empty);
		this._dialogFriend.close(string.Empty);
		if (network.getStatus() == 1)
		{
			JSONObject jsonResponse = new JSONObject(network.textUTF8());

			//Common parameter.
			int responseStatus = NetUtility.getStatus(jsonResponse);

			switch (responseStatus)
			{
			case Config.NET_STATUS_OK:
				// All three handled outcomes set Msg.FriendRequest, so their OK button leads on
				// from the page.
				this._msg = Msg.FriendRequest;
				this._dialog.open(string.Empty, Share.get().param.mainGame.supporterName + Share.get().dataTableManager.GetString("FRIEND_06012_frined"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
				
			case Config.NET_STATUS_FRIENDLIMIT:
				this._msg = Msg.FriendRequest;
				this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("FRIEND_LimitOver2"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;

			case Config.NET_STATUS_FRIEND_MAX:
				this._msg = Msg.FriendRequest;
				this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("FRIEND_LimitOver"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;
				
			// Unlisted statuses end in the NetError dialog, whose OK only gives input back. The
			// error statuses listed below go to alertDialog instead.
			default:
				flg = true;
				break; 
				
			case Config.NET_STATUS_ERROR:
			case Config.NET_STATUS_FAKE:
			case Config.NET_STATUS_SESSION_ERROR:
			case Config.NET_STATUS_MAINTENANCE:
				Share.get().alertDialog(responseStatus);
				break;
			}
		}
		else
		{
			flg = true;
		}

		if (flg)
		{
			this._msg = Msg.NetError;
			this._dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}

	private void CapsuleOpen()
	{
		// Called by the fade's callback. The first call instantiates the opening scene with
		// AfterOpen as its return, and later calls restart the same instance. The main camera is
		// handed to the scene and turned off.
		GameObject camera = GameObject.Find("Camera");
		if (openObj == null)
		{
			GameObject obj = Resources.Load("prefab/GACHA_OPEN") as GameObject;
			openObj = Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			openMove = openObj.transform.FindChild("GachaOpenControl").GetComponent<MenuGachaOpen_Move>();
			openMove.NextObj = base.gameObject;
			openMove.NextMethod = "AfterOpen";
			openMove.NextCamera = camera;
			// The "(Clone)" suffix is removed so the object keeps its prefab name.
			openObj.name = openObj.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			openMove.ReStart();
		}
		camera.SetActive(false);
	}

	private void AfterOpen()
	{
		// Return point of the opening scene. It clears the fade, hides the clear-bonus and rank-up
		// objects, opens the capsules chosen by all and target, then fades back in.
		this.fo.SetAlpha(false);

		GameObject obj = GameObject.Find ("Clearbonus");
		if (obj != null)
		{
			obj.SetActive (false);
		}

		obj = GameObject.Find ("Rankup");
		if (obj != null)
		{
			obj.SetActive(false);
		}

		if (this.all)
		{
			this.capsuleAllOpen();
		}
		else
		{
			this.capsuleOpen(this.target);
		}
		this.fo.StartFade(false, null, string.Empty, Gacha.NewBorn.Duration);
	}
	
	private void TutorialRaceResult()
	{
		// Does the same posting and race-header setup as init.
		this.connectResult();
		RACE_DATA data = Share.get().dataTableManager.raceTable[Share.get().param.mainGame.raceId];
		this._result.raceNameLabel.text = data.RaceName;
		if (Share.get().save.gameMode == (int)Config.GAME_MODE.CHALLENGE)
		{
			this._result.time[0].SetTimeValue(data.Star1, NumberFont.TIME.MS);
			this._result.time[1].SetTimeValue(data.Star2, NumberFont.TIME.MS);
			this._result.time[2].SetTimeValue(data.Star3, NumberFont.TIME.MS);
		}
	}
}
