/*
 * Runs the PvP race start page as a per-frame state machine whose mode is fixed in init from
 * param.resultPage. In deck mode, the DeckStoryOut animation opens card selection. EventSelectCard
 * and EventStartBtn then fix both battle cards, InvokeResult shows the element matchup, and Update
 * loads MainGame 3.7 s after the start tap. In result mode, the map page is shown, the operator's
 * lines are typed by SerifPhaseUpdate, and a tap in RESULT_MOVE swaps race pages. Awake caches all
 * objects the other methods use, and startTime, skipFlag and serifIndex are shared between Update,
 * SerifPhaseUpdate and the tap handlers.
 */
using UnityEngine;
using System;

public class MenuRace_rank_pvpstart : BasePage {
	/// <summary>
	/// Update handles SERIF_IN, SERIF_OUT, CARD_SELECT and the timed ANIM_PLAY only when isResult
	/// is false. It handles RESULT_MOVE and the animation-wait ANIM_PLAY only when isResult is
	/// true.
	/// </summary>
	public enum PHASE{
		INIT = 0,
		ANIM_PLAY,//デッキ出現アニメ再生
		SERIF_IN,
		SERIF,
		SERIF_OUT,
		CARD_SELECT,
		PHASE_END,
		RESULT_MOVE
	}
	public PHASE nowPhase;

	/// <summary>
	/// Sub-state that SerifPhaseUpdate keeps for the line it is currently showing.
	/// </summary>
	public enum SERIF_PHASE {
		INIT = 0,
		PLAY,
		WAIT,
		END,
	}
	public SERIF_PHASE nowSerifPhase;

	/// <summary>
	/// Indexed [player slot 0–4][effect 0–3]: ChangeMon, DeckChangeG, DeckTextChange and
	/// Label_DeckTextChange, as bound in InitCommonP. Only the UISprite of DeckTextChange is
	/// toggled, and the parent of DeckChangeG stands for the whole slot.
	/// </summary>
	private GameObject[][] objCardEff = new GameObject[5][]{
		new GameObject[4],
		new GameObject[4],
		new GameObject[4],
		new GameObject[4],
		new GameObject[4]
	};
	/// <summary>
	/// Outcome overlays indexed by CardGameBattle's result: 0 BADParent, 1 EVENParent, 2
	/// GoodParent, 3 GREATParent, 4 WORSTParent.
	/// </summary>
	private GameObject[] objResult = new GameObject[5];
	//敵のデッキ
	private UITexture[] texCardP = new UITexture[5];

	//フッター
	private GameObject objFooter;
	//プレイボタン
	private GameObject objStartBtn;
	//skipメッセージ
	private GameObject objSkipMes;
	//セレクトメッセージ
	private GameObject objSelectMes;
	//common
	private GameObject objCommon;
	//プロフィールラベル
	private UILabel labProfile;
	//セリフラベル
	private UILabel labSerif;
	//セリフ
	private SERIF_DATA serifData;
	/// <summary>
	/// Line being typed; PLAY copies its characters into labSerif.
	/// </summary>
	private string nowSerif;
	/// <summary>
	/// Holds -1 until the first card tap, which is reset in init.
	/// </summary>
	private int selectIndex;			//バトルカード
	private int serifIndex;				//セリフを攻勢する添え字
	private int serifLength;			//現在のセリフの長さ
	/// <summary>
	/// Next character position to append. It starts at 1 because INIT already shows character 0.
	/// </summary>
	private int textCounter;
	/// <summary>
	/// Also the base for the 3.7 s scene-change delay that EventStartBtn starts, so the serif hold
	/// and that delay each restart it.
	/// </summary>
	private float startTime;			//適当な時間
	private GameObject objSkipCollider;
	/// <summary>
	/// Set by EventSkip and consumed by PLAY, WAIT and RESULT_MOVE.
	/// </summary>
	private bool skipFlag;
	/// <summary>
	/// While it is set, every SerifPhaseUpdate call is forced to END.
	/// </summary>
	private bool allSkipFlag;
	private GameObject objTitle;
	private Animation animDeck;

