/*
 * Drives the deck page around a card match, in one of two modes chosen in init from the shared
 * resultPage flag. Before a match it plays an intro clip, types out the opponent's opening lines
 * and lets the player pick a card. The start button then picks the opponent's card, shows the
 * element matchup result after 1.25 seconds and loads the MainGame scene after 3.7 seconds. In
 * result mode it hides most children, prepares the map page, types win or lose lines and reopens
 * the hero or story page on a tap. Update advances nowPhase every frame, SerifPhaseUpdate runs the
 * line typing for both modes, and the Event handlers feed them through flags and phase changes.
 */
using UnityEngine;

public class MenuRace_start : BasePage
{
    /// <summary>
    /// Story mode goes INIT, SERIF_IN, SERIF, SERIF_OUT, CARD_SELECT, ANIM_PLAY, PHASE_END; result
    /// mode goes ANIM_PLAY, SERIF, RESULT_MOVE, PHASE_END.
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
    /// Steps for one dialogue line: INIT starts it, PLAY types it, WAIT holds it, and END moves to
    /// the next line or leaves the dialogue.
    /// </summary>
    public enum SERIF_PHASE
    {
        INIT,
        PLAY,
        WAIT,
        END
    }

    public PHASE nowPhase;
	public SERIF_PHASE nowSerifPhase;

    /// <summary>
    /// Shared timer start. The 2.5-second line hold and the 3.7-second wait before the scene switch
    /// both measure from it, so each step resets it when it begins.
    /// </summary>
    private float startTime;
    /// <summary>
    /// For each player card slot, holds the effect objects at positions 0, 1 and 2 in the order
    /// ChangeMon, DeckChangeG, DeckTextChange. Other code reads them through DECK_TELOP values,
    /// which must follow this order.
    /// </summary>
    private GameObject[][] objCardEff = new GameObject[5][]{new GameObject[3],new GameObject[3],new GameObject[3],new GameObject[3],new GameObject[3]};
    private GameObject objFooter;
    private GameObject objStartBtn;
    private GameObject objSkipMes;
    private GameObject objSelectMes;
    private GameObject objCommon;
    private GameObject objSkipCollider;
    private GameObject objTitle;
    private Animation animDeck;
    private UITexture[] texCardP = new UITexture[5];
    private UILabel labProfile;
    private UILabel labSerif;
    /// <summary>
    /// Result overlays indexed by RESULT values; all start hidden, and InvokeResult shows one of
    /// them.
    /// </summary>
    private GameObject[] objResult = new GameObject[5];
    /// <summary>
    /// The chosen player card slot, or -1 while no card is chosen.
    /// </summary>
    private int selectIndex;
    private int serifIndex;
    private int serifLength;
    /// <summary>
    /// How many characters of nowSerif are already shown.
    /// </summary>
    private int textCounter;
    private string nowSerif;
    /// <summary>
    /// Set by EventSkip. It completes a line still being typed or ends one being held, and in
    /// result mode it triggers the page change.
    /// </summary>
    private bool skipFlag;
    private bool allSkipFlag;
    /// <summary>
    /// Copy of the shared resultPage flag, taken in init; it decides which branch Update runs.
    /// </summary>
    private bool isResult;
    SERIF_DATA serifData;

    void Awake()
    {
        int count;

        //各要素
        Transform tr = transform.Find("CommonP/Card");
        // Maps each Change_0n child to a player card slot; children with other names are ignored.
        count = tr.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform trChild = tr.GetChild(i);
            int index = -1;
            switch (trChild.name)
            {
                case "Change_00": index = (int)ConstValue.CARD.MY_0; break;
                case "Change_01": index = (int)ConstValue.CARD.MY_1; break;
                case "Change_02": index = (int)ConstValue.CARD.MY_2; break;
                case "Change_03": index = (int)ConstValue.CARD.MY_3; break;
                case "Change_04": index = (int)ConstValue.CARD.MY_4; break;
            }
            if (index != -1)
            {
                // Each card node must have CardTexture, ChangeMon, DeckChangeG and DeckTextChange
                // as direct children.
                texCardP[index] = trChild.Find("CardTexture").GetComponent<UITexture>();
                objCardEff[index][0] = trChild.Find("ChangeMon").gameObject;
                objCardEff[index][1] = trChild.Find("DeckChangeG").gameObject;
                objCardEff[index][2] = trChild.Find("DeckTextChange").gameObject;
            }
        }

