/*
 * Drives the PvP race start page as a per-frame state machine with two modes, chosen in init from
 * Share.get().param.resultPage. In deck mode, the DeckStoryOut animation leads into card
 * selection. EventSelectCard and EventStartBtn then fix the player and enemy cards, InvokeResult
 * shows the element matchup, and Update loads the MainGame scene 3.7 s after the start tap. In
 * result mode, the map page is brought up behind the page and the operator's lines are typed out
 * by SerifPhaseUpdate. A skip tap in RESULT_MOVE then swaps to another race page. Awake caches
 * every object the other methods touch, and startTime, skipFlag and serifIndex are shared between
 * Update, SerifPhaseUpdate and the tap handlers.
 */
using System;
using UnityEngine;


public class MenuRace_rank_pvpstart : BasePage
{
	/// <summary>
	/// Top-level state read by Update. Deck mode uses SERIF_IN, SERIF, SERIF_OUT, CARD_SELECT, a
	/// timed ANIM_PLAY and PHASE_END. Result mode uses an animation-wait ANIM_PLAY, SERIF,
	/// RESULT_MOVE and PHASE_END.
	/// </summary>
	public enum PHASE
	{
		INIT,
		ANIM_PLAY,
		SERIF_IN,
		SERIF,
		SERIF_OUT,
		CARD_SELECT,
		PHASE_END,
		RESULT_MOVE
	}
	
	/// <summary>
	/// Sub-state for one line of dialogue inside SerifPhaseUpdate: INIT loads the line, PLAY types
	/// it, WAIT holds the finished line, and END moves to the next line or leaves the SERIF phase.
	/// </summary>
	public enum SERIF_PHASE
	{
		INIT,
		PLAY,
		WAIT,
		END
	}
	
	/// <summary>
	/// Indexed [player slot 0–4][effect 0–3], bound in InitCommonP: [0] ChangeMon, [1] DeckChangeG,
	/// [2] DeckTextChange (its UISprite is toggled rather than the object) and [3]
	/// Label_DeckTextChange. The parent of [1] stands for the whole slot and is hidden when the
	/// slot has no card.
	/// </summary>
	private GameObject[][] objCardEff = new GameObject[][]{new GameObject[4], new GameObject[4], new GameObject[4], new GameObject[4], new GameObject[4]};
	
	/// <summary>
	/// Outcome overlays indexed by the value CardGameBattle returns: 0 BADParent, 1 EVENParent, 2
	/// GoodParent, 3 GREATParent, 4 WORSTParent. InitDeckEvent hides all of them, so only the one
	/// InvokeResult activates is seen.
	/// </summary>
	private GameObject[] objResult = new GameObject[5];
	
	/// <summary>
	/// Card images of the player's five slots, set in init from mainGame.deck for slots whose id is
	/// above 0.
	/// </summary>
	private UITexture[] texCardP = new UITexture[5];
	
	public MenuRace_rank_pvpstart.PHASE nowPhase;
	
	public MenuRace_rank_pvpstart.SERIF_PHASE nowSerifPhase;

	private GameObject objFooter;

	private GameObject objStartBtn;

	private GameObject objSkipMes;

	private GameObject objSelectMes;

	private GameObject objCommon;

	private UILabel labProfile;

	private UILabel labSerif;

	/// <summary>
	/// Lines played by SerifPhaseUpdate. init replaces this on every call, either with table data
	/// or with a single string-table line.
	/// </summary>
	private SERIF_DATA serifData;

	private string nowSerif;

	/// <summary>
	/// Player slot currently highlighted, or -1 when none is; init resets it so the first tap has
	/// no previous slot to restore.
	/// </summary>
	private int selectIndex;

	private int serifIndex;

	private int serifLength;

	/// <summary>
	/// Position of the next character to append while typing. It starts at 1 because INIT already
	/// shows character 0, and for a one-character line it ends at 2.
	/// </summary>
	private int textCounter;

	/// <summary>
	/// Shared timer base. The serif code restarts it for the 2.5 s hold, and EventStartBtn sets it
	/// for the 3.7 s scene-change delay that deck-mode ANIM_PLAY measures.
	/// </summary>
	private float startTime;

	/// <summary>
	/// Full-screen tap area. It is turned on when the SERIF phase begins and off when the lines end
	/// or when init runs.
	/// </summary>
	private GameObject objSkipCollider;

	/// <summary>
	/// Raised by EventSkip. PLAY consumes it to finish the current line, WAIT uses it to end the
	/// hold, and RESULT_MOVE uses it to leave the page.
	/// </summary>
	private bool skipFlag;