	/// <summary>
	/// Copied from param.resultPage in init; it picks the Update branch.
	/// </summary>
	private bool isResult = false;
	/// <summary>
	/// init and Update depend on the references found here without null checks, so these lookups
	/// must have run before either of them.
	/// </summary>
	void Awake( ) {
		InitCommonP();
		InitDeckEvent();
		InitTextSignU();
		animDeck = animation;
		objFooter = Utility.tab().footer();
		SetNowPhase( PHASE.INIT );
	}

	void Start( ) {
	}

	void Update( ) {
		if( !isResult ){
			switch( nowPhase ) {
			case PHASE.INIT:
				break;
			case PHASE.SERIF_IN:
				if( !animDeck.isPlaying ) {
					//アニメが終わったから、SERIFフェーズに進む
					nowPhase = PHASE.SERIF;
					nowSerifPhase = SERIF_PHASE.INIT;
					objSkipCollider.SetActive( true );
				}
				break;
			case PHASE.SERIF:
				SerifPhaseUpdate( );
				break;
			case PHASE.SERIF_OUT:
				// Occupied slots (id > 0) get the unselected look, with ChangeMon off and the
				// other effects on. Empty slots are hidden through the DeckChangeG parent.
				if( !animDeck.isPlaying ) {
					//アニメが終わったから、カードフェーズに進む
					for( int i = 0; i < 5; i++ ) {
						int cardId = Share.get( ).param.mainGame.deck[i].id;
						if( cardId > 0 ) {
							objCardEff[i][0].SetActive( false );
							objCardEff[i][1].SetActive( true );
							objCardEff[i][2].GetComponent<UISprite>( ).enabled = true;
							objCardEff[i][3].SetActive( true );
						}else {
							objCardEff[i][1].transform.parent.gameObject.SetActive( false );
						}
					}
					SetNowPhase( PHASE.CARD_SELECT );

					// When tutorialFlg is not 100, the TUTORIAL_MENU prefab is cloned under
					// Anchor/Dialog once; the phase is already CARD_SELECT, so the next frame does
					// not repeat it.
					if( Share.get().save.tutorialFlg != 100 ) {
						GameObject prefab = Resources.Load( "prefab/TUTORIAL_MENU" ) as GameObject;
						GameObject obj = RaldanoUtility.clone( prefab, UnityEngine.GameObject.Find( "Anchor/Dialog" ).transform, true );
						DialogTutorial dialog = obj.GetComponent<DialogTutorial>();
						return;
					}
				}
				break;
			case PHASE.CARD_SELECT:
				break;
			case PHASE.ANIM_PLAY:
				// Measured from the startTime set in EventStartBtn: a start tap at 10.0 s loads
				// MainGame on the first frame after 13.7 s. PHASE_END keeps SetScene from being
				// called again.
				float diff = Time.time - startTime;
				if( diff > 3.7f ) {
					Share.get( ).sceneManager.SetScene( "MainGame" );
					SetNowPhase( PHASE.PHASE_END );
				}
				break;
			case PHASE.PHASE_END:
				break;
			}
		}else {
			switch( nowPhase ) {
			case PHASE.INIT:
				break;
			case PHASE.ANIM_PLAY:
				if( !animDeck.isPlaying ) {
					//アニメが終わったから、SERIFフェーズに進む
					SetNowPhase( PHASE.SERIF );
					nowSerifPhase = SERIF_PHASE.INIT;
					objSkipCollider.SetActive( true );
				}
				break;
			case PHASE.SERIF:
				//勝敗セリフ
				SerifPhaseUpdate( );
				break;
			case PHASE.RESULT_MOVE:
				// SerifPhaseUpdate cleared skipFlag when it entered RESULT_MOVE, so this waits for
				// a new tap. It then reactivates the children init hid, closes page 10, opens page
				// 5 for save.gameMode 0 and page 6 otherwise, and clears resultPage so the next
				// init takes the deck branch.
				if( skipFlag ) {
					for( int i = 0, num = transform.childCount; i < num; i++ ) {
						transform.GetChild( i ).gameObject.SetActive( true );
					}
					MenuRace race = Utility.race( );
					race.pageMgr( ).ClosePage( 10 );
					race.pageMgr( ).OpenPage( Share.get().save.gameMode == 0 ? 5 : 6 );
					SetNowPhase( PHASE.PHASE_END );
					nowPhase = PHASE.PHASE_END;
					Share.get( ).param.resultPage = false;
				}
				break;
			case PHASE.PHASE_END:
				break;
			}
		}
	}