        labProfile = transform.Find("ENEMY/Detail/textDetail").GetComponent<UILabel>();
        labSerif = transform.Find("ENEMY/Serif/textSerif").GetComponent<UILabel>();
        objStartBtn = transform.Find("TextSignU/btnCommon").gameObject;
        objSkipMes = transform.Find("TextSignU/SignU/textSkip").gameObject;
        objSelectMes = transform.Find("TextSignU/SignU/textSlect").gameObject;
        // Common and Title are siblings of this page under its parent, not its own children.
        objCommon = transform.parent.Find("Common").gameObject;
        objSkipCollider = transform.Find("SkipCollider").gameObject;
	    objTitle = transform.parent.Find("Title").gameObject;

        //相手のデッキ名反映
        transform.Find("CommonE/winEnemyDeck/label_enemy").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DeckEnemyBase");

        tr = transform.Find("CommonP/lable_player");
        tr.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("STRING_PLAYER");
        
        //リザルト画面分け
        tr = transform.Find("Deck_EVENT");
        count = tr.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform trChild = tr.GetChild(i);
            int index = -1;
            switch (trChild.name)
            { 
                case "BADParent": index = (int)ConstValue.RESULT.BAD; break;
                case "EVENParent": index = (int)ConstValue.RESULT.EVEN; break;
                case "GoodParent": index = (int)ConstValue.RESULT.GOOD; break;
                case "GREATParent": index = (int)ConstValue.RESULT.GREAT; break;
                case "WORSTParent": index = (int)ConstValue.RESULT.WORST; break;
            }
            if (index != -1)
            {
                objResult[index] = trChild.gameObject;
                objResult[index].SetActive(false);
            }
        }

        // The legacy Animation component on this object. Update polls its isPlaying to detect when
        // each clip has ended.
        animDeck = animation;

        // Found by absolute scene path, so the footer must exist at that path when this page
        // wakes.
        objFooter = GameObject.Find("UI Root (2D)/Camera/Anchor/MENU_TAB/Footer");

        nowPhase = PHASE.INIT;

        /* テキスト設置 */
        tr = transform.Find("TextSignU/SignU/textSkip");
        // Under the skip message only children named textSkip get the text, while every child of
        // the select message gets the select text.
        for (int i = 0; i < tr.childCount; ++i)
        {
            Transform trChild = tr.GetChild(i);
            if (trChild.name == "textSkip")
            {
                trChild.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_textSkip");
            }
        }
        tr = transform.Find("TextSignU/SignU/textSlect");
        for (int i = 0; i < tr.childCount; ++i)
        {
            Transform trChild = tr.GetChild(i);
            trChild.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_textSelect");
        }
        transform.Find("TextSignU/btnCommon/text").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_textStart");
    }

    public override void init()
    {
        //おまかせは４面が含まれているので３面にセット
        int raceId = (int)(Share.get().param.mainGame.raceId);
        // DRAGON is read with RAIN's data, and this substituted id is also the one used for the
        // dialogue lookups below.
        if(raceId == (int)ConstValue.RACE_ID.DRAGON)
        {
            raceId = (int)ConstValue.RACE_ID.RAIN;
        }
		RACE_DATA raceData = Share.get().dataTableManager.GetRaceData(raceId);
        int operatorID = raceData.OperatorID;
		OPERATOR_DATA operatorData = Share.get().dataTableManager.GetOperatorData(operatorID);

        // The rest of the page state depends on this flag, which stays set until RESULT_MOVE
        // clears it.
        isResult = Share.get().param.resultPage;
        if (isResult == false)
        {
            ///見出し
            Transform tr = transform.Find("CommonE/winEnemyDeck/Card");
            int count = tr.childCount;
            UITexture texture;
            for (int i = 0; i < count; ++i)
            {
                Transform trChild = tr.GetChild(i);
                int index = -1;
                switch (trChild.name)
                {
                    case "_card0": index = (int)ConstValue.CARD.OP_0; break;
                    case "_card1": index = (int)ConstValue.CARD.OP_1; break;
                    case "_card2": index = (int)ConstValue.CARD.OP_2; break;
                    case "_card3": index = (int)ConstValue.CARD.OP_3; break;
                    case "_card4": index = (int)ConstValue.CARD.OP_4; break;
                }
                if (index != -1)
                {
                    texture = trChild.GetComponent<UITexture>();
                    int monsterId = Share.get().param.mainGame.enemyDeck[index].id;
                    // Empty enemy slots (id 0 or below) show the placeholder illustration instead
                    // of a card.
                    monsterId = (0 < monsterId) ? monsterId : (int)ConstValue.SPECIAL_PARAMETER.ILLUST_DUMMY;
                    Utility.setCardTexture(texture, monsterId);
                }
            }

            //相手のプロフィールをOFF
            labProfile.transform.parent.gameObject.SetActive(false);
    
            //自分のデッキ反映
            for (int i = 0; i < 5; ++i)
            {
                int monsterId = Share.get().param.mainGame.deck[i].id;
                // Filled slots show their card with every selection effect off until the dialogue
                // ends. Empty slots hide the whole card node, which is the parent of its
                // SELECT_BASE object.
                if (0 < monsterId)
                {
                    objCardEff[i][(int)ConstValue.DECK_TELOP.SUMMON_EFFECT].SetActive(false);
                    objCardEff[i][(int)ConstValue.DECK_TELOP.SELECT_BASE].SetActive(false);
                    objCardEff[i][(int)ConstValue.DECK_TELOP.SELECT_TEXT].GetComponent<UISprite>().enabled = false;
                    Utility.setCardTexture(texCardP[i], monsterId);
                }
                else
                {
                    objCardEff[i][(int)ConstValue.DECK_TELOP.SELECT_BASE].transform.parent.gameObject.SetActive(false);
                }
            }
    
            //セリフをON
            labSerif.transform.parent.gameObject.SetActive(true);
            objSkipMes.SetActive(true);
            objSelectMes.SetActive(false);
            objStartBtn.SetActive(false);
            transform.Find("ENEMY/MAIN_black").gameObject.SetActive(false);
            objFooter.animation.Play();
    
            //タブ下げ
            transform.parent.Find("btn_back").gameObject.SetActive(false);
            transform.parent.Find("btn_sort").gameObject.SetActive(false);
            objCommon.SetActive(false);
    
            // Update waits for this clip to finish before the dialogue starts.
            animDeck.Play("DeckStoryIn");
            nowPhase = PHASE.SERIF_IN;
    
            serifData = Share.get().dataTableManager.GetSerifData(raceId, (int)ConstValue.SERIF.START);
            SERIF_DATA profileSerifData = Share.get().dataTableManager.GetSerifData(raceId, (int)ConstValue.SERIF.PROFILE);
            // Only the first PROFILE line is used; if there are no lines, the profile text is
            // empty.
            labProfile.text = (0 < profileSerifData.serif.Count) ? profileSerifData.serif[0] : string.Empty;
            Utility.bgm(SoundControl_menu.SOUND_LIST_BGM.NO_004);
        }
        else
        {
            Transform trChild;
            // Hides every direct child except ENEMY, of which only Detail is hidden; RESULT_MOVE
            // in Update reactivates them all.
            for (int i = 0, count = transform.childCount; i < count; ++i)
            {
                trChild = transform.GetChild(i);

                switch (trChild.name)
                {
                    case "ENEMY":
                        trChild.Find("Detail").gameObject.SetActive(false);
                        break;
                    default:
                        trChild.gameObject.SetActive(false);
                        break;
                }
            }
            animDeck.Play("DeckResultIn");
            nowPhase = PHASE.ANIM_PLAY;

            MenuRace race = Utility.race();
            race.setBackButton(false, null, string.Empty);
	        race.setSortButton(false, null, string.Empty);

            RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);

            // The map page is activated and set up for the stored mapId before the fade starts.
            RaldanoNGUIUtility.setActive(race.getPage((int)ConstValue.RACE_PAGE.MAP).gameObject, true);
            ((MenuRace_map)race.getPage((int)ConstValue.RACE_PAGE.MAP)).setMapId(Share.get().param.mainGame.mapId);
            ((MenuRace_map)race.getPage((int)ConstValue.RACE_PAGE.MAP)).init();
            ((MenuRace_map)race.getPage((int)ConstValue.RACE_PAGE.MAP)).setFocus(false);
            ((MenuRace_map)race.getPage((int)ConstValue.RACE_PAGE.MAP)).setGameMode();

            race.blackFade().setFade(false, gameObject, string.Empty, true);

            MenuRace_map page = (MenuRace_map)race.getPage((int)ConstValue.RACE_PAGE.MAP);
            page.setActiveMap(Share.get().param.mainGame.mapId);

            // Any result other than WIN uses the LOSE lines.
            int resultId = (Share.get().param.mainGame.result == (int)ConstValue.RESULT.WIN) ? (int)ConstValue.SERIF.WIN : (int)ConstValue.SERIF.LOSE;
            serifData = Share.get().dataTableManager.GetSerifData(raceId, resultId);
        }

        // Both modes show the operator of the race that was looked up above.
        transform.Find("ENEMY/NameBase/NameText").GetComponent<UILabel>().text = operatorData.OperatorName;
        UITexture charaTexture = transform.Find("ENEMY/CharaBase").GetComponent<UITexture>();
        Utility.setCutInOperatorTextures(charaTexture, operatorData.OperatorID);

        // The skip collider stays off until the opening clip ends; Update turns it on when the
        // dialogue starts.
        objSkipCollider.SetActive(false);
        labSerif.text = string.Empty;
        serifIndex = 0;
        allSkipFlag = false;
        selectIndex = -1;
		objTitle.SetActive(false);
	}

	private void Update()
    {
        if (isResult == false)
        {
            switch (nowPhase)
            {
                case PHASE.INIT:
                    break;
                case PHASE.SERIF_IN:
                    // The dialogue starts only after DeckStoryIn has finished.
                    if (animDeck.isPlaying == false)
                    {
                        nowPhase = PHASE.SERIF;
	                    nowSerifPhase = SERIF_PHASE.INIT;
                        objSkipCollider.SetActive(true);
                    }
                    break;
                case PHASE.SERIF:
	                SerifPhaseUpdate();
                    break;
                case PHASE.SERIF_OUT:
	                // Once DeckStoryOut ends, filled slots get their selectable look and empty
	                // slots stay hidden; only then does EventSelectCard accept taps.
	                if(animDeck.isPlaying==false)
	                {
		                for (int i = 0; i < 5; ++i)
		                {
			                int monsterId = Share.get().param.mainGame.deck[i].id;
			                if(0 < monsterId)
			                {
				                objCardEff[i][(int)ConstValue.DECK_TELOP.SUMMON_EFFECT].SetActive(false);
				                objCardEff[i][(int)ConstValue.DECK_TELOP.SELECT_BASE].SetActive(true);
				                objCardEff[i][(int)ConstValue.DECK_TELOP.SELECT_TEXT].GetComponent<UISprite>().enabled = true;
			                }
			                else
			                {
				                objCardEff[i][(int)ConstValue.DECK_TELOP.SELECT_BASE].transform.parent.gameObject.SetActive(false);
			                }
		                }
		                nowPhase = PHASE.CARD_SELECT;
	                }
	                break;

                case PHASE.CARD_SELECT:
                    break;

                case PHASE.ANIM_PLAY:
                    // Measured from the startTime set in EventStartBtn, so the scene switches
                    // about 3.7 seconds after start, after InvokeResult has shown the outcome at
                    // 1.25 seconds.
                    float time = Time.time - startTime;
                    if (3.7f < time)
                    {
						Share.get().sceneManager.SetScene("MainGame");
                        // PHASE_END does nothing, so the scene switch is requested only once.
                        nowPhase = PHASE.PHASE_END;
                    }
                    break;

                case PHASE.PHASE_END:
                    break;
            }

        }
        else
        {
            switch (nowPhase)
            {
                case PHASE.INIT:
                    break;

                case PHASE.ANIM_PLAY:
                    // In result mode, ANIM_PLAY waits for DeckResultIn to finish rather than for a
                    // timer.
                    if (animDeck.isPlaying == false)
                    {
	                    nowPhase = PHASE.SERIF;
	                    nowSerifPhase = SERIF_PHASE.INIT;
                        objSkipCollider.SetActive(true);
                    }
                    break;

                case PHASE.SERIF:
	                SerifPhaseUpdate();
                    break;

                case PHASE.RESULT_MOVE:
                    // skipFlag is cleared when the dialogue ends, so only a new tap gets past this
                    // point.
                    if (skipFlag == true)
                    {
                        for (int i = 0, count = transform.childCount; i < count; ++i)
                        {
                            transform.GetChild(i).gameObject.SetActive(true);
                        }

                        MenuRace race = Utility.race();
                        race.pageMgr().ClosePage((int)ConstValue.RACE_PAGE.RESULT);
                        // Goes back to the HERO page in hero game mode, and to STORY otherwise.
                        race.pageMgr().OpenPage((int)((Share.get().save.gameMode == (int)ConstValue.GAME_MODE.HERO) ? ConstValue.RACE_PAGE.HERO : ConstValue.RACE_PAGE.STORY));

                        nowPhase = PHASE.PHASE_END;

                        // Cleared so that the next init runs the story branch.
                        Share.get().param.resultPage = false;
                    }
                    break;

                case PHASE.PHASE_END:
                    break;
            }

        }
    }

    /**
     *	セリフ更新
     */
	private void SerifPhaseUpdate()
	{
		// Runs once per frame while nowPhase is SERIF. time is read before the switch, so a
		// startTime reset during this call only counts from the next frame.
		float time = Time.time - startTime;

		// Skipping all lines, or having no lines, sends every frame to END. There serifIndex ends
		// up at or past the count, so the dialogue closes.
		if (allSkipFlag==true || serifData.serif.Count==0)
		{
			nowSerifPhase = SERIF_PHASE.END;
		}

		switch (nowSerifPhase)
		{
			case SERIF_PHASE.INIT:
				// Example: a line "abcde" shows "a" here and moves to PLAY; PLAY then adds "bc"
				// and then "de", reaching WAIT on the third frame. A one-character line goes
				// straight to WAIT, and an empty line goes to END and is skipped.
				nowSerif = serifData.serif[serifIndex];
				if (nowSerif != string.Empty)
				{
					labSerif.text = nowSerif[0].ToString();
					serifLength = nowSerif.Length;
					textCounter = 1;
					startTime = Time.time;
					nowSerifPhase = (textCounter < serifLength) ? SERIF_PHASE.PLAY : SERIF_PHASE.WAIT;
					skipFlag = false;
				}
				else
				{
					nowSerifPhase = SERIF_PHASE.END;
				}
				break;

			case SERIF_PHASE.PLAY:
				// Types two characters per frame; the break stops at the end of the line so no
				// index past the string is read.
				for (int i = 0; i < 2; ++i)
				{
					labSerif.text += nowSerif[textCounter];
					++textCounter;
					if (serifLength <= textCounter)
					{
						nowSerifPhase = SERIF_PHASE.WAIT;
						startTime = Time.time;
						break;
					}
				}
				// A skip completes the line and is then cleared, so the same tap does not also end
				// the hold in WAIT.
				if (skipFlag == true)
				{
					skipFlag = false;
					startTime = Time.time;
					labSerif.text = nowSerif;

					nowSerifPhase = SERIF_PHASE.WAIT;
				}
				break;

			case SERIF_PHASE.WAIT:
				// The line stays up for 2.5 seconds after it finishes typing, or until another
				// skip.
				if (2.5f < time || skipFlag == true)
				{
					nowSerifPhase = SERIF_PHASE.END;
					startTime = Time.time;
				}
				break;

			case SERIF_PHASE.END:
				++serifIndex;
				if (serifIndex < serifData.serif.Count)
				{
					nowSerifPhase = SERIF_PHASE.INIT;
				}
				else
				{
					// Story mode closes the dialogue, shows the profile and the select prompt, and
					// plays DeckStoryOut; Update moves on to CARD_SELECT once the clip ends.
					if (isResult == false)
					{
						objSkipCollider.SetActive(false);
						labSerif.transform.parent.gameObject.SetActive(false);
						objSkipMes.SetActive(false);
						labProfile.transform.parent.gameObject.SetActive(true);
						objSelectMes.SetActive(true);
	
						animDeck.Play("DeckStoryOut");
						nowPhase = PHASE.SERIF_OUT;
					}
					else
					{
						// Cleared so that only a later tap moves on from RESULT_MOVE.
						skipFlag = false;
	                    nowPhase = PHASE.RESULT_MOVE;
					}
				}
				break;
		}
	}

	//******************************** 以下イベント ********************************

    /**
	 *	切り替え
	 */
    private void EventSelectCard(GameObject obj)
    {
        // No code in this class calls this handler. Taps are ignored outside CARD_SELECT.
        if (nowPhase != PHASE.CARD_SELECT)
        {
            return;
        }

        string[] name = obj.name.Split('_');
        // The slot comes from the part of the tapped object's name after the first '_'; for
        // example, a second part of "02" gives slot 2.
        int index = int.Parse(name[1]);

        //エフェクトの切り替え
        if (index != selectIndex)
        {
            // Tapping the card already chosen does nothing. Otherwise the earlier choice, if there
            // is one, goes back to its selectable look.
            if (selectIndex != -1)
            {
                objCardEff[selectIndex][(int)ConstValue.DECK_TELOP.SUMMON_EFFECT].SetActive(false);
                objCardEff[selectIndex][(int)ConstValue.DECK_TELOP.SELECT_BASE].SetActive(true);
                objCardEff[selectIndex][(int)ConstValue.DECK_TELOP.SELECT_TEXT].GetComponent<UISprite>().enabled = true;
            }

            // The new choice shows its SUMMON_EFFECT object in place of the select look.
            objCardEff[index][(int)ConstValue.DECK_TELOP.SUMMON_EFFECT].SetActive(true);
            objCardEff[index][(int)ConstValue.DECK_TELOP.SELECT_BASE].SetActive(false);
            objCardEff[index][(int)ConstValue.DECK_TELOP.SELECT_TEXT].GetComponent<UISprite>().enabled = false;

            selectIndex = index;
            // Stored in shared state, where EventStartBtn and the match read it.
            Share.get().param.mainGame.selectIndexP = selectIndex;

            // The start button appears only after a card has been chosen.
            objStartBtn.SetActive(true);
        }
    }

    /**
	 *	START
	 */
    private void EventStartBtn()
    {
        #region 相手の切り替え(フレーバー用)

        // Counts the enemy slots that hold a monster (id above 0).
        int num = 0;
        for (int i = 0; i < 5; ++i)
        {
            if (0 < Share.get().param.mainGame.enemyDeck[i].id)
            {
                ++num;
            }
        }
		//相手の切り替え(フレーバー用)
		int eId = Random.Range(0, num);
		// The random pick applies only when tutorialFlg equals BATTLE_IN; in every other state the
		// opponent card is OP_0. Random.Range with ints excludes the upper bound, so with 3 filled
		// slots eId is 0, 1 or 2.
		if(Share.get().save.tutorialFlg != (int)ConstValue.TUTORIAL.BATTLE_IN)
		{
			eId = (int)ConstValue.CARD.OP_0;
		}
        Share.get().param.mainGame.selectIndexE = eId;
        int index = Share.get().param.mainGame.selectIndexE;
        UITexture texture = transform.Find("MonsterE/monsterE").GetComponent<UITexture>();
        int monsterId = Share.get().param.mainGame.enemyDeck[index].id;
        Utility.setMonsterTexture(texture, monsterId);

        //プレイヤーの切り替え(フレーバー用)
        index = Share.get().param.mainGame.selectIndexP;
        texture = transform.Find("MonsterP/monsterP").GetComponent<UITexture>();
        monsterId = Share.get().param.mainGame.deck[index].id;
        Utility.setMonsterTexture(texture, monsterId);

        #endregion
        
        // The battle clip plays while InvokeResult is scheduled and the ANIM_PLAY timer in Update
        // starts.
        animDeck.Play("DeckStoryBattle");
        Invoke("InvokeResult", 1.25f);
        startTime = Time.time;
        nowPhase = PHASE.ANIM_PLAY;
    }

    /**
     *	本当のリザルト
     */
    private void InvokeResult()
    {
        //結果を賞するやつ
        int index = Share.get().param.mainGame.selectIndexE;
        // Looks up both chosen monsters' elements in monsterTable by id and shows the overlay for
        // the matchup. For example, a WIND player card against a DIRT enemy card shows the WORST
        // overlay.
        int monsterId = Share.get().param.mainGame.enemyDeck[index].id;
        int elemE = Share.get().dataTableManager.monsterTable[monsterId].Element;

        index = Share.get().param.mainGame.selectIndexP;
        monsterId = Share.get().param.mainGame.deck[index].id;
        int elemP = Share.get().dataTableManager.monsterTable[monsterId].Element;

        int resultIndex = CardGameBattle(elemP, elemE);

        // CardGameBattle only returns BAD, EVEN, GOOD, GREAT or WORST, the five overlays collected
        // in Awake.
        objResult[resultIndex].SetActive(true);
    }

    /**
     *	通常会話のスキップ
     */
    private void EventSkip()
    {
        // Read by SerifPhaseUpdate, or by RESULT_MOVE in Update.
        skipFlag = true;
    }
	
    /**
     *	オールスキップ
     */
    private void EventAllSkip()
    {
        // With serifIndex at the count, END's increment goes past the last line, so the dialogue
        // closes on the next SERIF frame.
        allSkipFlag = true;
        serifIndex = serifData.serif.Count;
        nowSerifPhase = SERIF_PHASE.END;
    }

    /**
     *	属性による勝敗判定
     */
    private int CardGameBattle(int player, int enemy)
    {
        // Any pair not listed below, including an unknown player element, stays BAD.
        int result = (int)ConstValue.RESULT.BAD;

        // Matching elements are EVEN. DIRT loses to every element but WIND, which it beats as
        // GREAT; WIND beats FIRE, RAIN and STAR but gets WORST against DIRT. For example, RAIN
        // against FIRE is GOOD, while FIRE against RAIN is BAD.
        switch (player)
        {
            //あめのターン
            case (int)ConstValue.ELEMENT.RAIN:
                switch (enemy)
                {
                    //ひにかち
                    case (int)ConstValue.ELEMENT.FIRE: result = (int)ConstValue.RESULT.GOOD; break;
                    //ひきわけ
                    case (int)ConstValue.ELEMENT.RAIN: result = (int)ConstValue.RESULT.EVEN; break;
                    //ほしにまけ
                    case (int)ConstValue.ELEMENT.STAR: result = (int)ConstValue.RESULT.BAD; break;
                    //つちにかち
                    case (int)ConstValue.ELEMENT.DIRT: result = (int)ConstValue.RESULT.GOOD; break;
                    //かぜにまけ
                    case (int)ConstValue.ELEMENT.WIND: result = (int)ConstValue.RESULT.BAD; break;
                }
                break;

            //ひのターン
            case (int)ConstValue.ELEMENT.FIRE:
                switch (enemy)
                {
                    //ひきわけ
                    case (int)ConstValue.ELEMENT.FIRE: result = (int)ConstValue.RESULT.EVEN; break;
                    //あめにまけ
                    case (int)ConstValue.ELEMENT.RAIN: result = (int)ConstValue.RESULT.BAD; break;
                    //ほしにかち
                    case (int)ConstValue.ELEMENT.STAR: result = (int)ConstValue.RESULT.GOOD; break;
                    //つちにかち
                    case (int)ConstValue.ELEMENT.DIRT: result = (int)ConstValue.RESULT.GOOD; break;
                    //かぜにまけ
                    case (int)ConstValue.ELEMENT.WIND: result = (int)ConstValue.RESULT.BAD; break;
                }
                break;

            //ほしのターン
            case (int)ConstValue.ELEMENT.STAR:
                switch (enemy)
                {
                    //ひにまけ
                    case (int)ConstValue.ELEMENT.FIRE: result = (int)ConstValue.RESULT.BAD; break;
                    //あめにかち
                    case (int)ConstValue.ELEMENT.RAIN: result = (int)ConstValue.RESULT.GOOD; break;
                    //ひきわけ
                    case (int)ConstValue.ELEMENT.STAR: result = (int)ConstValue.RESULT.EVEN; break;
                    //つちにかち
                    case (int)ConstValue.ELEMENT.DIRT: result = (int)ConstValue.RESULT.GOOD; break;
                    //かぜにまけ
                    case (int)ConstValue.ELEMENT.WIND: result = (int)ConstValue.RESULT.BAD; break;
                }
                break;

            //つちのターン
            case (int)ConstValue.ELEMENT.DIRT:
                switch (enemy)
                {
                    //ひにまけ
                    case (int)ConstValue.ELEMENT.FIRE: result = (int)ConstValue.RESULT.BAD; break;
                    //あめにまけ
                    case (int)ConstValue.ELEMENT.RAIN: result = (int)ConstValue.RESULT.BAD; break;
                    //ほしにまけ
                    case (int)ConstValue.ELEMENT.STAR: result = (int)ConstValue.RESULT.BAD; break;
                    //ひきわけ
                    case (int)ConstValue.ELEMENT.DIRT: result = (int)ConstValue.RESULT.EVEN; break;
                    //かぜにおおかち
                    case (int)ConstValue.ELEMENT.WIND: result = (int)ConstValue.RESULT.GREAT; break;
                }
                break;

            //かぜのターン
            case (int)ConstValue.ELEMENT.WIND:
                switch (enemy)
                {
                    //ひにかち
                    case (int)ConstValue.ELEMENT.FIRE: result = (int)ConstValue.RESULT.GOOD; break;
                    //あめにかち
                    case (int)ConstValue.ELEMENT.RAIN: result = (int)ConstValue.RESULT.GOOD; break;
                    //ほしにかち
                    case (int)ConstValue.ELEMENT.STAR: result = (int)ConstValue.RESULT.GOOD; break;
                    //つちにおおまけ
                    case (int)ConstValue.ELEMENT.DIRT: result = (int)ConstValue.RESULT.WORST; break;
                    //ひきわけ
                    case (int)ConstValue.ELEMENT.WIND: result = (int)ConstValue.RESULT.EVEN; break;
                }
                break;
        }

        return result;
    }
}