	/// <summary>
	/// Raised by EventAllSkip. While it is true, every SerifPhaseUpdate call is forced into END.
	/// </summary>
	private bool allSkipFlag;

	private GameObject objTitle;

	private Animation animDeck;

	/// <summary>
	/// Copied from param.resultPage in init; it chooses which of the two switch blocks in Update
	/// runs.
	/// </summary>
	private bool isResult = false;
	
	/// <summary>
	/// init, Update and the tap handlers use labProfile, labSerif, objCardEff and the other
	/// references found here without null checks, so these lookups must have run before any of
	/// them.
	/// </summary>
	private void Awake()
	{
		this.InitCommonP();
		this.InitDeckEvent();
		this.InitTextSignU();
		// The legacy Animation component on this object. DeckStoryOut and DeckStoryBattle are
		// played on it, and Update polls isPlaying to detect when a clip has finished.
		this.animDeck = base.animation;
		this.objFooter = Utility.tab().footer();
		this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.INIT);
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (!this.isResult)
		{
			switch (this.nowPhase)
			{
			case MenuRace_rank_pvpstart.PHASE.INIT:
				break;
			case MenuRace_rank_pvpstart.PHASE.SERIF_IN:
				// Waits for the deck animation to stop, then starts the lines at SERIF_PHASE.INIT
				// and enables the skip tap area.
				if (!this.animDeck.isPlaying)
				{
					this.nowPhase = MenuRace_rank_pvpstart.PHASE.SERIF;
					this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.INIT;
					this.objSkipCollider.SetActive(true);
				}
				break;
			case MenuRace_rank_pvpstart.PHASE.SERIF:
				this.SerifPhaseUpdate();
				break;
			case MenuRace_rank_pvpstart.PHASE.SERIF_OUT:
				// Once DeckStoryOut has finished, each occupied slot (id > 0) gets the unselected
				// look: ChangeMon hidden and the other three effects shown. Each empty slot is
				// hidden as a whole before selection opens.
				if (!this.animDeck.isPlaying)
				{
					for (int i = 0; i < 5; i++)
					{
						int num = Share.get().param.mainGame.deck[i].id;
						if (0 < num)
						{
							this.objCardEff[i][0].SetActive(false);
							this.objCardEff[i][1].SetActive(true);
							this.objCardEff[i][2].GetComponent<UISprite>().enabled = true;
							this.objCardEff[i][3].SetActive(true);
						}
						else
						{
							this.objCardEff[i][1].transform.parent.gameObject.SetActive(false);
						}
					}
					this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.CARD_SELECT);
					// When tutorialFlg is not 100, the TUTORIAL_MENU prefab is cloned under
					// Anchor/Dialog. This happens only once, because the phase has already moved
					// to CARD_SELECT before this runs.
					if (Share.get().save.tutorialFlg != 100)
					{
						GameObject prefab = Resources.Load("prefab/TUTORIAL_MENU") as GameObject;
						GameObject gameObject = RaldanoUtility.clone(prefab, GameObject.Find("Anchor/Dialog").transform, true);
						DialogTutorial component = gameObject.GetComponent<DialogTutorial>();
					}
				}
				break;
			case MenuRace_rank_pvpstart.PHASE.CARD_SELECT:
				break;
			case MenuRace_rank_pvpstart.PHASE.ANIM_PLAY:
			{
				// startTime was set by EventStartBtn, so the MainGame scene is requested on the
				// first frame more than 3.7 s after the start tap; for example, a tap at 10.0 s
				// switches just after 13.7 s. Moving to PHASE_END keeps the request from
				// repeating.
				float num2 = Time.time - this.startTime;
				if (3.7f < num2)
				{
					Share.get().sceneManager.SetScene("MainGame");
					this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.PHASE_END);
				}
				break;
			}
			case MenuRace_rank_pvpstart.PHASE.PHASE_END:
				break;
			default:
				return;
			}
		}
		else
		{
			switch (this.nowPhase)
			{
			case MenuRace_rank_pvpstart.PHASE.INIT:
				break;
			case MenuRace_rank_pvpstart.PHASE.SERIF_IN:
				break;
			case MenuRace_rank_pvpstart.PHASE.SERIF:
				this.SerifPhaseUpdate();
				break;
			case MenuRace_rank_pvpstart.PHASE.SERIF_OUT:
				break;
			case MenuRace_rank_pvpstart.PHASE.CARD_SELECT:
				break;
			case MenuRace_rank_pvpstart.PHASE.ANIM_PLAY:
				// In result mode, init enters ANIM_PLAY directly. When animDeck is no longer
				// playing, the result lines start from their first line and the skip tap area is
				// enabled.
				if (!this.animDeck.isPlaying)
				{
					this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.SERIF);
					this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.INIT;
					this.objSkipCollider.SetActive(true);
				}
				break;
			case MenuRace_rank_pvpstart.PHASE.RESULT_MOVE:
				// SerifPhaseUpdate cleared skipFlag when it entered RESULT_MOVE, so this waits for
				// a fresh tap. It then reactivates every child init hid, closes page 10, opens
				// page 5 when save.gameMode is 0 and page 6 otherwise, and clears param.resultPage
				// so the next init takes the deck branch.
				if (this.skipFlag)
				{
					int gameMode;
					for (int i = 0; i < base.transform.childCount; i++)
					{
						base.transform.GetChild(i).gameObject.SetActive(true);
					}
					MenuRace menuRace = Utility.race();
					menuRace.pageMgr().ClosePage(10);
					
					if (0 == Share.get().save.gameMode)
					{
						gameMode = 5;
					}
					else
					{
						gameMode = 6;
					}
					menuRace.pageMgr().OpenPage(gameMode);
					
					this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.PHASE_END);
					this.nowPhase = MenuRace_rank_pvpstart.PHASE.PHASE_END;
					Share.get().param.resultPage = false;
				}
				break;
			case MenuRace_rank_pvpstart.PHASE.PHASE_END:
				break;
			default:
				return;
			}
		}
	}
	
	/// <summary>
	/// Maps the children Change_00 to Change_04 under CommonP/Card to slots 0–4. Other child names
	/// keep -1 and are skipped. Each mapped slot must contain CardTexture, ChangeMon, DeckChangeG,
	/// DeckTextChange and Label_DeckTextChange, or the Find result is null and the access throws.
	/// </summary>
	private void InitCommonP()
	{
		Transform transform = base.transform.Find("CommonP/Card");
		int childCount = transform.childCount;
		
		for (int j = 0; j < childCount; j++)
		{
			Transform child = transform.GetChild(j);
			int num2 = -1;
			string name = child.name;
			string text;
			
			text = name;
			if (text != null)
			{
				if (!(text == "Change_00"))
				{
					if (!(text == "Change_01"))
					{
						if (!(text == "Change_02"))
						{
							if (!(text == "Change_03"))
							{
								if (text == "Change_04")
								{
									num2 = 4;
								}
							}
							else
							{
								num2 = 3;
							}
						}
						else
						{
							num2 = 2;
						}
					}
					else
					{
						num2 = 1;
					}
				}
				else
				{
					num2 = 0;
				}
			}

			if (num2 != -1)
			{
				this.texCardP[num2] = child.Find("CardTexture").GetComponent<UITexture>();
				this.objCardEff[num2][0] = child.Find("ChangeMon").gameObject;
				this.objCardEff[num2][1] = child.Find("DeckChangeG").gameObject;
				this.objCardEff[num2][2] = child.Find("DeckTextChange").gameObject;
				this.objCardEff[num2][3] = child.Find("Label_DeckTextChange").gameObject;
			}
		}

		// References used across phases. Common and Title are siblings of this page and are found
		// through the parent, not among its own children.
		Transform labProfileTransform = base.transform.Find("ENEMY/Detail/textDetail");
		this.labProfile = labProfileTransform.GetComponent<UILabel>();

		Transform labSerifTransform = base.transform.Find("ENEMY/Serif/textSerif");
		this.labSerif = labSerifTransform.GetComponent<UILabel>();

		this.objStartBtn = base.transform.Find("TextSignU/btnCommon").gameObject;
		this.objSkipMes = base.transform.Find("TextSignU/SignU/textSkip").gameObject;
		this.objSelectMes = base.transform.Find("TextSignU/SignU/textSlect").gameObject;
		this.objCommon = base.transform.parent.Find("Common").gameObject;
		this.objSkipCollider = base.transform.Find("SkipCollider").gameObject;
		this.objTitle = base.transform.parent.Find("Title").gameObject;

		// The fixed enemy-deck and player captions take their text from the string table by key.
		UILabel component = base.transform.Find("CommonE/winEnemyDeck/label_enemy").GetComponent<UILabel>();
		component.text = Share.get().dataTableManager.GetString("DeckEnemyBase");

		UILabel labelP = base.transform.Find("CommonP/lable_player").GetComponent<UILabel>();
		labelP.text = Share.get().dataTableManager.GetString("STRING_PLAYER");
	}
	
	private void SetCommonP()
	{
	}
	
	/// <summary>
	/// Collects the five outcome overlays under Deck_EVENT by exact child name and hides each one.
	/// Names not in the list are ignored, so a renamed child leaves its objResult entry null.
	/// </summary>
	private void InitDeckEvent()
	{
		Transform transform = base.transform.Find("Deck_EVENT");
		int childCount = transform.childCount;

		for (int j = 0; j < childCount; j++)
		{
			Transform child = transform.GetChild(j);
			int num = -1;
			string name = child.name;
			string text;
			
			text = name;
			
			if (text != null)
			{
				if (!(text == "BADParent"))
				{
					if (!(text == "EVENParent"))
					{
						if (!(text == "GoodParent"))
						{
							if (!(text == "GREATParent"))
							{
								if (text == "WORSTParent")
								{
									num = 4;
								}
							}
							else
							{
								num = 3;
							}
						}
						else
						{
							num = 2;
						}
					}
					else
					{
						num = 1;
					}
				}
				else
				{
					num = 0;
				}
			}

			if (num != -1)
			{
				this.objResult[num] = child.gameObject;
				this.objResult[num].SetActive(false);
			}
		}
	}
	
	private void SetDeckEvent()
	{
	}
	
	/// <summary>
	/// Under textSkip, only children named textSkip receive the skip string. Every child of
	/// textSlect receives the select string, so each of those children must carry a UILabel.
	/// </summary>
	private void InitTextSignU()
	{
		Transform transform = base.transform.Find("TextSignU/SignU/textSkip");

		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.name == "textSkip")
			{
				UILabel component = child.GetComponent<UILabel>();
				component.text = Share.get().dataTableManager.GetString("RACE_textSkip");
			}
		}

		transform = base.transform.Find("TextSignU/SignU/textSlect");
		
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);

			UILabel component = child.GetComponent<UILabel>();
			component.text = Share.get().dataTableManager.GetString("RACE_textSelect");
		}
		
		UILabel component2 = base.transform.Find("TextSignU/btnCommon/text").GetComponent<UILabel>();
		component2.text = Share.get().dataTableManager.GetString("RACE_textStart");
	}
	
	private void SetTextSignU()
	{
	}
	
	private void SetNowPhase(MenuRace_rank_pvpstart.PHASE setPhase)
	{
		this.nowPhase = setPhase;
	}
	
	/// <summary>
	/// Typewriter player for serifData, called once per frame during SERIF. For the line "Hello":
	/// INIT shows "H" with textCounter 1; the next frame appends "el" (counter 3); the next appends
	/// "lo" (counter 5, equal to the length) and enters WAIT. After 2.5 s or a tap, END moves to
	/// the next line.
	/// </summary>
	private void SerifPhaseUpdate()
	{
		// Elapsed time is taken before the switch, so WAIT measures from the startTime set when
		// typing finished or was skipped.
		float num = Time.time - this.startTime;
		// An all-skip or an empty list jumps straight to END, which also keeps INIT from indexing
		// an empty serif list.
		if (this.allSkipFlag || this.serifData.serif.Count == 0)
		{
			this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.END;
		}
		switch (this.nowSerifPhase)
		{
		case MenuRace_rank_pvpstart.SERIF_PHASE.INIT:
			this.nowSerif = this.serifData.serif[this.serifIndex];
			// Clearing skipFlag here keeps a tap made during the previous hold from instantly
			// finishing the new line. An empty line is never shown and goes directly to END.
			if (this.nowSerif != string.Empty)
			{
				this.labSerif.text = this.nowSerif[0].ToString();
				this.serifLength = this.nowSerif.Length;
				this.textCounter = 1;
				this.startTime = Time.time;
				this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.PLAY;
				this.skipFlag = false;
				break;
			}
			this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.END;
			break;
		case MenuRace_rank_pvpstart.SERIF_PHASE.PLAY:
			// Appends at most two characters per frame. The bounds check lets a one-character line
			// finish without indexing past its end.
			for (int i = 0; i < 2; i++)
			{
				if (this.textCounter < this.serifLength)
				{
					this.labSerif.text += this.nowSerif[this.textCounter];
				}
				this.textCounter++;
				if (this.serifLength <= this.textCounter)
				{
					this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.WAIT;
					this.startTime = Time.time;
					break;
				}
			}
			// A tap during typing shows the whole line at once and restarts the hold timer. The
			// flag is cleared so the same tap does not also end the hold.
			if (this.skipFlag)
			{
				this.skipFlag = false;
				this.startTime = Time.time;
				this.labSerif.text = this.nowSerif;
				this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.WAIT;
			}
			break;
		case MenuRace_rank_pvpstart.SERIF_PHASE.WAIT:
			// The hold ends 2.5 s after the line completed, or on a new tap made while holding.
			if (2.5f < num || this.skipFlag)
			{
				this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.END;
				this.startTime = Time.time;
			}
			break;
		case MenuRace_rank_pvpstart.SERIF_PHASE.END:
			// serifIndex passes the last line either normally or because EventAllSkip set it to
			// Count, so both cases finish the lines here.
			this.serifIndex++;
			if (this.serifIndex < this.serifData.serif.Count)
			{
				this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.INIT;
				return;
			}
			// In deck mode, this hides the serif box and skip text, shows the profile and select
			// text, and plays DeckStoryOut, which Update's SERIF_OUT case waits on to open card
			// selection.
			if (!this.isResult)
			{
				this.objSkipCollider.SetActive(false);
				this.labSerif.transform.parent.gameObject.SetActive(false);
				this.objSkipMes.SetActive(false);
				this.labProfile.transform.parent.gameObject.SetActive(true);
				this.objSelectMes.SetActive(true);
				this.animDeck.Play("DeckStoryOut");
				this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.SERIF_OUT);
				return;
			}
			// In result mode, skipFlag is cleared so that RESULT_MOVE needs a new tap before it
			// leaves the page.
			this.skipFlag = false;
			this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.RESULT_MOVE);
			break;
		default:
			return;
		}
	}
	
	/// <summary>
	/// Handles a card tap only during CARD_SELECT. The slot is the second '_'-separated part of the
	/// object's name, parsed as an integer: "Card_3" selects slot 3. A name without '_' or with
	/// non-numeric text there throws, as does a slot outside 0–4.
	/// </summary>
	private void EventSelectCard(GameObject obj)
	{
		if (this.nowPhase != MenuRace_rank_pvpstart.PHASE.CARD_SELECT)
		{
			return;
		}
		string text = obj.name;
		char[] separator = new char[]
		{
			'_'
		};
		string[] array = text.Split(separator);
		int num = int.Parse(array[1]);
		// Tapping the selected card again changes nothing. Otherwise the previous slot gets its
		// unselected look back, and the new slot shows ChangeMon with the other three effects
		// hidden.
		if (num != this.selectIndex)
		{
			if (this.selectIndex != -1)
			{
				this.objCardEff[this.selectIndex][0].SetActive(false);
				this.objCardEff[this.selectIndex][1].SetActive(true);
				this.objCardEff[this.selectIndex][2].GetComponent<UISprite>().enabled = true;
				this.objCardEff[this.selectIndex][3].SetActive(true);
			}
			this.objCardEff[num][0].SetActive(true);
			this.objCardEff[num][1].SetActive(false);
			this.objCardEff[num][2].GetComponent<UISprite>().enabled = false;
			this.objCardEff[num][3].SetActive(false);
			this.selectIndex = num;
			// EventStartBtn and InvokeResult read the player's choice from mainGame.selectIndexP,
			// not from selectIndex.
			Share.get().param.mainGame.selectIndexP = this.selectIndex;
			// init hides the start button, and it is shown again only here, once selectIndexP
			// holds a chosen slot.
			this.objStartBtn.SetActive(true);
		}
	}
	
	/// <summary>
	/// The enemy index is drawn from 0 up to, but not including, the number of enemy cards with id
	/// &gt; 0; with three such cards it is 0, 1 or 2, and with none the range is empty and Unity
	/// returns 0. It is then forced to 0 when tutorialFlg is not 100 or when mainGame.isPVP is set.
	/// </summary>
	private void EventStartBtn()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			if (0 < Share.get().param.mainGame.enemyDeck[i].id)
			{
				num++;
			}
		}
		Share.get().param.mainGame.selectIndexE = UnityEngine.Random.Range(0, num);
		if (Share.get().save.tutorialFlg != 100)
		{
			Share.get().param.mainGame.selectIndexE = 0;
		}
		if (Share.get().param.mainGame.isPVP)
		{
			Share.get().param.mainGame.selectIndexE = 0;
		}
		int index = Share.get().param.mainGame.selectIndexE;
		// Shows the chosen enemy and player monsters for the battle animation. deck[selectIndexP]
		// must be a valid slot, which EventSelectCard provides.
		UITexture component = base.transform.Find("MonsterE/monsterE").GetComponent<UITexture>();
		int id = Share.get().param.mainGame.enemyDeck[index].id;
		Utility.setMonsterTexture(component, id);
		index = Share.get().param.mainGame.selectIndexP;
		component = base.transform.Find("MonsterP/monsterP").GetComponent<UITexture>();
		id = Share.get().param.mainGame.deck[index].id;
		Utility.setMonsterTexture(component, id);
		this.animDeck.Play("DeckStoryBattle");
		// InvokeResult shows the outcome 1.25 s into DeckStoryBattle. startTime starts the 3.7 s
		// count that Update's deck-mode ANIM_PLAY case uses to load MainGame.
		base.Invoke("InvokeResult", 1.25f);
		this.startTime = Time.time;
		this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.ANIM_PLAY);
	}
	
	/// <summary>
	/// Looks up the Element of both chosen monsters in monsterTable and activates the overlay that
	/// CardGameBattle(player, enemy) selects. For example, player element 2 against enemy element 1
	/// gives 2, which activates GoodParent.
	/// </summary>
	private void InvokeResult()
	{
		int index = Share.get().param.mainGame.selectIndexE;
		int id = Share.get().param.mainGame.enemyDeck[index].id;
		int element = Share.get().dataTableManager.monsterTable[id].Element;
		index = Share.get().param.mainGame.selectIndexP;
		id = Share.get().param.mainGame.deck[index].id;
		int element2 = Share.get().dataTableManager.monsterTable[id].Element;
		int num = this.CardGameBattle(element2, element);
		this.objResult[num].SetActive(true);
	}
	
	/// <summary>
	/// Only raises the flag; SerifPhaseUpdate or the RESULT_MOVE case acts on it during a later
	/// Update.
	/// </summary>
	private void EventSkip()
	{
		this.skipFlag = true;
	}

	/// <summary>
	/// Setting serifIndex to Count makes END's increment land past the end, so the lines finish on
	/// the next update whatever sub-phase was active.
	/// </summary>
	private void EventAllSkip()
	{
		this.allSkipFlag = true;
		this.serifIndex = this.serifData.serif.Count;
		this.nowSerifPhase = MenuRace_rank_pvpstart.SERIF_PHASE.END;
	}
	
	/// <summary>
	/// Returns an objResult index for player element against enemy element. Equal elements give 1.
	/// Elements 1–3 form a cycle (1 beats 3, 3 beats 2, 2 beats 1): the winner gets 2, the loser 0.
	/// Each of 1–3 beats 4 and loses to 5. 4 against 5 gives 3, and 5 against 4 gives 4. Any
	/// element outside 1–5 leaves 0.
	/// </summary>
	private int CardGameBattle(int player, int enemy)
	{
		int result = 0;
		switch (player)
		{
		case 1:
			switch (enemy)
			{
			case 1:
				result = 1;
				break;
			case 2:
				result = 0;
				break;
			case 3:
				result = 2;
				break;
			case 4:
				result = 2;
				break;
			case 5:
				result = 0;
				break;
			}
			break;
		case 2:
			switch (enemy)
			{
			case 1:
				result = 2;
				break;
			case 2:
				result = 1;
				break;
			case 3:
				result = 0;
				break;
			case 4:
				result = 2;
				break;
			case 5:
				result = 0;
				break;
			}
			break;
		case 3:
			switch (enemy)
			{
			case 1:
				result = 0;
				break;
			case 2:
				result = 2;
				break;
			case 3:
				result = 1;
				break;
			case 4:
				result = 2;
				break;
			case 5:
				result = 0;
				break;
			}
			break;
		case 4:
			switch (enemy)
			{
			case 1:
			case 2:
			case 3:
				result = 0;
				break;
			case 4:
				result = 1;
				break;
			case 5:
				result = 3;
				break;
			}
			break;
		case 5:
			switch (enemy)
			{
			case 1:
			case 2:
			case 3:
				result = 2;
				break;
			case 4:
				result = 4;
				break;
			case 5:
				result = 1;
				break;
			}
			break;
		}
		return result;
	}
	
	/// <summary>
	/// Configures the page from shared game state. raceId defaults to 1 when mainGame.raceId is 0
	/// and chooses the serif data. param.resultPage picks the deck or result layout, and the enemy
	/// name, rank, points and portrait are filled in for both.
	/// </summary>
	public override void init()
	{
		UnityEngine.Transform transform;
		UITexture component;
		RACE_DATA raceData;
		int num = 1;
		
		if (Share.get().param.mainGame.raceId != 0)
		{
			num = Share.get().param.mainGame.raceId;
		}
		
		raceData = Share.get().dataTableManager.GetRaceData(num);
		int operatorID = raceData.OperatorID;
		
		if (Share.get().save.tutorialFlg != 100)
		{
			operatorID = 41;
		}
		
		OPERATOR_DATA operatorData = Share.get().dataTableManager.GetOperatorData(operatorID);
		
		isResult = Share.get().param.resultPage;
		
		if (!isResult)
		{
			// Enemy deck images go to the children _card0 to _card4. An id of 0 or below is passed
			// to setCardTexture as -1.
			transform = base.transform.Find("CommonE/winEnemyDeck/Card");
			int childCount = transform.childCount;
			
			for (int i = 0; i < childCount; i++)
			{
				Transform child = transform.GetChild(i);
				int index = -1;
				string name = child.name;
				string text;
				
				text = name;
				if (!(text == "_card0"))
				{
					if (!(text == "_card1"))
					{
						if (!(text == "_card2"))
						{
							if (!(text == "_card3"))
							{
								if (text == "_card4")
								{
									index = 4;
								}
							}
							else
							{
								index = 3;
							}
						}
						else
						{
							index = 2;
						}
					}
					else
					{
						index = 1;
					}
				}
				else
				{
					index = 0;
				}
				
				if (index != -1)
				{
					component = child.GetComponent<UITexture>();
					int cardId = Share.get().param.mainGame.enemyDeck[index].id;
					cardId = (0 < cardId) ? cardId : -1;
					Utility.setCardTexture(component, cardId);
				}
			}
			
			this.labProfile.transform.parent.gameObject.SetActive(false);

			// Occupied player slots start with all four effect objects hidden and their card image
			// set. Empty slots are hidden through the parent of DeckChangeG.
			for (int i = 0; i < 5; i++)
			{
				int cardId_ = Share.get().param.mainGame.deck[i].id;
				if (0 < cardId_)
				{
					this.objCardEff[i][0].SetActive(false);
					this.objCardEff[i][1].SetActive(false);
					this.objCardEff[i][2].GetComponent<UISprite>().enabled = false;
					this.objCardEff[i][3].SetActive(false);
					Utility.setCardTexture(this.texCardP[i], cardId_);
				}
				else
				{
					this.objCardEff[i][1].transform.parent.gameObject.SetActive(false);
				}
			}
			
			this.labSerif.transform.parent.gameObject.SetActive(true);
			this.objSkipMes.SetActive(true);
			this.objSelectMes.SetActive(false);
			this.objStartBtn.SetActive(false);
			base.transform.Find("ENEMY/MAIN_black").gameObject.SetActive(false);
			this.objFooter.animation.Play();
			base.transform.parent.Find("btn_back").gameObject.SetActive(false);
			base.transform.parent.Find("btn_sort").gameObject.SetActive(false);
			this.objCommon.SetActive(false);
			// These steps match what SerifPhaseUpdate does when its lines end, so deck mode starts
			// directly in SERIF_OUT. The serif box and skip text end up hidden, and the profile
			// and select text shown, overriding the settings a few lines above.
			this.objSkipCollider.SetActive(false);
			this.labSerif.transform.parent.gameObject.SetActive(false);
			this.objSkipMes.SetActive(false);
			this.labProfile.transform.parent.gameObject.SetActive(true);
			this.objSelectMes.SetActive(true);
			this.animDeck.Play("DeckStoryOut");
			this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.SERIF_OUT);
			
			// When tutorialFlg is 100, the lines come from serif set 1 of the race and the profile
			// text is emptied. Otherwise, one line and the profile come from fixed string-table
			// keys.
			if (Share.get().save.tutorialFlg == 100)
			{
				this.serifData = Share.get().dataTableManager.GetSerifData(num, 1);
				SERIF_DATA setupData = Share.get().dataTableManager.GetSerifData(num, 4);
				this.labProfile.text = string.Empty;
			}
			else
			{
				this.serifData = new SERIF_DATA();
				this.serifData.serif.Add(Share.get().dataTableManager.GetString("KARI_ope_serif_tuto"));
				this.labProfile.text = Share.get().dataTableManager.GetString("KARI_ope_profile_tuto");
			}
			
			Utility.bgm(SoundControl_menu.SOUND_LIST_BGM.NO_004);
		}
		else
		{
			// In the result layout, every child except ENEMY is hidden, and ENEMY keeps its name
			// and portrait but hides Detail. RESULT_MOVE later reactivates the hidden children.
			int childCount2 = base.transform.childCount;
			
			for (int i = 0; i < childCount2; i++)
			{
				transform = base.transform.GetChild(i);
				string name = transform.name;
				string text;
				
				text = name;
				if (!(text == "ENEMY"))
				{
					transform.gameObject.SetActive(false);
				}
				else
				{
					transform.Find("Detail").gameObject.SetActive(false);
				}
			}
			
			// Here ANIM_PLAY only waits for animDeck to stop before the result lines begin.
			this.SetNowPhase(MenuRace_rank_pvpstart.PHASE.ANIM_PLAY);
			MenuRace menuRace = Utility.race();
			// Disables the race menu's back and sort buttons and the footer colliders, then
			// activates page 0, sets it up as the map for mainGame.mapId, and fades the black
			// overlay.
			menuRace.setBackButton(false, null, string.Empty);
			menuRace.setSortButton(false, null, string.Empty);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			RaldanoNGUIUtility.setActive(menuRace.getPage(0).gameObject, true);
			((MenuRace_map)menuRace.getPage(0)).setMapId(Share.get().param.mainGame.mapId);
			((MenuRace_map)menuRace.getPage(0)).init();
			((MenuRace_map)menuRace.getPage(0)).setFocus(false);
			((MenuRace_map)menuRace.getPage(0)).setGameMode();
			menuRace.blackFade().setFade(false, base.gameObject, string.Empty, true);
			MenuRace_map menuRace_map = (MenuRace_map)menuRace.getPage(0);
			menuRace_map.setActiveMap(Share.get().param.mainGame.mapId);
			// Serif set 3 is used when mainGame.result is 0, and set 2 otherwise. When tutorialFlg
			// is not 100, a single fixed line replaces the set.
			int num2 = (Share.get().param.mainGame.result == 0) ? 3 : 2;
			
			if (Share.get().save.tutorialFlg == 100)
			{
				this.serifData = Share.get().dataTableManager.GetSerifData(num, num2);
			}
			else
			{
				this.serifData = new SERIF_DATA();
				this.serifData.serif.Add(Share.get().dataTableManager.GetString("KARI_ope_serif_tuto_result"));
			}
		}

		Transform transformEnemy = base.transform.Find("ENEMY/NameBase/NameText");
		UILabel component2 = transformEnemy.GetComponent<UILabel>();
		component2.text = Share.get().param.mainGame.pvpEnemy.name;

		Transform transformRank = base.transform.Find("ENEMY/Detail/Label_ConstRank");
		component2 = transformRank.GetComponent<UILabel>();
		// The rank and point captions append ". " and " : " to their string-table texts. Both
		// values come from mainGame.pvpEnemy.
		component2.text = Share.get().dataTableManager.GetString("HOME_head_RANK") + ". ";

		Transform transformLabelValueRank = base.transform.Find("ENEMY/Detail/Label_ValueRank");
		component2 = transformLabelValueRank.GetComponent<UILabel>();
		component2.text = Share.get().param.mainGame.pvpEnemy.ranking.ToString();
		string text3 = Share.get().dataTableManager.GetString("RANK_RANKING_TODAY") + " : ";
		
		Transform LabelConst = base.transform.Find("ENEMY/Detail/Label_ConstPoint");
		component2 = LabelConst.GetComponent<UILabel>();
		component2.text = text3;
		
		Transform LabelValuePoint = base.transform.Find("ENEMY/Detail/Label_ValuePoint");
		component2 = LabelValuePoint.GetComponent<UILabel>();
		component2.text = Share.get().param.mainGame.pvpEnemy.pvpPoint.ToString();
		Transform EnemyPic = base.transform.Find("ENEMY/CharaBase");
		component = EnemyPic.GetComponent<UITexture>();
		// The enemy portrait uses the first enemy deck entry, whichever enemy card EventStartBtn
		// later draws.
		Utility.setMonsterTexture(component, Share.get().param.mainGame.enemyDeck[0].id);
		// Resets the line state so that the next SERIF phase starts at the first line with no
		// carried-over all-skip. selectIndex -1 means the first card tap has no previous slot to
		// restore.
		this.objSkipCollider.SetActive(false);
		this.labSerif.text = string.Empty;
		this.serifIndex = 0;
		this.allSkipFlag = false;
		this.selectIndex = -1;
		this.objTitle.SetActive(false);
	}
}