	/// <summary>
	/// Binds the Change_00 to Change_04 children to slots 0–4. Other names are skipped. Each bound
	/// slot must contain all five named children, or the null Find result throws.
	/// </summary>
	private void InitCommonP() {
		Transform cardT = transform.Find("CommonP/Card");
		for( int i = 0, num = cardT.childCount; i < num; i++ ) {
			Transform child = cardT.GetChild( i );
			int index = -1;
			switch( child.name ) {
			case "Change_00": index = 0; break;
			case "Change_01": index = 1; break;
			case "Change_02": index = 2; break;
			case "Change_03": index = 3; break;
			case "Change_04": index = 4; break;
			}
			if( index != -1 ) {
				texCardP[index] = child.Find("CardTexture").GetComponent<UITexture>( );
				objCardEff[index][0] = child.Find("ChangeMon").gameObject;
				objCardEff[index][1] = child.Find("DeckChangeG").gameObject;
				objCardEff[index][2] = child.Find("DeckTextChange").gameObject;
				objCardEff[index][3] = child.Find("Label_DeckTextChange").gameObject;
			}
		}
		// Common and Title are found through the parent because they are siblings of this page.
		labProfile = transform.Find( "ENEMY/Detail/textDetail" ).GetComponent<UILabel>( );
		labSerif = transform.Find( "ENEMY/Serif/textSerif" ).GetComponent<UILabel>( );
		objStartBtn = transform.Find( "TextSignU/btnCommon" ).gameObject;
		objSkipMes = transform.Find( "TextSignU/SignU/textSkip" ).gameObject;
		objSelectMes = transform.Find( "TextSignU/SignU/textSlect" ).gameObject;
		objCommon = transform.parent.Find("Common").gameObject;
		objSkipCollider = transform.Find("SkipCollider").gameObject;
		objTitle = transform.parent.Find("Title").gameObject;
	
		//敵名
		transform.Find("CommonE/winEnemyDeck/label_enemy").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DeckEnemyBase");//"今から対戦したい相手のデッキ";
		transform.Find("CommonP/lable_player").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("STRING_PLAYER");	//"プレイヤー"
	}
	private void SetCommonP( ) {
	}

	/// <summary>
	/// Binds the five outcome overlays by exact child name and hides them, so only the overlay
	/// InvokeResult activates appears.
	/// </summary>
	private void InitDeckEvent() {
		Transform deckEventT = transform.Find("Deck_EVENT");
		for( int i = 0, num = deckEventT.childCount; i < num; i++ ) {
			Transform child = deckEventT.GetChild( i );
			int index = -1;
			switch( child.name ) {
			case "BADParent": index = 0; break;
			case "EVENParent": index = 1; break;
			case "GoodParent": index = 2; break;
			case "GREATParent": index = 3; break;
			case "WORSTParent": index = 4; break;
			}
			if( index != -1 ) {
				objResult[index] = child.gameObject;
				objResult[index].SetActive( false );
			}
		}
	}
	private void SetDeckEvent( ) {
	}

	/// <summary>
	/// Only children of textSkip named textSkip get the skip text, while every child of textSlect
	/// gets the select text and must have a UILabel.
	/// </summary>
	private void InitTextSignU() {
		Transform skipT = transform.Find("TextSignU/SignU/textSkip");
		for(int i = 0; i < skipT.childCount; i++){
			Transform child = skipT.GetChild(i);
			if(child.name == "textSkip"){	child.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_textSkip");	}	//"スキップ"
		}
		Transform select = transform.Find("TextSignU/SignU/textSlect");
		for(int i = 0; i < select.childCount; i++){
			Transform child = select.GetChild(i);
			child.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_textSelect");							//"選べ"
		}
		//スタートボタンのテキスト
		transform.Find("TextSignU/btnCommon/text").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_textStart");	//"対戦開始！"
	}
	private void SetTextSignU(){	
	}

	private void SetNowPhase( PHASE setPhase ) {
		nowPhase = setPhase;
	}

	//セリフ再生フェーズ
	private void SerifPhaseUpdate( ) {
		//経過時間
		float diffTIme = Time.time - startTime;
		//全スキップするか？
		if( allSkipFlag || serifData.serif.Count == 0 ) {
			// Forcing END here also stops INIT from indexing an empty list.
			nowSerifPhase = SERIF_PHASE.END;
		}
		switch( nowSerifPhase ) {
		case SERIF_PHASE.INIT:
			//次のセリフに入れ替え
			nowSerif = serifData.serif[serifIndex];
			//セリフが存在したら、フェーズ進行
			if( nowSerif != string.Empty ) {
				labSerif.text = nowSerif[0].ToString( );
				serifLength = nowSerif.Length;
				// Clearing skipFlag below keeps a tap made during the previous hold from instantly
				// finishing this line.
				textCounter = 1;
				startTime = Time.time;
				nowSerifPhase = SERIF_PHASE.PLAY;
				skipFlag = false;
			} else {
				nowSerifPhase = SERIF_PHASE.END;
			}
			break;
		case SERIF_PHASE.PLAY:
				//一文字ずつ増やす
				for( int i = 0; i < 2; i++ ) {
				// Two characters per frame: for "Hello", INIT shows "H", the next frame gives
				// "Hel" (textCounter 3), and the next gives "Hello" (textCounter 5) and enters
				// WAIT. The bounds check lets a one-character line finish without reading past its
				// end.
				if( textCounter < serifLength ) labSerif.text += nowSerif[textCounter];
				textCounter++;
				//現在のセリフを完成させたか
				if( serifLength <= textCounter ) {
					//まだスキップボタンとか登場させてる時間(上に書いたフェーズで時間を計る)
					nowSerifPhase = SERIF_PHASE.WAIT;
					startTime = Time.time;
					break;
				}
			}
			//スキップが要求されたか
			if( skipFlag ) {
				// Cleared so the same tap does not also end the hold on the next frame.
				skipFlag = false;
				//セリフを増やす
				startTime = Time.time;
				labSerif.text = nowSerif;
				nowSerifPhase = SERIF_PHASE.WAIT;
			}
			break;
		case SERIF_PHASE.WAIT:
			//2.5秒間待ってあげる、またはスキップしようとしてるならスルー
			if( diffTIme > 2.5f || skipFlag ) {
				// The switch handles one sub-phase per call, so END runs on the following frame.
				nowSerifPhase = SERIF_PHASE.END;
				startTime = Time.time;
			}
			break;
		case SERIF_PHASE.END:
			//次のセリフデータに進んでも良いか？
			serifIndex++;
			// serifIndex passes the end either after the last line or because EventAllSkip set it
			// to Count.
			if( serifIndex < serifData.serif.Count ) {
				//次のセリフ
				nowSerifPhase = SERIF_PHASE.INIT;
			} else {	//セリフ再生終了
				// Deck mode plays DeckStoryOut, and Update's SERIF_OUT case waits for it to finish
				// before opening card selection.
				if( !isResult ) {
					//ここから次フェーズ
					objSkipCollider.SetActive( false );
					labSerif.transform.parent.gameObject.SetActive( false );
					objSkipMes.SetActive( false );
					labProfile.transform.parent.gameObject.SetActive( true );
					objSelectMes.SetActive( true );
					animDeck.Play("DeckStoryOut");
					SetNowPhase( PHASE.SERIF_OUT );
				}else {
					// Cleared so that RESULT_MOVE needs a fresh tap.
					skipFlag = false;
					SetNowPhase( PHASE.RESULT_MOVE );
				}
			}
			break;
		}
	}

	/// <summary>
	/// Accepts taps only during CARD_SELECT. The slot is the second '_'-separated part of the
	/// object's name: "Card_2" gives 2. A name without '_', non-numeric text, or a slot outside 0–4
	/// throws.
	/// </summary>
	private void EventSelectCard( GameObject obj ) {
		if( nowPhase != PHASE.CARD_SELECT ) {
			return;
		}
		string[] strs = obj.name.Split('_');
		int index = int.Parse( strs[1] );
		// Re-tapping the selected card does nothing. Otherwise the previous slot gets its
		// unselected look back, and the new slot shows ChangeMon with the other effects hidden.
		if( index != selectIndex ) {
			//最初の選択以外
			if( selectIndex != -1 ) {
				objCardEff[selectIndex][0].SetActive( false );
				objCardEff[selectIndex][1].SetActive( true );
				objCardEff[selectIndex][2].GetComponent<UISprite>().enabled = true;
				objCardEff[selectIndex][3].SetActive( true );
			}
			objCardEff[index][0].SetActive( true );
			objCardEff[index][1].SetActive( false );
			objCardEff[index][2].GetComponent<UISprite>().enabled = false;
			objCardEff[index][3].SetActive( false );
			selectIndex = index;
			// EventStartBtn and InvokeResult read the choice from here.
			Share.get( ).param.mainGame.selectIndexP = selectIndex;
			//スタートボタンを有効化
			objStartBtn.SetActive( true );
		}
	}
	
	/// <summary>
	/// Fixes both battle cards, shows their monsters and plays DeckStoryBattle.
	/// mainGame.selectIndexP must already hold a valid slot, which EventSelectCard provides.
	/// </summary>
	private void EventStartBtn() {
		int enemyCardNum = 0;
		for( int i = 0; i < 5; i++ ) {
			if(Share.get().param.mainGame.enemyDeck[i].id > 0 ) {
				enemyCardNum ++;
			}
		}
		// The index runs from 0 up to, but not including, the count of enemy cards with id > 0, so
		// three cards give 0, 1 or 2; with none, Unity returns 0. It is forced to 0 when
		// tutorialFlg is not 100 and in PvP.
		Share.get().param.mainGame.selectIndexE = UnityEngine.Random.Range(0, enemyCardNum);
		if( Share.get().save.tutorialFlg != 100 ) {
			Share.get().param.mainGame.selectIndexE = 0;
		}
		//pvpの場合はenemyCard配列を見ない・・
		if(Share.get().param.mainGame.isPVP){
			Share.get().param.mainGame.selectIndexE = 0;
		}
		int selectIndex = Share.get().param.mainGame.selectIndexE;
		UITexture tex = transform.Find("MonsterE/monsterE").GetComponent<UITexture>();
		int monsterId = Share.get().param.mainGame.enemyDeck[selectIndex].id;
		Utility.setMonsterTexture(tex, monsterId);

		selectIndex = Share.get().param.mainGame.selectIndexP;
		tex = transform.Find("MonsterP/monsterP").GetComponent<UITexture>();
		monsterId = Share.get().param.mainGame.deck[selectIndex].id;
		Utility.setMonsterTexture(tex, monsterId);

		animDeck.Play("DeckStoryBattle");
		// The outcome overlay appears 1.25 s into the battle animation, and startTime starts the
		// 3.7 s count for the scene change.
		Invoke("InvokeResult", 1.25f);
		startTime = Time.time;
		SetNowPhase( PHASE.ANIM_PLAY );
	}

	/// <summary>
	/// Looks up both chosen monsters' Element values in monsterTable and activates
	/// objResult[CardGameBattle(player, enemy)]. For example, player 2 against enemy 1 gives 2, so
	/// GoodParent is shown.
	/// </summary>
	void InvokeResult() {
		int selectIndex = Share.get().param.mainGame.selectIndexE;
		int monsterId = Share.get().param.mainGame.enemyDeck[selectIndex].id;
		int eEle = Share.get().dataTableManager.monsterTable[monsterId].Element;			//敵の属性
		selectIndex = Share.get().param.mainGame.selectIndexP;
		monsterId = Share.get().param.mainGame.deck[selectIndex].id;
		int pEle = Share.get().dataTableManager.monsterTable[monsterId].Element;			//プレイヤーの属性
		int result = CardGameBattle( pEle, eEle );
		objResult[result].SetActive( true );
	}

	private void EventSkip() {
		skipFlag = true;
	}

	/// <summary>
	/// Moving serifIndex to Count makes the next END finish the lines, whatever sub-phase was
	/// active.
	/// </summary>
	private void EventAllSkip() {
		allSkipFlag = true;
		//セリフフェーズを終了させる
		serifIndex = serifData.serif.Count;
		nowSerifPhase = SERIF_PHASE.END;
	}

	//0負け、1引分け、2勝ち、3大勝ち、4大負け
	private int CardGameBattle(int player, int enemy){
		// Equal elements give 1. Elements 1–3 form a cycle (1 beats 3, 3 beats 2, 2 beats 1), with
		// 2 for the winner and 0 for the loser. Each of 1–3 beats 4 and loses to 5. 4 against 5
		// gives 3, and 5 against 4 gives 4. Any element outside 1–5 leaves 0.
		int isWin = 0;
		switch( player ){
		case 1://炎
			switch( enemy){
			case 1:					//引き分け
				isWin = 1;
				break;
			case 2:					//敗北
				isWin = 0;
				break;
			case 3:					//勝利
				isWin = 2;
				break;
			case 4:					//勝利
				isWin = 2;
				break;
			case 5:					//敗北
				isWin = 0;
				break;
			}
			break;
		case 2://水
			switch( enemy){
			case 1:					// 勝利
				isWin = 2;
				break;
			case 2:					//引き分け
				isWin = 1;
				break;
			case 3:					//敗北
				isWin = 0;
				break;
			case 4:					//勝利
				isWin = 2;
				break;
			case 5:					//敗北
				isWin = 0;
				break;
			}
			break;
		case 3:
			switch( enemy){
			case 1:					 // 敗北
				isWin = 0;
				break;
			case 2:					//勝利
				isWin = 2;
				break;
			case 3:					//引き分け
				isWin = 1;
				break;
			case 4:					//勝利
				isWin = 2;
				break;
			case 5:					//敗北
				isWin = 0;
				break;
			}
			break;
		case 4:
			switch( enemy){
			case 1:					//敗北
			case 2:
			case 3:
				isWin = 0;
				break;
			case 4:					//引き分け
				isWin = 1;
				break;
			case 5:					//勝利
				isWin = 3;
				break;
			}
			break;
		case 5:
			switch( enemy){
			case 1:					//勝利
			case 2:
			case 3:
				isWin = 2;
				break;
			case 4:					//敗北
				isWin = 4;
				break;
			case 5:					//引き分け
				isWin = 1;
				break;
			}
			break;
		}

		return isWin;
	}
	
	//MenuPageから呼び出し
	public override void init( ) {
		// Configures the page from shared game state: param.resultPage picks the deck or result
		// layout, and the enemy name, rank, points and portrait are filled in for both.
		Transform obj;
		UITexture tex;
		RACE_DATA rData;
		// raceId 0 in mainGame falls back to race 1; the value chooses the serif data below.
		int raceId = 1;
		if( Share.get().param.mainGame.raceId != 0 ) {
			raceId = Share.get().param.mainGame.raceId;
		}
		rData = Share.get( ).dataTableManager.GetRaceData( raceId );
		int operatorId = rData.OperatorID;
		if( Share.get().save.tutorialFlg != 100 ) {
			operatorId = 41;
		}
		OPERATOR_DATA ope = Share.get().dataTableManager.GetOperatorData( operatorId );
		isResult = Share.get( ).param.resultPage;
		if( !isResult ) {
			//enemy　デッキ設定
			Transform enemyDeckT = transform.Find("CommonE/winEnemyDeck/Card");
			int count = enemyDeckT.childCount;
			// Enemy deck images go to _card0 to _card4. Ids of 0 or below are passed to
			// setCardTexture as -1.
			for( int i = 0; i < count; i++ ) {
				Transform child = enemyDeckT.GetChild( i );
				int index = -1;
				switch( child.name ) {
				case "_card0": index = 0; break;
				case "_card1": index = 1; break;
				case "_card2": index = 2; break;
				case "_card3": index = 3; break;
				case "_card4": index = 4; break;
				}
				if( index != -1 ) {
					tex = child.GetComponent<UITexture>();
					int cardId = Share.get( ).param.mainGame.enemyDeck[index].id;
					cardId = cardId > 0 ? cardId : -1;
					Utility.setCardTexture( tex, cardId );
				}
			}

			labProfile.transform.parent.gameObject.SetActive( false );
			//player デッキ設定
			for( int i = 0; i < 5; i++ ) {

				// Occupied slots start with all effects hidden and their card image set. Empty
				// slots are hidden as a whole.
				int cardId = Share.get( ).param.mainGame.deck[i].id;
				if( cardId > 0 ) {
					objCardEff[i][0].SetActive( false );
					objCardEff[i][1].SetActive( false );
					objCardEff[i][2].GetComponent<UISprite>().enabled = false;
					objCardEff[i][3].SetActive( false );
					Utility.setCardTexture( texCardP[i], cardId );
				}else {
					objCardEff[i][1].transform.parent.gameObject.SetActive( false );
				}
			}
			
			labSerif.transform.parent.gameObject.SetActive( true );
			objSkipMes.SetActive( true );
			objSelectMes.SetActive( false );
			objStartBtn.SetActive( false );
			transform.Find("ENEMY/MAIN_black").gameObject.SetActive( false );
			
			objFooter.animation.Play();
			transform.parent.Find("btn_back").gameObject.SetActive(false);
			transform.parent.Find("btn_sort").gameObject.SetActive(false);
			objCommon.SetActive ( false );

			// These steps match SerifPhaseUpdate's end-of-lines work, so deck mode starts directly
			// in SERIF_OUT. The serif box and skip text end hidden and the profile and select text
			// shown, replacing the settings above.
			objSkipCollider.SetActive( false );
			labSerif.transform.parent.gameObject.SetActive( false );
			objSkipMes.SetActive( false );
			labProfile.transform.parent.gameObject.SetActive( true );
			objSelectMes.SetActive( true );
			animDeck.Play("DeckStoryOut");
			SetNowPhase( PHASE.SERIF_OUT );

			// When tutorialFlg is 100, the lines come from serif set 1 of the race and the profile
			// is emptied. Otherwise, one fixed line and profile come from the string table.
			if( Share.get().save.tutorialFlg == 100 ) {
				serifData = Share.get( ).dataTableManager.GetSerifData( raceId, 1 );
				SERIF_DATA setupData = Share.get( ).dataTableManager.GetSerifData( raceId, 4 );
				labProfile.text = string.Empty;
			} else {
				serifData = new SERIF_DATA();
				serifData.serif.Add( Share.get().dataTableManager.GetString("KARI_ope_serif_tuto") );
				labProfile.text = Share.get().dataTableManager.GetString("KARI_ope_profile_tuto") ;
			}

			Utility.bgm( SoundControl_menu.SOUND_LIST_BGM.NO_004 );
		}else {
			//リアルタイムの場合は、デッキシーンに飛ばない
			for( int i = 0, num = transform.childCount; i < num; i++ ) {
				// Every child except ENEMY is hidden, and ENEMY only hides its Detail. RESULT_MOVE
				// reactivates the hidden children later.
				obj = transform.GetChild( i );
				switch( obj.name ) {
				case "ENEMY":
					obj.Find("Detail").gameObject.SetActive( false );
					break;
				default:
					obj.gameObject.SetActive( false );
					break;
				}
			}
			// In result mode, ANIM_PLAY only waits for animDeck to stop before the lines begin.
			SetNowPhase( PHASE.ANIM_PLAY );
			MenuRace raceMenu = Utility.race();
			raceMenu.setBackButton(false, null, string.Empty);
			raceMenu.setSortButton(false, null, string.Empty);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			RaldanoNGUIUtility.setActive(raceMenu.getPage(0).gameObject, true);
			((MenuRace_map)raceMenu.getPage(0)).setMapId(Share.get().param.mainGame.mapId);
			((MenuRace_map)raceMenu.getPage(0)).init();
			((MenuRace_map)raceMenu.getPage(0)).setFocus(false);
			((MenuRace_map)raceMenu.getPage(0)).setGameMode();
			raceMenu.blackFade().setFade(false, gameObject, string.Empty, true);
			MenuRace_map map = ((MenuRace_map)raceMenu.getPage(0));
			map.setActiveMap(Share.get().param.mainGame.mapId);

			// Serif set 3 when mainGame.result is 0, set 2 otherwise. When tutorialFlg is not 100,
			// a single fixed line is used instead.
			int resultInt = Share.get().param.mainGame.result == 0 ? 3 : 2; //win = 3, loose = 2
			if( Share.get().save.tutorialFlg == 100 ) {
				serifData = Share.get( ).dataTableManager.GetSerifData( raceId, resultInt );
			} else {
				serifData = new SERIF_DATA();
				serifData.serif.Add( Share.get().dataTableManager.GetString("KARI_ope_serif_tuto_result") );
			}

		}
		//エネミー名前
		transform.Find( "ENEMY/NameBase/NameText" ).GetComponent<UILabel>().text = Share.get( ).param.mainGame.pvpEnemy.name;
		//ランクの接頭辞
		transform.Find("ENEMY/Detail/Label_ConstRank").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString( "HOME_head_RANK" ) + ". ";
		//ランク
		transform.Find("ENEMY/Detail/Label_ValueRank").GetComponent<UILabel>().text = Share.get( ).param.mainGame.pvpEnemy.ranking.ToString();
		//本日pt
		string pvpPointProfile = Share.get().dataTableManager.GetString( "RANK_RANKING_TODAY" ) + " : ";
		transform.Find("ENEMY/Detail/Label_ConstPoint").GetComponent<UILabel>().text = pvpPointProfile;
		//本日ptの値
		transform.Find("ENEMY/Detail/Label_ValuePoint").GetComponent<UILabel>().text = Share.get( ).param.mainGame.pvpEnemy.pvpPoint.ToString();
		//enemy の顔だけ入れておこう
		tex = transform.Find("ENEMY/CharaBase").GetComponent<UITexture>();
		// The portrait comes from enemyDeck[0], independent of the enemy card drawn later.
		Utility.setMonsterTexture( tex, Share.get().param.mainGame.enemyDeck[0].id );

		// Resets the line state so the next SERIF phase starts at the first line. selectIndex -1
		// means the first card tap restores no previous slot.
		objSkipCollider.SetActive( false );
		labSerif.text = string.Empty;
		serifIndex = 0;
		selectIndex = -1;
		//右のサイドプレートを偽装してる黒布
		objTitle.SetActive( false );
	}
}
